using UnityEngine;

/// <summary>
/// Flies diamond icons from a world position to the wallet (target), one after another.
/// </summary>
public class DiamondFlyAction : MonoBehaviour {
	public static DiamondFlyAction Instance;

	public GameObject icon;
	public Transform target;

	ActionHolder holder = new ActionHolder();

	void Awake () {
		Instance = this;
	}

	void Update () {
		holder.update();
	}

	public void addAction (Vector3 from, int count) {
		for (int i = 0; i < count; i++) {
			holder.addAction(new MoneyFlyAction.FlyIcon(NGUITools.AddChild(gameObject, icon), from, target.position, Time.time + i * 0.02f));
		}
	}
}
