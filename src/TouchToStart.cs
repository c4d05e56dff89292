using UnityEngine;

/// <summary>
/// The prompt shown while the serve waits for a touch.
/// </summary>
public class TouchToStart : MonoBehaviour {

	public void show () {
		gameObject.SetActive(true);
	}

	public void hide () {
		gameObject.SetActive(false);
	}
}
