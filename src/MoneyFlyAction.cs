using UnityEngine;

/// <summary>
/// Flies coin icons from a world position to the wallet (target), one after another. DiamondFlyAction
/// does the same with diamonds.
/// </summary>
public class MoneyFlyAction : MonoBehaviour {
	public static MoneyFlyAction Instance;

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
			holder.addAction(new FlyIcon(NGUITools.AddChild(gameObject, icon), from, target.position, Time.time + i * 0.02f));
		}
	}

	/// <summary>
	/// One icon's flight: it waits at from until startTime, then moves to to in flyTime and is destroyed.
	/// </summary>
	class FlyIcon : _Action {
		const float flyTime = 0.5f;
		GameObject icon;
		Vector3 from;
		Vector3 to;
		float startTime;

		public FlyIcon (GameObject icon, Vector3 from, Vector3 to, float startTime) {
			this.icon = icon;
			this.from = from;
			this.to = to;
			this.startTime = startTime;
			icon.transform.position = from;
		}

		public override bool update () {
			float t = (Time.time - startTime) / flyTime;
			icon.transform.position = Vector3.Lerp(from, to, t);
			if (t < 1) {
				return false;
			}
			Object.Destroy(icon);
			return true;
		}
	}
}
