using UnityEngine;

/// <summary>
/// One country of the choice list: registers itself with the manager under its index and, on a
/// click, becomes the chosen country.
/// </summary>
public class CountryItem : MonoBehaviour {
	public int index;
	public ItemChooseManager manager;
	public UISprite content;
	public GameObject chosenFrame;

	void Start () {
		manager.regiestCountryItem(index, this);
	}

	void OnClick () {
		manager.setChooseIndex(index);
	}

	public void chooseIndexChanged (int oldIndex, int newIndex) {
		chosenFrame.SetActive(newIndex == index);
	}
}
