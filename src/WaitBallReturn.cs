/*
 * Player state for waiting while the other team plays the ball. On entry the player runs to a spot
 * 5 deep on its side, offset in x away from its partner, then plays idle breathing. When a spike
 * begins from the other team, not meant for a partner, the controlled player runs to a dig point
 * simulated from the click's velocity. An uncontrolled player uses the last learned spike, or a
 * default depth, and is then clamped in x. When such a click makes contact, the state switches to
 * the next click state, with receive as the default.
 */
using UnityEngine;

/// <summary>
/// Wait ball return.
/// Two conditions.
/// 1. beings to run to predect and traced user control player's accident position. if the target position is a good click Position, then wait other team to return the ball.
/// 2. if another team return back 
/// </summary>
public class WaitBallReturn : PlayerState
{
    /// <summary>
    /// Ball position and velocity at the contact of the last spike by a controlled clicker from the
    /// other team. Both stay zero until such a spike happens.
    /// </summary>
    Vector3 learnSpikePos = new Vector3();
    Vector3 learnSpikeVel = new Vector3();
	public WaitBallReturn(PlayerStates m) : base(m, 1f, 0.85f)
	{
	}
	
    private void runTo()
    {
        Player me = playerStateM.getPlayer();

        Vector3 targetPos = new Vector3(0, 0, 5);
        // The multiplier from getWhichPartGround puts the spot at z 5 or -5, and x lands 0.2 to
        // 1.5 on the opposite side of x from the partner.
        targetPos.z *= me.getWhichPartGround();
        Player friendPlayer = me.getFriendPlayer();
        Vector3 friendPos = friendPlayer.transform.position;
        targetPos.x = MathU.randF(0.2f, 1.5f) * -Mathf.Sign(friendPos.x);

        Quaternion endRotation = me.transform.rotation;
        
        float runSpeed = me.getRawRunSpeed();
		float rotateSpeed = me.getRawRotateSpeed();
		fixRunSpeedInNextRun(0.3f);
		runTo(me, runSpeed, rotateSpeed, targetPos, endRotation, new RunTo.RunEndCallBack(runToCallBack), true, null);
    }

	public override void enterState ()
	{
		base.enterState ();
		runTo();
	}

	void runToCallBack ()
	{
		getPlayer().getAnimation().CrossFade(IdleBreath.ANI_BREATH);	
        PlayerState.CheckPlay breathCheck = delegate()
        {
            return !playerIsRunning();
        };

        // Both checks pass only once the player has stopped running.
        playAcciAnimation(breathCheck, breathCheck);
	}
	
	public override void update ()
	{
		base.update ();
	}
	
