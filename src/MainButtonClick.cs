using UnityEngine;

/// <summary>
/// The main menu's root: what the menu's scripts reach through instance.
/// </summary>
public class MainButtonClick : MonoBehaviour {
	public static MainButtonClick instance;

	public ConfirmBuyCT myConfirmBuyCT;
	/// <summary>
	/// The achievements badge, enabled when a reward can be collected.
	/// </summary>
	public UISprite targetPoint;

	void Awake () {
		instance = this;
	}
}
