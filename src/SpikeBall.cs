/*
 * Spike state for a player: it builds a per-gender hit point and a default downward spike velocity
 * aimed at the opponent's side, then chooses the ball's velocity at the hit. genSpikePlan runs
 * whenever getPersonRotationAtClick is asked for a facing, and it caches spikeBallPos and
 * spikeBallVel. checkClickBegin copies these into the click event, and checkClickEnd returns them
 * for players not under user control or in AUTOPLAY. For the controlled player, checkClickEnd
 * reads the drag: an upward drag gives a soft shot of speed 5, otherwise the default spike is bent
 * along the drag, and accurateChange adds random sideways error. getRecommendWeight reports 0 or
 * 100, depending on whether the ball can be reached in time.
 */
using UnityEngine;

public class SpikeBall : AbstractClickBall, PlayerStates.CandidateClickState
{
	public static readonly string ANI_SPIKE = "kouqiu";

	/// <summary>
	/// Hit point of the last plan; genSpikePlan compares against it to skip replanning, and
	/// checkClickBegin copies it into the event.
	/// </summary>
	private Vector3 spikeBallPos = new Vector3();

	/// <summary>
	/// Velocity of the last plan, returned as is by checkClickEnd for computer-run or AUTOPLAY
	/// players.
	/// </summary>
	private Vector3 spikeBallVel = new Vector3();

	/// <summary>
	/// Shared by all instances and filled once by the static constructor; getClickData picks one of
	/// the two by player gender.
	/// </summary>
	private static AbstractClickBall.ClickData maleData = new AbstractClickBall.ClickData();

	private static AbstractClickBall.ClickData femaleData = new AbstractClickBall.ClickData();

	private AbstractClickBall.ClickData spikeData;

	/// <summary>
	/// Signed z of the aim point, set in init; its sign is the opposite of getWhichPartGround().
	/// </summary>
	private float spikeTowardsZ;

	/// <summary>
	/// Default spike velocity with length spikeSpeed; the controlled player faces along it, and the
	/// drag branches of checkClickEnd bend it.
	/// </summary>
	private Vector3 standSpikeVel;

	public static readonly float SPIKE_AIM_Z = 10.588f;

	public SpikeBall(PlayerStates m)
		: base(m)
	{
		// spikeData must be set before init, which reads its clickPos, aniDura and clickPreTime.
		spikeData = getClickData(maleData, femaleData, m.getPlayer().getGender());
		float spikeSpeed = 18f;
		// A positive getWhichPartGround() raises the spike speed from 18 to 20.
		if (base.getPlayer().getWhichPartGround() > 0)
		{
			spikeSpeed = 20f;
		}
		init(spikeSpeed);
		setPlaySandEffectWhenAniEnd(true);
	}

	static SpikeBall()
	{
		// Both genders share clickFid 18 and sampleRate 24; they differ in frameNum (29 vs 27) and
		// in clickPos.
		maleData.clickPos = new Vector3(0.14f, 3.4513f, 0.2591f);
		maleData.clickFid = 18;
		maleData.frameNum = 29;
		maleData.sampleRate = 24;
		femaleData.clickPos = new Vector3(0.0999f, 3.05f, 0.34621f);
		femaleData.clickFid = 18;
		femaleData.frameNum = 27;
		femaleData.sampleRate = 24;
	}

	public static float getSpikeHeight(int gender)
	{
		// Any gender value other than FEMALE gets the male height, 3.4513.
		if (gender == Player.FEMALE)
		{
			return femaleData.clickPos.y;
		}
		return maleData.clickPos.y;
	}

	/// <summary>
	/// Aims from the hit point at the ground point SPIKE_AIM_Z beyond the net on the opponent side.
	/// For a male on side 1: direction (0, -3.4513, -10.588), scaled to length 18.
	/// </summary>
	private void init(float spikeSpeed)
	{
		standSpikeVel = new Vector3();
		// Negating the side value puts the aim point on the far side: side 1 gives z = -10.588,
		// and side -1 gives +10.588.
		spikeTowardsZ = SPIKE_AIM_Z * -base.getPlayer().getWhichPartGround();
		standSpikeVel.Set(0f, -spikeData.clickPos.y, spikeTowardsZ);
		// With the male data and speed 18, the result is about (0, -5.58, -17.11).
		standSpikeVel = standSpikeVel.normalized * spikeSpeed;
		init(ANI_SPIKE, spikeData.aniDura, spikeData.clickPreTime, spikeData.clickPos, PlayerClickBall.SPIKE, 0.85f);
	}