	protected override void mainPlayerPreHandleEvent(MatchEvent e)
	{
		base.mainPlayerPreHandleEvent(e);
		Player me = getPlayer();
		PlayerClickBall clickEv = e as PlayerClickBall;
		if (clickEv != null)
		{
			bool teamMemberClick = clickEv.clicker.team == me.team;
			bool forPartner = clickEv.intentForPartner();
			if (!teamMemberClick && !forPartner)
			{
				if (clickEv.phase == PlayerClickBall.BEGIN && clickEv.clickType == PlayerClickBall.SPIKE)
				{
					Vector3 runToTarget = new Vector3();
					Vector3 clickPos = clickEv.clickPos;

					Quaternion faceTo = me.getTeamFaceTo();
					if(me.isControlledRole())
					{
						Vector3 clickVel = clickEv.clickVel;
						runToTarget = getRunToWhere(clickPos , clickVel);
					}
					else
					{
                        // A zero learned position means no controlled spike has been seen yet, so
                        // only the depth is set, to a quarter of GROUND_HEIGHT on this player's
                        // side.
                        if (MathU.fEqual(learnSpikePos.sqrMagnitude, 0))
                        {
                            runToTarget.z = Consts.GROUND_HEIGHT / 4f * me.getWhichPartGround();  
                        }
                        else
                        {
                            Vector3 clickVel = learnSpikeVel;

                            // The learned x velocity is flipped when it has the same sign as the
                            // click's x, so the simulated ball moves toward the centre in x.
                            if (clickPos.x * clickVel.x > 0)
                            {
                                clickVel.x = -clickVel.x;
                            }
                            runToTarget = getRunToWhere(clickPos, clickVel);
                        }

						// x becomes halfway between the click x and the opposite sideline. With
						// width 8 and click x 2, that is (2 - 4) / 2 = -1.
						if(clickPos.x > 0)
						{
							runToTarget.x = (clickPos.x + -Consts.GROUND_WIDTH/2f) / 2; 
						}
						else
						{
							runToTarget.x = (clickPos.x + Consts.GROUND_WIDTH / 2f) / 2;
						}

						// Keeps the target minDigDisFromBall away from each sideline, but only
						// when that distance is positive.
						float lessDis = DigBall.minDigDisFromBall;
						if(lessDis > 0)
						{
							float min = -Consts.GROUND_WIDTH/2f + lessDis;
							float max = Consts.GROUND_WIDTH/2f - lessDis;
							runToTarget.x = Mathf.Clamp(runToTarget.x, min, max);
						}
					}

					fixRunSpeedInNextRun(0.2f);
					runTo(me, runToTarget, faceTo, new RunTo.RunEndCallBack(spikeRunEnd));
				}

				if (clickEv.phase == PlayerClickBall.CONTACT)
				{
					if(clickEv.clicker.isControlledRole() &&
					   clickEv.clickType == PlayerClickBall.SPIKE)
					{
                        // The position and velocity learned here are used by uncontrolled players
                        // at the next spike begin.
                        learnSpikePos = me.getMatch().volleyBall.rigidbody.position;
                        learnSpikeVel = me.getMatch().volleyBall.rigidbody.velocity;
					}
					int nextState = getPlayerStates().getNextClickState(new int[] {
						PlayerStates.SpikeBall,
						PlayerStates.RecevieBall,
                        PlayerStates.DigBall
					}, PlayerStates.RecevieBall);
					playerStateM.switchState(nextState);
				}
			}
		}
	}

	/// <summary>
	/// Simulates the ball from the click down to dig height to find the dig point. If the player is
	/// farther than stopDis from it, the player moves toward it and stops stopDis short. Between
	/// groundDig and stopDis, the player stays put. When closer, the player stands at the dig point
	/// shifted in z by the mean of the two distances toward this side. Example: a dig point 3 away
	/// with stopDis 0.9 means moving 2.1 toward it.
	/// </summary>
	private Vector3 getRunToWhere(Vector3 clickPos, Vector3 clickVel)
	{
		Player player = getPlayer();
		Vector3 playerPos = player.transform.position;

		Vector3 targetPos = new Vector3();
		PosVelSim digSim = player.getPosVelSim();
		digSim.reset(clickPos, clickVel, 0);
		
		digSim.setY(DigBall.getDigHeight(player.getGender()));
		Vector3 digPos = digSim.getPos();
		digPos.y = 0;
		targetPos = digPos;
		
		float stopDis = player.getMinDigDisFromBall() - 0.1f;
		float groundDig = DigBall.getClickRelGroundDis(player.getGender());
		
		Vector3 move2digPos = digPos - playerPos;
		float disToDigPos = move2digPos.magnitude;
		if(disToDigPos > stopDis)
		{
            move2digPos -= move2digPos.normalized * (stopDis);
            targetPos = playerPos + move2digPos;
		}
		else if(disToDigPos > groundDig)
		{
			// don't move any where.
			targetPos = playerPos;
		}
		else
		{
			targetPos = digPos;
			float appendDis = (groundDig + stopDis) / 2;
			appendDis *= player.getWhichPartGround();

			targetPos.z += appendDis;	
		}
		return targetPos;
	}
	
	private void spikeRunEnd()
	{

	}

	protected override void assistPlayerPreHandleEvent(MatchEvent e)
	{
		base.assistPlayerPreHandleEvent(e);
		// Only logs, and only for the debug player.
		if (getPlayer().isDebugPlayer())
		{
			Debug.Log("program can not execut to here:" + getPlayer().getPlayerRole());
		}
	}

	protected override bool enableLog ()
	{
		return true;
	}
}
