using UnityEngine;

/// <summary>
/// Flies diamond icons from a world position to the wallet (target), as MoneyFlyAction flies coins.
/// </summary>
public class DiamondFlyAction : MoneyFlyAction {
	public static new DiamondFlyAction Instance;

	void Awake () {
		Instance = this;
	}
}
