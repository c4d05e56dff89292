/*
 * Restart button. Start shows the level's energy cost from field 1 of its data row. On restart it
 * spends that energy before starting the stage's restart tween, or shows the no-energy screen.
 * restartGameTweenEnd hides the feature view and pause panel and finishes the restart.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour {

	public GameObject pausePanel;
	public UIPlayTween myUIPlayTween;
	public Stage stage;
	public UILabel energyCost;

	private float energyNumber;
	// Use this for initialization
	void Start () {
		string[] levelSetting = PlayingData.playerPropertyData[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol);
		energyNumber = float.Parse (levelSetting[1]);
		energyCost.text = energyNumber.ToString();
	}
	
	public void restartGameTweenBegin()
	{
		// The stage tween and the button tween run only when the energy can be spent.
		if(EnergyCT.useEnergy(energyNumber))
		{
			EnergyCT.saveEnergyNum();
			stage.restartGameTweenBegin();
			myUIPlayTween.Play(false);
		}
		else
		{
			NoEnergyUI.instance.showNoEnergyUI();
		}
	}
	
	public void restartGameTweenEnd()
	{
		Platform.HideFeatureView();
		
		if(pausePanel != null)
		{
			pausePanel.SetActiveRecursively(false);
		}
		stage.restartGameTweenEnd();
	}

}