	protected override bool allowRunDelay()
	{
		// Only computer-run players, or any player under AUTOPLAY, may have their run delayed.
		if (getPlayer().isControlledRole() && !AUTOPLAY)
		{
			return false;
		}
		return true;
	}

	protected override float getRunDelayTime(float maxDelayTime)
	{
		float runDelayTime = base.getRunDelayTime(maxDelayTime);
		// Halves the base delay, so a base delay of 0.4 becomes 0.2.
		return runDelayTime / 2f;
	}

	private void genSpikePlan(Vector3 clickPos)
	{
		Vector3 planVel = standSpikeVel;
		// An unchanged click point keeps the earlier plan; without this, each repeated call with
		// the same point would reroll the random choices below.
		if (MathU.fEqual((clickPos - spikeBallPos).sqrMagnitude, 0f))
		{
			return;
		}
		Player player = getPlayer();
		// Computer-run players may swap the spike for a soft shot.
		if (!player.isControlledRole() || AUTOPLAY)
		{
			Vector3 softVel = new Vector3();
			float netDis = Mathf.Abs(player.gameObject.transform.position.z);
			// Within 3 units of z = 0 the shot is built with getFlyVelOverNet; farther away,
			// getFlyVel is used.
			if (netDis <= 3f)
			{
				float z = player.getMatch().volleyBall.gameObject.transform.position.z;
				// Mirrors the ball's z to the other side, tripled, then pushes it 0.4 to 1 further
				// out: a ball at z 1 gives a target between -3.4 and -4.
				float targetZ = -z * 3f;
				targetZ += Mathf.Sign(targetZ) * MathU.randF(0.4f, 1f);
				softVel = VolleyBall.getFlyVelOverNet(z, 1f, 0f, targetZ);
			}
			else
			{
				// The factor ranges from -0.5 to 2 and takes the sign opposite to the player's x,
				// so most picks have the sign opposite to the player's x.
				float x = MathU.randF(-0.5f, 2f) * -Mathf.Sign(player.gameObject.transform.position.x);
				softVel = VolleyBall.getFlyVel(3f, x, 10f + MathU.randF(-1f, 1f));
				// Same sign rule as spikeTowardsZ.
				softVel.z *= -player.getWhichPartGround();
			}
			float roll = Random.Range(0f, 1f);
			// The soft shot replaces the spike with probability getHangingBallProperty(); a value
			// of 0 never replaces it, and 1 or more always does.
			if (roll <= player.getHangingBallProperty())
			{
				// Keeps the soft shot's direction at speed 5.
				planVel = softVel.normalized * 5f;
			}
		}
		spikeBallPos = clickPos;
		spikeBallVel = planVel;
		// The flight time from the hit point to y = 0 on the planned velocity turns the x offset
		// below into a speed.
		PosVelSim posVelSim = getPlayer().getPosVelSim();
		posVelSim.reset(clickPos, spikeBallVel, 0f);
		posVelSim.setY(0f);
		float time = posVelSim.getTime();
		float blend = MathU.randF(0f, 1f);
		float leftX = -Consts.GROUND_WIDTH / 2f;
		float rightX = Consts.GROUND_WIDTH / 2f;
		// A blend of 0 gives the right edge, 1 gives the left edge, and 0.5 gives the court
		// center.
		float targetX = leftX * blend + rightX * (1f - blend);
		// The spread shrinks as the accuracy property nears 100: a property of 80 and a radius of
		// 2 give ±0.4.
		float spread = (1f - player.getAccurateProperty(0) / 100f) * player.getAccurateRadius();
		targetX += MathU.randF(-spread, spread);
		// The x speed is replaced only in teach state YES_DO, so the ball lands at targetX; for
		// example, targetX 2, click x 0.5 and time 0.5 give an x speed of 3.
		if (PlayingData.getTeachState(2) == GameTeachState.YES_DO)
		{
			spikeBallVel.x = (targetX - clickPos.x) / time;
		}
	}

