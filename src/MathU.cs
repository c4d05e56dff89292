using UnityEngine;

public class MathU {
	private static readonly float EPSILON = 0.00001f;

	public static float randF(float min, float max) {
		return Random.Range(min, max);
	}

	public static bool randBoolean() {
		return randProbability(0.5f);
	}

	/// <summary>
	/// True with probability probability (0..1).
	/// </summary>
	public static bool randProbability(float probability) {
		return Random.Range(0f, 1f) < probability;
	}

	public static bool fEqual(float a, float b) {
		return Mathf.Abs(a - b) < EPSILON;
	}

	/// <summary>
	/// Time RotateTo takes to turn through deltaAngle: its slerp fraction grows by rotateSpeed/180
	/// a second whatever the angle, so any turn takes 180/rotateSpeed seconds and no turn takes 0.
	/// </summary>
	public static float getSlerpTime(float deltaAngle, float rotateSpeed) {
		if(fEqual(deltaAngle, 0)) {
			return 0;
		}
		return 180f / rotateSpeed;
	}

	/// <summary>
	/// Turns vel about the vertical axis toward the swipe. The swipe's angle from straight up the
	/// screen is clamped to ±limit degrees and scaled by dragScale; a swipe to the right turns the
	/// ball to the right as seen by the camera behind the positive half, looking toward -z.
	/// </summary>
	public static Vector3 fixVelAlongDrag(Vector3 vel, Vector2 dragDir, float limit, float dragScale) {
		float dragAngle = Mathf.Atan2(dragDir.x, dragDir.y) * Mathf.Rad2Deg;
		float angle = Mathf.Clamp(dragAngle, -limit, limit) * dragScale;
		return Quaternion.AngleAxis(angle, Vector3.up) * vel;
	}
}
