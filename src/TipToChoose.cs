using UnityEngine;

/// <summary>
/// The tutorial prompt in the middle of the screen: tips[teachIndex] shows for showTime seconds.
/// </summary>
public class TipToChoose : MonoBehaviour {
	public GameObject[] tips;
	public float showTime = 2f;

	GameObject shownTip;

	public void show (int teachIndex) {
		shownTip = tips[teachIndex];
		shownTip.SetActive(true);
		Invoke("hide", showTime);
	}

	void hide () {
		shownTip.SetActive(false);
	}
}