	protected override float runTo()
	{
		// Set before base.runTo so the planned run uses it.
		fixRunSpeedInNextRun(0.25f);
		float planTime = base.runTo();
		Player player = getPlayer();
		VolleyBall volleyBall = player.getMatch().volleyBall;
		float spikeHeight = spikeData.clickPos.y;
		float forecastTime = player.estimateTimeLeft(volleyBall, spikeHeight);
		float aniPreTime = getAniPreTime();
		// Only logs when the ball reaches spike height before the run plus the animation lead-in
		// time; planTime is returned unchanged.
		if (forecastTime <= planTime + aniPreTime)
		{
			Debug.Log("forcastTime:" + forecastTime + " planTime:" + planTime + " preAniTime:" + aniPreTime);
		}
		return planTime;
	}

	protected override void runToEnd()
	{
		base.runToEnd();
	}

	protected override Quaternion getPersonRotationAtClick(Vector3 clickPos)
	{
		// Builds or reuses the hit plan as a side effect, so a later checkClickBegin or
		// checkClickEnd reads the plan for this click point.
		genSpikePlan(clickPos);
		Vector3 faceDir = default(Vector3);
		faceDir = (getPlayer().isControlledRole() ? standSpikeVel : spikeBallVel);
		// Dropping y means the rotation turns only about the vertical axis.
		faceDir.y = 0f;
		return Quaternion.LookRotation(faceDir);
	}

	protected override bool checkClickBegin(PlayerClickBall e)
	{
		// The base result is ignored; this method returns true.
		base.checkClickBegin(e);
		// Shows tip 2 only to the controlled player with the drag hint on, while teach state 2 is
		// NO_DO.
		if (getPlayer().isControlledRole() && isAutoSetDragHint() && PlayingData.getTeachState(2) == GameTeachState.NO_DO)
		{
			getPlayer().team.getMatch().stage.gameUI.tipToChoose.show(2);
		}
		e.clickPos = spikeBallPos;
		e.clickVel = spikeBallVel;
		return true;
	}

	/// <summary>
	/// Adds random sideways speed so the landing x misses by up to the inaccuracy radius. fallTime
	/// is the time to fall from the ball height to the ground under ACCEL, so dividing the x offset
	/// by it turns distance into speed.
	/// </summary>
	private Vector3 accurateChange(Vector3 finalVel, int floatLevel)
	{
		Player player = getPlayer();
		float accel = Consts.ACCEL;
		float velX = finalVel.x;
		float velY = finalVel.y;
		float ballHeight = player.getMatch().volleyBall.gameObject.transform.position.y;
		// From v² = v0² + 2|a|h, this is the vertical speed when the ball reaches the ground from
		// its current height.
		float landingSpeedY = Mathf.Sqrt(2f * Mathf.Abs(accel) * ballHeight + Mathf.Pow(velY, 2f));
		// Rise plus fall time: with |accel| 10, height 5 and velY 0, the landing speed is 10 and
		// fallTime is 1, so a 0.3 offset adds 0.3 to the x speed.
		float fallTime = (landingSpeedY + velY) / Mathf.Abs(accel);
		float spread = (1f - player.getAccurateProperty(floatLevel) / 100f) * player.getAccurateRadius();
		velX += MathU.randF(-spread, spread) / fallTime;
		// Only x changes; y and z keep the input values.
		return new Vector3(velX, finalVel.y, finalVel.z);
	}

