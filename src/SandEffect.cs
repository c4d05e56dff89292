using UnityEngine;

/// <summary>
/// Puff effects on the sand: each is an object at the spot, removed after a moment.
/// </summary>
public class SandEffect {
	private static readonly float EFFECT_TIME = 1f;

	/// <summary>
	/// Sand thrown up where a player dived and missed.
	/// </summary>
	public static void playSandEffect(Vector3 position) {
		playEffect("SandEffect", position);
	}

	/// <summary>
	/// The flash of a hard spike at the ball.
	/// </summary>
	public static void playHitEffect(Vector3 position) {
		playEffect("HitEffect", position);
	}

	private static void playEffect(string effectName, Vector3 position) {
		GameObject effect = new GameObject(effectName);
		effect.transform.position = position;
		Match.addDelayTask(delegate(object o) {
			Object.Destroy(effect);
		}, EFFECT_TIME);
	}
}
