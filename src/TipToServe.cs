using UnityEngine;

/// <summary>
/// The "swipe to serve" prompt of the serve tutorial; it hides itself once the serve tutorial is done.
/// </summary>
public class TipToServe : MonoBehaviour {

	public void showIfNeed () {
		gameObject.SetActive(true);
	}

	void Update () {
		if (PlayingData.getTeachState(0) != GameTeachState.NO_DO) {
			gameObject.SetActive(false);
		}
	}
}