	protected override Vector3 checkClickEnd(PlayerClickBall e, DragDetector.DragLog userOp)
	{
		base.checkClickEnd(e, userOp);
		Player player = getPlayer();
		// Computer-run or AUTOPLAY hits play sounds and return the cached plan without reading the
		// drag.
		if (!player.isControlledRole() || AUTOPLAY)
		{
			if (Audio.instance)
			{
				Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
				// Even chance of either voice sound for the player's gender.
				float roll = MathU.randF(0f, 1f);
				if (player.getGender() == Player.MALE)
				{
					if (roll > 0.5f)
					{
						Audio.instance.playSound(Audio.STATE_AUDIO_NAME.MALE_SPIKE);
					}
					else
					{
						Audio.instance.playSound(Audio.STATE_AUDIO_NAME.MALE_DIG);
					}
				}
				else if (roll > 0.5f)
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.FEMALE_SPIKE);
				}
				else
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.FEMALE_DIG);
				}
			}
			return spikeBallVel;
		}
		// While teach state 2 is NO_DO, the controlled player's drag is replaced by a fixed (0, 1)
		// at level 2, though an upward drag still picks the soft shot.
		if (PlayingData.getTeachState(2) == GameTeachState.NO_DO)
		{
			PlayingData.saveTeachState(2);
			if (userOp.getDragDir().y > 0f)
			{
				Vector3 softVel = default(Vector3);
				float netDis = Mathf.Abs(player.gameObject.transform.position.z);
				if (netDis <= 3f)
				{
					float z = player.getMatch().volleyBall.gameObject.transform.position.z;
					float targetZ = -z * 3f;
					targetZ += Mathf.Sign(targetZ) * MathU.randF(0.4f, 1f);
					softVel = VolleyBall.getFlyVelOverNet(z, 0.1f, 0f, targetZ);
				}
				else
				{
					float x = MathU.randF(-0.5f, 2f) * -Mathf.Sign(player.gameObject.transform.position.x);
					softVel = VolleyBall.getFlyVel(3f, x, 10f + MathU.randF(-1f, 1f));
					softVel.z *= -player.getWhichPartGround();
				}
				int operateLevel = 2;
				softVel = softVel.normalized * 5f;
				// Bends the soft shot along a fixed upward drag, not the user's.
				Vector3 softHitVel = MathU.fixVelAlongDrag(softVel, new Vector2(0f, 1f), 40f, player.getDragScale());
				if (Audio.instance)
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
				}
				return accurateChange(softHitVel, operateLevel);
			}
			int spikeOperateLevel = 2;
			Vector3 firstSpikeVel = MathU.fixVelAlongDrag(standSpikeVel, new Vector2(0f, 1f), 40f, player.getDragScale());
			if (Audio.instance)
			{
				if (player.isRedTeam())
				{
					if (player.getOperateLevel() == 2)
					{
						Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OUR);
					}
					else
					{
						Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
					}
				}
				else if (player.getOperateLevel() == 2)
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
				}
				float roll = MathU.randF(0f, 1f);
				if (player.getGender() == Player.MALE)
				{
					if (roll > 0.5f)
					{
						Audio.instance.playSound(Audio.STATE_AUDIO_NAME.MALE_SPIKE);
					}
					else
					{
						Audio.instance.playSound(Audio.STATE_AUDIO_NAME.MALE_DIG);
					}
				}
				else if (roll > 0.5f)
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.FEMALE_SPIKE);
				}
				else
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.FEMALE_DIG);
				}
			}
			return accurateChange(firstSpikeVel, spikeOperateLevel);
		}
		// With no drag, or a drag hint result of 0, the ball keeps its current velocity.
		if (userOp == null || !userOp.hasDragDir())
		{
			return player.getMatch().volleyBall.rigidbody.velocity;
		}
		if (resultDragHint(userOp.dragStartTime) == 0)
		{
			return player.getMatch().volleyBall.rigidbody.velocity;
		}
		if (userOp.getDragDir().y > 0f)
		{
			Vector3 softVel = default(Vector3);
			float netDis = Mathf.Abs(player.gameObject.transform.position.z);
			if (netDis <= 3f)
			{
				float z = player.getMatch().volleyBall.gameObject.transform.position.z;
				float targetZ = -z * 3f;
				targetZ += Mathf.Sign(targetZ) * MathU.randF(0.4f, 1f);
				softVel = VolleyBall.getFlyVelOverNet(z, 0.1f, 0f, targetZ);
			}
			else
			{
				float x = MathU.randF(-0.5f, 2f) * -Mathf.Sign(player.gameObject.transform.position.x);
				softVel = VolleyBall.getFlyVel(3f, x, 10f + MathU.randF(-1f, 1f));
				softVel.z *= -player.getWhichPartGround();
			}
			int floatLevel = 0;
			// Hint 1 sets level 1, AGREE sets level 2, and anything else leaves level 0; the level
			// chooses which accuracy property accurateChange reads.
			if (resultDragHint(userOp.dragStartTime) == 1)
			{
				player.setOperateLevel(1);
				floatLevel = 1;
			}
			else if (resultDragHint(userOp.dragStartTime) == GameTeachState.AGREE)
			{
				player.setOperateLevel(2);
				floatLevel = 2;
			}
			softVel = softVel.normalized * 5f;
			Vector3 softHitVel = MathU.fixVelAlongDrag(softVel, userOp.getDragDir(), 40f, player.getDragScale());
			if (Audio.instance)
			{
				Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
			}
			// Soft shots count achievement 3; spikes below count achievement 2.
			PlayingData.setAchievementCount(3);
			return accurateChange(softHitVel, floatLevel);
		}
		int spikeFloatLevel = 0;
		if (resultDragHint(userOp.dragStartTime) == 1)
		{
			player.setOperateLevel(1);
			spikeFloatLevel = 1;
		}
		else if (resultDragHint(userOp.dragStartTime) == GameTeachState.AGREE)
		{
			player.setOperateLevel(2);
			spikeFloatLevel = 2;
			// A level 2 spike also plays the sand hit effect at the ball when PhoneLevel is 0 or
			// higher.
			Vector3 ballPos = player.getMatch().volleyBall.transform.position;
			if (GlobalDefine.PhoneLevel >= 0)
			{
				SandEffect.playHitEffect(ballPos);
			}
		}
		// The default spike is bent along the user's drag.
		Vector3 spikeVel = MathU.fixVelAlongDrag(standSpikeVel, userOp.getDragDir(), 40f, player.getDragScale());
		if (Audio.instance)
		{
			// Red team plays SPIKE_OUR at operate level 2 and SPIKE_OTHER otherwise; the other
			// team plays SPIKE_OTHER only at level 2.
			if (player.isRedTeam())
			{
				if (player.getOperateLevel() == 2)
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OUR);
				}
				else
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
				}
			}
			else if (player.getOperateLevel() == 2)
			{
				Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
			}
			float roll = MathU.randF(0f, 1f);
			if (player.getGender() == Player.MALE)
			{
				if (roll > 0.5f)
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.MALE_SPIKE);
				}
				else
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.MALE_DIG);
				}
			}
			else if (roll > 0.5f)
			{
				Audio.instance.playSound(Audio.STATE_AUDIO_NAME.FEMALE_SPIKE);
			}
			else
			{
				Audio.instance.playSound(Audio.STATE_AUDIO_NAME.FEMALE_DIG);
			}
		}
		PlayingData.setAchievementCount(2);
		return accurateChange(spikeVel, spikeFloatLevel);
	}

	protected override void waitEndBegin(float waitEndDuration)
	{
		base.waitEndBegin(waitEndDuration);
		// After the wait, the player goes to TeamPrepare.
		setWaitEndGoto(PlayerStates.TeamPrepare);
	}

	private int checkCanSpike()
	{
		Player player = getPlayer();
		PosVelSim posVelSim = player.getPosVelSim();
		VolleyBall volleyBall = player.getMatch().volleyBall;
		// Simulates the ball up to spike height to get where and when it arrives.
		posVelSim.reset(volleyBall.rigidbody.position, volleyBall.rigidbody.velocity, 0f);
		posVelSim.setY(spikeData.clickPos.y);
		Vector3 pos = posVelSim.getPos();
		float time = posVelSim.getTime();
		posVelSim.reset(pos, standSpikeVel, 0f);
		posVelSim.pushZ(0f);
		// The second rotation query uses the same pos, so genSpikePlan returns early and both
		// rotations match.
		Quaternion personRotationAtClick = getPersonRotationAtClick(pos);
		Vector3 standPosition = getStandPosition(pos, personRotationAtClick, spikeData.clickPos);
		float runRotateTime = maxTimeOfRunRotate(standPosition, getPersonRotationAtClick(pos));
		// The spike is too late if the arrival time is below the run-and-turn time plus the
		// animation lead-in: for example, 0.8 against 0.6 + 0.3 gives 0.
		if (time < runRotateTime + getAniPreTime())
		{
			return 0;
		}
		return 100;
	}

	public int getRecommendWeight()
	{
		// Either 0 or 100, from checkCanSpike.
		return checkCanSpike();
	}
}
