/*
 * Steps a projectile forward under constant vertical acceleration Consts.ACCEL, with constant
 * horizontal speed. Callers reset it to a starting state, then advance it by a duration or until
 * it reaches a given x, z or height; every advance goes through pushTime.
 */
using UnityEngine;

public class PosVelSim
{
	private Vector3 pos;
	private Vector3 vel;
	private float time;
	
	public PosVelSim(Player player)
	{
		this.player = player;
	}
	private Player player;
	public Player getPlayer()
	{
		return player;
	}
	
	public void reset(Vector3 pos, Vector3 vel, float initTime)
	{
		this.pos = pos;
		this.vel = vel;
		time = initTime;
	}
	
	public void pushTime(float duration)
	{
		float startVelY = vel.y;
		float endVelY = startVelY + Consts.ACCEL * duration;
		// Mean of the start and end vertical speed times the duration is exact under constant
		// acceleration. E.g. vel.y 4, ACCEL -10, duration 0.2 gives endVelY 2 and deltaY 0.6.
		float deltaY = ( endVelY+startVelY )/2f * duration;
		pos.x = pos.x + vel.x * duration;
		pos.y = pos.y + deltaY;
		pos.z = pos.z + vel.z * duration;
		vel.y = endVelY;
		time += duration;
	}
	
	public void pushZ(float z)
	{
        float disZ = z - pos.z;
        // A product of zero or less means the target is behind the motion or the speed is zero, so
        // the state stays unchanged.
        if(disZ * vel.z <= 0)//disZ== 0 || vel.z == 0
        {
        	return;
        }
		float durZ = disZ / vel.z;
		pushTime(durZ);
	}
	
	public void pushX(float x)
	{
        float disX = x - pos.x;
        if(disX * vel.x <= 0)//disX== 0 || vel.x == 0
        {
        	return;
        }
		float durX = disX / vel.x;
		pushTime(durX);
	}
	
	public bool setY(float y)
	{
		return setY(y, true);
	}
	
	public bool setY(
		float		y,
		bool		needMaxTimeStamp
		)
	{
		float curVel = vel.y;
		float startY = pos.y;
		
		// Solves a*t^2 + 2v*t - 2*disY = 0, which is disY = v*t + a*t^2/2 doubled; a negative
		// discriminant means the height is never reached and nothing moves.
		float disY = y - startY;
		
		float a = Consts.ACCEL;
		float b = 2f*curVel;
		float c = -2f*disY;
		
		float delta = b*b-4*a*c; 
		if(delta < 0)
		{
			return false;
		}
		
		float dur;
		
		// When ACCEL is negative this branch gives the later crossing. E.g. vel.y 4, ACCEL -10,
		// disY 0.6: b 8, c -1.2, delta 16, so dur is (8+4)/20 = 0.6 here and (8-4)/20 = 0.2 in the
		// other branch.
		if( needMaxTimeStamp )
		{
			dur = (b + Mathf.Sqrt(delta))/(-2f*a);
		}
		else
		{
			dur = (b - Mathf.Sqrt(delta))/(-2f*a);
		}
		
		pushTime(dur);
		return true;
	}
	
	//-----------------get-set----------------------
	public float getTime()
	{
		return time;
	}
	
	public Vector3 getPos()
	{
		return pos;
	}
	
	public Vector3 getVel()
	{
		return vel;
	}
}
