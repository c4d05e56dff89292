using UnityEngine;

/// <summary>
/// Dig: a low, diving touch that always sends the ball up to the partner.
/// </summary>
public class DigBall : AbstractClickBall, PlayerStates.CandidateClickState
{
	/// <summary>
	/// Farthest ground distance from the ball at which a dive still reaches it.
	/// </summary>
	public static float minDigDisFromBall = 1.5f;

	private static ClickData maleData;
	private static ClickData femaleData;

	/// <summary>
	/// Per-gender clip length, contact frame and hand position at contact, sampled at 24 fps.
	/// </summary>
	static DigBall()
	{
		maleData = new ClickData();
		maleData.clickPos = new Vector3(0f, 0.5f, 0.9f);
		maleData.frameNum = 24;
		maleData.clickFid = 9;
		maleData.sampleRate = 24;

		femaleData = new ClickData();
		femaleData.clickPos = new Vector3(0f, 0.45f, 0.85f);
		femaleData.frameNum = 24;
		femaleData.clickFid = 9;
		femaleData.sampleRate = 24;
	}

	public static float getDigHeight(int gender)
	{
		return getClickData(maleData, femaleData, gender).clickPos.y;
	}

	/// <summary>
	/// Ground distance from the body to the contact point.
	/// </summary>
	public static float getClickRelGroundDis(int gender)
	{
		Vector3 clickPos = getClickData(maleData, femaleData, gender).clickPos;
		return new Vector2(clickPos.x, clickPos.z).magnitude;
	}

	public DigBall(PlayerStates m)
		: base(m)
	{
		ClickData digData = getClickData(maleData, femaleData, m.getPlayer().getGender());
		init(Player.ani_digBall, digData.aniDura, digData.clickPreTime, digData.clickPos, PlayerClickBall.DIG);
	}

	public float getMinDigDisFromBall()
	{
		return minDigDisFromBall;
	}

	protected override Quaternion getPersonRotationAtClick(Vector3 clickPos)
	{
		Vector3 p = getPlayer().transform.position;
		clickPos.y = p.y;
		return Quaternion.LookRotation(clickPos - p);
	}

	/// <summary>
	/// A player already between the contact distance and the dive reach dives from where it is.
	/// </summary>
	protected override Vector3 getStandPosition(Vector3 clickPos, Quaternion rotation, Vector3 relPos)
	{
		Vector3 p = getPlayer().transform.position;
		Vector3 toBall = clickPos - p;
		toBall.y = 0;
		float dis = toBall.magnitude;
		if (dis > getClickRelGroundDis(getPlayer().getGender()) && dis < minDigDisFromBall)
		{
			return new Vector3(p.x, 0, p.z);
		}
		return base.getStandPosition(clickPos, rotation, relPos);
	}

	protected override Vector3 checkClickEnd(PlayerClickBall e, DragDetector.DragLog userOp)
	{
		base.checkClickEnd(e, userOp);

		Player actor = getPlayer();
		Vector3 toPartner = (actor.getFriendPlayer().transform.position - actor.transform.position) * 0.75f;
		Vector3 digVel = VolleyBall.getFlyVel(3.2f, toPartner.x, toPartner.z);
		if (userOp != null && userOp.hasDragDir())
		{
			digVel = MathU.fixVelAlongDrag(digVel, userOp.getDragDir(), 60f, actor.getDragScale());
		}
		if (Audio.instance)
		{
			Audio.instance.playSound(actor.isRedTeam() ? Audio.STATE_AUDIO_NAME.DIG_BALL_OUR : Audio.STATE_AUDIO_NAME.DIG_BALL_OTHER);
		}
		setWaitEndGoto(PlayerStates.WaitPassBall);
		return digVel;
	}

	/// <summary>
	/// 100 when the player can run, turn and wind up before the ball falls to dig height, else 0.
	/// </summary>
	public int getRecommendWeight()
	{
		float ballTime;
		Vector3 ballPos = forCastBallPos(out ballTime);
		Quaternion rotation = getPersonRotationAtClick(ballPos);
		Vector3 standPos = getStandPosition(ballPos, rotation, getClickRelPos());
		if (ballTime > maxTimeOfRunRotate(standPos, rotation) + getAniPreTime())
		{
			return 100;
		}
		return 0;
	}
}
