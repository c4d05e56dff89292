using UnityEngine;

/// <summary>
/// The timing bar of a hit: it fills from 0 to 1 over halfTime, the moment of contact, and empties
/// again over the next halfTime, then hides.
/// </summary>
public class DragHint : MonoBehaviour {
	public UISlider slider;

	float startTime;
	float halfTime;

	public void startHint (float halfTime) {
		this.halfTime = halfTime;
		startTime = Time.time;
		slider.gameObject.SetActive(true);
	}

	/// <summary>
	/// The bar's value at pressTime (Time.time): 1 at the contact moment, 0 a halfTime before or after.
	/// </summary>
	public float getSliderValue (float pressTime) {
		return Mathf.Clamp01(1 - Mathf.Abs(pressTime - startTime - halfTime) / halfTime);
	}

	void Update () {
		if (slider.gameObject.activeSelf) {
			slider.value = getSliderValue(Time.time);
			if (Time.time >= startTime + 2 * halfTime) {
				slider.gameObject.SetActive(false);
			}
		}
	}
}
