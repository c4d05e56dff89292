/*
 * Fills four slider bars, for attack, defense, speed and accuracy, as fractions of a full scale:
 * 200 for the first two and 100 for the last two. The values come from either a country's data row
 * or the player's own property values. Awake publishes the instance that ItemChooseManager calls.
 * setMyValue records whether the man or the woman is shown, and showEffect reads that flag when it
 * refreshes one bar and plays its gain tween.
 */
using UnityEngine;
public class FourProperty : MonoBehaviour
{
	public static int FULLVALUE = 200;
	public static int FULLVALUEACC = 100;
	public static FourProperty instance;
	public GameObject attackGroup;
	public GameObject defenseGroup;
	public GameObject speedGroup;
	public GameObject accurateGroup;
	public UISlider[] barTexture = new UISlider[4];
	public UIPlayTween[] barPlayTween = new UIPlayTween[4];
	public Material shiningMaterial;
	private bool isMan = true;
	private void Awake()
	{
		instance = this;
	}
	private void Start()
	{
	}
	/// <summary>
	/// Only the first child slider is checked, and only if its object is named "ProgressBar";
	/// otherwise nothing changes. For example, value 150 on the 200 scale sets 0.75.
	/// </summary>
	private void setValue(GameObject group, int value, int fullValue)
	{
		UISlider slider = group.GetComponentInChildren<UISlider>();
		if (slider != null && "ProgressBar".Equals(slider.gameObject.name))
		{
			slider.value = ((float)value / fullValue);
		}
	}
	/// <summary>
	/// Fields 3 to 6 of the comma-separated country row feed the four bars in order; a missing or
	/// non-numeric field makes the call throw.
	/// </summary>
	public void setAllValue(int countryNumber)
	{
		this.setValue(this.attackGroup, int.Parse(PlayingData.countryList[countryNumber].Split(new char[]
		{
			GlobalDefine.Data_Little_Symbol
		})[3]), FourProperty.FULLVALUE);
		this.setValue(this.defenseGroup, int.Parse(PlayingData.countryList[countryNumber].Split(new char[]
		{
			GlobalDefine.Data_Little_Symbol
		})[4]), FourProperty.FULLVALUE);
		this.setValue(this.speedGroup, int.Parse(PlayingData.countryList[countryNumber].Split(new char[]
		{
			GlobalDefine.Data_Little_Symbol
		})[5]), FourProperty.FULLVALUEACC);
		this.setValue(this.accurateGroup, int.Parse(PlayingData.countryList[countryNumber].Split(new char[]
		{
			GlobalDefine.Data_Little_Symbol
		})[6]), FourProperty.FULLVALUEACC);
	}
	/// <summary>
	/// The int cast truncates each property value before scaling, so 87.9 on the 100 scale shows as
	/// 0.87.
	/// </summary>
	public void setMyValue(bool isMan)
	{
		this.isMan = isMan;
		if (isMan)
		{
			this.setValue(this.attackGroup, (int)PlayingData.getPropertyNum(0), FourProperty.FULLVALUE);
			this.setValue(this.defenseGroup, (int)PlayingData.getPropertyNum(2), FourProperty.FULLVALUE);
			this.setValue(this.speedGroup, (int)PlayingData.getPropertyNum(4), FourProperty.FULLVALUEACC);
			this.setValue(this.accurateGroup, (int)PlayingData.getPropertyNum(6), FourProperty.FULLVALUEACC);
		}
		else
		{
			this.setValue(this.attackGroup, (int)PlayingData.getPropertyNum(1), FourProperty.FULLVALUE);
			this.setValue(this.defenseGroup, (int)PlayingData.getPropertyNum(3), FourProperty.FULLVALUE);
			this.setValue(this.speedGroup, (int)PlayingData.getPropertyNum(5), FourProperty.FULLVALUEACC);
			this.setValue(this.accurateGroup, (int)PlayingData.getPropertyNum(7), FourProperty.FULLVALUEACC);
		}
	}
	public void showEffect(int barNumber, int addNumber)
	{
		if (barNumber == 0 || barNumber == 1)
		{
			// Bar n shows property 2n for the man and 2n+1 for the woman, as setMyValue last chose;
			// bars 0 and 1 use the 200 scale, 2 and 3 the 100 scale.
			this.barTexture[barNumber].value = PlayingData.getPropertyNum(barNumber * 2 + (isMan ? 0 : 1)) / FourProperty.FULLVALUE;
		}
		if (barNumber == 2 || barNumber == 3)
		{
			this.barTexture[barNumber].value = PlayingData.getPropertyNum(barNumber * 2 + (isMan ? 0 : 1)) / FourProperty.FULLVALUEACC;
		}
		// For example, addNumber 5 shows "+5" on the label of the bar's tween object, then the
		// tween plays forward.
		this.barPlayTween[barNumber].GetComponent<UILabel>().text = "+" + addNumber;
		this.barPlayTween[barNumber].Play(true);
	}
	public void resetMaterial()
	{
	}
}
