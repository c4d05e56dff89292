/*
 * Reports the object's world-space origin and logs it raised by the ball radius.
 */
using UnityEngine;

public class PositionTracker : MonoBehaviour 
{
	public Vector3 getWorldPos()
	{
		return transform.TransformPoint(0, 0, 0);
	}
	
	public void logPosition()
	{
		Vector3 cur = getWorldPos();
		cur.y += VolleyBall.BALL_RADIS;
		Debug.Log("log " + this.name + " finger position. " + cur);
	}
}
