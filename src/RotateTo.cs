/*
 * Turns a player toward a target rotation over time. init records the start, target, speed and
 * optional delay and returns the estimated total time. updateRotateTo, called repeatedly, slerps
 * from the start by the time elapsed; once the rotation matches the target it snaps there and
 * fires the callback once. reset clears the fields for reuse.
 */
using UnityEngine;

public class RotateTo
{
	public delegate void RotateCallBack(Quaternion target, float timeUsed, float delayTime);
	
	public Player rotatePlayer;
	public float rotateSpeed;
	public Quaternion toRotation;
	public Quaternion fromRotation;
	public RotateCallBack rotateCallBack;
	public float startTimeStamp;
	public float rotateTimeStamp; 	//毫无疑问，将从该时间点开始进行旋转
	public bool arriveDestAngle = true;
	
	public void reset()
	{
		rotatePlayer = null;
		rotateSpeed = 1f;
		toRotation = Quaternion.identity;
		fromRotation = Quaternion.identity;
		rotateCallBack = null;
		arriveDestAngle = true;
		startTimeStamp = -1f;
		rotateTimeStamp = -1f;
	}
	
	public float init(
		Player 							player, 
		Quaternion 						target, 
		RotateCallBack			callBack,
		float 							rSpeed
	)
	{
		return init(player, target, callBack, rSpeed, -1f);
	}
	
	public float init(
		Player 							player, 
		Quaternion 						target, 
		RotateCallBack			callBack,
		float 							rSpeed,		//<0 default
		float 							delayTime	//<0
	)
	{
		// A negative delay becomes 0, so the four-argument form starts turning at once.
		delayTime = Mathf.Clamp(delayTime, 0f, float.MaxValue);
		
		rotateSpeed = rSpeed;
		
		//验证角速度
		if(rotateSpeed < 0)
		{
			// A negative speed uses the player's own raw rotate speed.
			rotateSpeed = player.getRawRotateSpeed();
		}
		
		rotatePlayer = player;
		fromRotation = player.transform.rotation;
		toRotation = target;
		rotateCallBack = callBack;
		
		arriveDestAngle = false;
		
		startTimeStamp = Time.time;
		rotateTimeStamp = Time.time + delayTime;

		float deltaAngle = Quaternion.Angle(fromRotation, toRotation);
		float needTime = MathU.getSlerpTime(deltaAngle, rotateSpeed);
		
		return needTime + delayTime;
	}

	public void updateRotateTo()
	{
		if(arriveDestAngle)
		{
			return ;
		}
		
		float timeOffset = Time.time - rotateTimeStamp;
		if(timeOffset >= 0)
		{
			Transform actorTrans = rotatePlayer.transform;
			// The slerp fraction grows by rotateSpeed/180 each second, so at speed 90 the turn
			// takes 2 s whatever the angle; Slerp clamps the fraction at 1.
			float slerpTimeStamp = rotateSpeed/180;//旋转所有需要的时间，即slerpTo0.0f~1.0f的时间戳
			actorTrans.rotation = Quaternion.Slerp(fromRotation, toRotation, timeOffset * slerpTimeStamp);
	
			float doted = Quaternion.Dot(actorTrans.rotation, toRotation);
			// q and -q are the same rotation, so the absolute dot product is compared with 1.
			doted = (doted >= 0) ? doted : -doted;
			
			//int角度时候，doted=0.9999996f
			//float角度时候，doted=1f//~ 1f-  0.0000001f
			if(MathU.fEqual(doted, 1f))
			{
				rotatedToEnd();
			}
		}
	}
	
	private void rotatedToEnd()
	{
		arriveDestAngle = true;
		
		if(rotateCallBack != null)
		{
			// The snap happens only when a callback is set. The callback is cleared before it is
			// called, so it fires once, with the time since turning began and the delay.
			rotatePlayer.transform.rotation = toRotation;
			
			RotateCallBack timeCallback = rotateCallBack;
			rotateCallBack = null;
			timeCallback(toRotation, 
				Time.time - rotateTimeStamp, rotateTimeStamp - startTimeStamp);
		}
	}
}
