using UnityEngine;

/// <summary>
/// The ball touched the floor or the net; hitPosition is the ball's position at that moment.
/// </summary>
public class BallHitBarrier : MatchEvent, Pools.Poolable {
	public static readonly int INVALID = 0;
	public static readonly int HIT_FLOOR = 1;
	public static readonly int HIT_NET = 2;

	public int hitType = INVALID;
	public Vector3 hitPosition;

	public void init(bool isPooled) {
	}

	public void recycled() {
	}
}
