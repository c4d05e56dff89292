/*
 * Tracks which country item in a scroll view is chosen. Items register by index and take their
 * sprite from field 0 of the country's data row. setChooseIndex ignores invalid or repeated
 * choices, notifies the old and new items, refreshes the four stat bars, stores the choice and
 * loads the matching man and woman cloth textures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ItemChooseManager : MonoBehaviour
{
	public List<string> countryList = new List<string>();
	public UILabel currentCountry;
	private CountryItem[] items;
	private int chooseIndex = -1;
	private void Awake()
	{
		base.Invoke("LaterInit", Time.fixedDeltaTime);
	}
	private void LaterInit()
	{
		base.GetComponent<UIScrollView>().ResetPosition();
	}
	private void Update()
	{
	}
	public void regiestCountryItem(int index, CountryItem item)
	{
		if (this.items == null)
		{
			// The array is created on first registration with 100 slots, so registering index 100
			// or more throws.
			this.items = new CountryItem[100];
		}
		this.items[index] = item;
		this.items[index].content.spriteName = PlayingData.countryList[index].Split(new char[]
		{
			GlobalDefine.Data_Little_Symbol
		})[0];
	}
	public int getChoosedIndex()
	{
		return this.chooseIndex;
	}
	public void setChooseIndex(int index)
	{
		if (this.items == null)
		{
			return;
		}
		if (index < 0 || index >= this.items.Length)
		{
			return;
		}
		if (this.items[index] == null)
		{
			return;
		}
		if (index == this.chooseIndex)
		{
			return;
		}
		// The old index is kept so both items receive the (old, new) pair; on the first choice the
		// old index is -1.
		int previousIndex = this.chooseIndex;
		this.chooseIndex = index;
		if (previousIndex >= 0 && this.items[previousIndex] != null)
		{
			this.items[previousIndex].chooseIndexChanged(previousIndex, index);
		}
		FourProperty.instance.setAllValue(index);
		this.items[index].chooseIndexChanged(previousIndex, index);
		PlayingData.setChooseCountry(index);
		// Both texture paths end in field 0 of the row, the same name as the item sprite; a
		// missing resource yields a null texture.
		ChooseMenuRoot.instance.manClothObj.material.mainTexture = Resources.Load("ManCloth/" + PlayingData.countryList[index].Split(new char[]
		{
			GlobalDefine.Data_Little_Symbol
		})[0]) as Texture;
		ChooseMenuRoot.instance.womanClothObj.material.mainTexture = Resources.Load("WomanCloth/" + PlayingData.countryList[index].Split(new char[]
		{
			GlobalDefine.Data_Little_Symbol
		})[0]) as Texture;
	}
}
