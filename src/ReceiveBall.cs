/*
 * Handles a player's receive action inside the player state machine. The constructor picks
 * per-gender clip timing and a height factor. checkCanReceive runs the ball's flight ahead to
 * contact height to score whether the receiver can get there in time. checkClickEnd decides
 * whether the touch goes to the assisting teammate or back over the net. It then builds the
 * outgoing ball velocity, lets a user drag bend it, picks the state to wait in afterwards and
 * plays the dig sounds.
 */
using UnityEngine;

public  class ReceiveBall : AbstractClickBall,
	PlayerStates.CandidateClickState
{
	//---动画名称
	public readonly static string ANI_RECEIVEBALL = "jieqiu";
	
	//---动画表现数据
	private static ClickData maleData;
	private static ClickData femaleData;
	private ClickData receiveData;

	/// <summary>
	/// Per-gender receive clip data: the contact point used with getStandPosition, the frame count,
	/// the contact frame and the sample rate.
	/// </summary>
	static ReceiveBall()
	{
		femaleData = new ClickData();
		femaleData.clickPos = new Vector3(-0.005489f, 0.835015f, 0.4389f);
		femaleData.frameNum = 21;
		femaleData.clickFid = 12;
		femaleData.sampleRate = 24;
		
		maleData = new ClickData();
		maleData.clickPos = new Vector3(0f, 0.9599638f, 0.4546f);
		maleData.frameNum = 22;
		maleData.clickFid = 8;
		maleData.sampleRate = 24;
	}

	public ReceiveBall(PlayerStates m) : base(m)
	{
		int gender = m.getPlayer().getGender();

		receiveData = getClickData(maleData, femaleData,  gender);
		
		// Female receivers get a higher height factor, 1.3 against 1.2. It is passed to init with
		// the clip timing.
		float clickHeightFactor = 1.2f;
		if(gender == Player.FEMALE)
		{
			clickHeightFactor = 1.3f;
		}
		
		init(ANI_RECEIVEBALL,
		 receiveData.aniDura,
		 receiveData.clickPreTime,
		 receiveData.clickPos,
		 PlayerClickBall.RECEIVE, clickHeightFactor
		);
	}

	//---------角色执行动作----------
	//准备接球
	public override void enterState()
	{
		base.enterState();
	}

	protected override float runTo()
	{
		fixRunSpeedInNextRun(0.3f);
		return base.runTo();
	}

	protected override bool allowRunDelay()
	{
		return true;
	}

	protected override Quaternion getPersonRotationAtClick(Vector3 clickPos)
	{
		//接球分场地方向
		int whichGround = getPlayer().getWhichPartGround();
		return Team.getFaceTo(whichGround);
	}

	private bool propertyVSFailed = false;
	protected override bool checkClickBegin (PlayerClickBall e)
	{
		propertyVSFailed = false;
		
		// The second if is the body of this one, so the drag hint appears only for the controlled
		// role, when auto drag hint is on and the drag tutorial step is still undone.
		if(getPlayer().isControlledRole())
		if(isAutoSetDragHint()
		&& PlayingData.getTeachState(GameTeachState.INDEX_DARG) == GameTeachState.NO_DO )
		{
			//显示合适的动作提示
			getPlayer().team.getMatch().stage.gameUI.tipToChoose.show(GameTeachState.INDEX_DARG);
		}
		
		return base.checkClickBegin (e);
	}

    protected override Vector3 checkClickEnd(PlayerClickBall e, DragDetector.DragLog userOp)
    {
		base.checkClickEnd(e, userOp);
		
		Player actor = getPlayer();

        bool shouldSendPartner = shouldSendToPartner(); 

		//判断动作合理性
		if(userOp != null)
		{
			propertyVSFailed = false;
			// The first real drag marks both the drag and the switch tutorial steps as done.
			if(PlayingData.getTeachState(GameTeachState.INDEX_DARG) == GameTeachState.NO_DO)
			{
				PlayingData.saveTeachState(GameTeachState.INDEX_DARG);
				PlayingData.saveTeachState(GameTeachState.INDEX_SWITCH);
			}
		}
		else
		{
			// With no user input the flag comes from a random draw against getDefenseOkPro(0.7,
			// true).
			propertyVSFailed = ! MathU.randProbability(getDefenseOkPro(0.7f, true));
		}
		
		//动作反馈
        if (shouldSendPartner)
        {
			Player attacker = actor;
			Player helper = attacker.team.getPlayer(Player.PlayerRole.AssistPlayer);
			// Aims three quarters of the way toward the assisting player, with up to 0.5 of random
			// sideways offset.
			Vector3 disPtoP = helper.transform.position - attacker.transform.position;
			disPtoP *= 0.75f;
			disPtoP.x += MathU.randF(-0.5f, 0.5f);
			
			//需要有向前冲2秒左右的时间，防止后场垫球得分
			disPtoP.z += ( 
				Mathf.Min(
					Mathf.Abs(helper.transform.position.z) - 0.1f,
					MathU.randF(0f, 1f)
				)
				
			) * - Mathf.Sign(disPtoP.z);
			
			// The z offset was shortened against its own sign by a random amount of up to 1,
			// capped at the helper's distance from z 0 minus 0.1.
			Vector3 dribbleVel = VolleyBall.getFlyVel(3.7f, 
				disPtoP.x,
				disPtoP.z);
			
			//允许滑动方向矫正飞行方向
			if(userOp != null && userOp.hasDragDir())
			{
				// The drag correction here uses a limit of 60, against 35 for a return over the
				// net.
				dribbleVel = MathU.fixVelAlongDrag(
					dribbleVel,
					userOp.getDragDir(),
					60f,
					actor.getDragScale()
				);
			}
			
			e.setForPartner(true);
			
			if(actor.isControlledRole() && AUTOPLAY == false)
			{
				//玩家自己控制角色场合
				if(userOp == null)
				{
					// With no drag from the controlling user, the ball's current velocity is
					// returned unchanged and the receiver waits to pass.
					setWaitEndGoto(PlayerStates.WaitPassBall);
					return actor.getMatch().volleyBall.rigidbody.velocity;
				}

				// An agreeing drag hint with the helper at z of 1.2 (beforeNet) or less gives a
				// faster 5.2 pass, flagged as a bonus; the receiver then waits for the return
				// instead of a pass.
				if(resultDragHint(userOp.dragStartTime) == GameTeachState.AGREE)
				{
					if(helper.transform.position.z <= beforeNet)
					{
						dribbleVel = VolleyBall.getFlyVel(
							5.2f, 
							disPtoP.x,
							disPtoP.z);
							
						e.setIsBonus(true);
						setWaitEndGoto(PlayerStates.WaitReturn);
					}
					else
					{
						setWaitEndGoto(PlayerStates.WaitPassBall);
					}
				}
				else
				{
					setWaitEndGoto(PlayerStates.WaitPassBall);
				}
				
				PlayingData.setAchievementCount(6);
			}
			else
			{
				//电脑控制场合
				setWaitEndGoto(PlayerStates.WaitPassBall);
			}
			
			if(Audio.instance)
			{
				if(actor.isRedTeam())
				{
					Audio.instance.playSound (Audio.STATE_AUDIO_NAME.DIG_BALL_OUR);
				}
				else
				{
					Audio.instance.playSound (Audio.STATE_AUDIO_NAME.DIG_BALL_OTHER);
				}
			}
			
			return dribbleVel;
		}
		else
		{
			Vector3 returnVel = new Vector3();
			// Within 3 of z 0, the return crosses the net aimed at twice the mirrored distance
			// plus 0.7 to 1.0. E.g. ball z -1 gives endVZ 2, then 2.7 to 3.0.
			float disToNet = Mathf.Abs(actor.transform.position.z);
			//回传球需要过网
			if(disToNet <= 3f)
			{
				float startVZ = actor.getMatch().volleyBall.transform.position.z;
				float endVZ = -startVZ * 2;
				//彼此进攻会有倾向性
				endVZ += Mathf.Sign(endVZ) * MathU.randF(0.7f, 1.0f);
			
				// During the first-level set tutorial the over-net call gets 2 as its third
				// argument instead of 0.
				if(PlayingData.getTeachState(GameTeachState.INDEX_SET) == GameTeachState.NO_DO && PlayingData.levelNumber == 0)
				{
					returnVel = VolleyBall.getFlyVelOverNet(
						startVZ,
						3.0f, 2f, endVZ);
				}
				else
				{
					returnVel = VolleyBall.getFlyVelOverNet(
						startVZ,
						3.0f, 0f, endVZ);
				}
			}
			else
			{
				//球会被吊起来，需要避开网
				float dirX = MathU.randF(-0.5f, 2.0f) * -Mathf.Sign(actor.transform.position.x);
				// Farther back, x points away from the receiver's side and z is 8 plus or minus 1;
				// the z sign is then set by the negated court half.
				returnVel = VolleyBall.getFlyVel(
					3f, 
					dirX,
					8f + MathU.randF(-1, 1));
				
				returnVel.z *= - actor.getWhichPartGround();
			}
			
			if(userOp != null && userOp.hasDragDir())
			{
				returnVel = MathU.fixVelAlongDrag(
					returnVel,
					userOp.getDragDir(),
					35,
					actor.getDragScale()
				);
			}
			
			//适应仿真过程
			e.setForPartner(false);
			setWaitEndGoto(PlayerStates.WaitReturn);
			
			if(Audio.instance)
			{
				if(actor.isRedTeam())
				{
					Audio.instance.playSound (Audio.STATE_AUDIO_NAME.DIG_BALL_OUR);
				}
				else
				{
					Audio.instance.playSound (Audio.STATE_AUDIO_NAME.DIG_BALL_OTHER);
				}
				
				// Half the time the voice is the spike shout, otherwise the dig shout.
				float ranV = MathU.randF(0f, 1f);
				
				if(actor.getGender() == Player.MALE)
				{
					if(ranV > 0.5f)
					{
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.MALE_SPIKE);
					}
					else
					{
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.MALE_DIG);
					}
				}
				else
				{
					if(ranV > 0.5f)
					{
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.FEMALE_SPIKE);
					}
					else
					{
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.FEMALE_DIG);
					}
					
				}
				
			}
			
			return returnVel;
		}
    }

	//-------------局部数据--------------
	private float beforeNet = 1.2f;

	//----------确定接球类型----------
	/*
		双方接球要适合对方主攻手
		有机会传球
		本方接球要没有人球过网
		不大可能把高速度球扑出边线
		不过网的时候，需要把球截回去一点
	*/
	private bool shouldSendToPartner()
	{
		Player actor = getPlayer();
		Team myTeam = actor.team;
		
		//如果传球已经两次了，就直接过网了
		int clickCount = myTeam.getClickCount();
		
		// A non-red receiver never passes during the first-level set tutorial and otherwise passes
		// only half the time.
		if(!actor.isRedTeam() )
		{
			//明显是新手引导
			if(PlayingData.getTeachState(GameTeachState.INDEX_SET) == GameTeachState.NO_DO
			&& PlayingData.levelNumber == 0)
			{
				return false;
			}
			
			if(MathU.randF(0f, 1f) <= 0.5)
			{
				return false;
			}
		}
		
		// Either side passes only when its team's touch count is zero.
		return clickCount != MAX_CLICK_NUM && clickCount == 0;
	}
	
	//---------检查合理性----------
	//1、接球者能不能移动到
	private int checkCanReceive()
	{
		Player actor = getPlayer();
		PosVelSim pathSim = actor.getPosVelSim();
		VolleyBall ball = actor.getMatch().volleyBall;
		// Time is reset to 0, so the timestamp read after setY is the delay until the ball falls
		// to the clip's contact height. If that height is never reached, the state stays at the
		// start.
		pathSim.reset(
			ball.rigidbody.position,
			ball.rigidbody.velocity,
			0
		);

		pathSim.setY(receiveData.clickPos.y);

		Vector3 realClickPos = pathSim.getPos();
		float timestamp = pathSim.getTime();

		Quaternion rotation = getPersonRotationAtClick(realClickPos);
		Vector3 mustStandPos = getStandPosition(realClickPos, rotation, receiveData.clickPos);
		float shouldFinishTime = maxTimeOfRunRotate(mustStandPos, rotation);
		
		// For computer-controlled receivers in level 0 the set tutorial fixes the result: 100
		// while the step is undone, 0 once it is done.
		if(!getPlayer().isControlledRole())
		{
			//新手引导，第一场，第一球，限制，必然不过去
			if(PlayingData.getTeachState(GameTeachState.INDEX_SET) == GameTeachState.NO_DO
			&& PlayingData.levelNumber == 0)
			{
				Debug.LogError("wocao");
				return 100;
			}
			else
			if(PlayingData.getTeachState(GameTeachState.INDEX_SET) == GameTeachState.YES_DO
			&& PlayingData.levelNumber == 0)
			{
				return 0;
			}
		}
		
		
		// Returns 0 when the ball reaches contact height no later than the run-and-turn time plus
		// the clip's lead time, and 100 otherwise.
		if(timestamp <= shouldFinishTime + getAniPreTime())
		{
			return 0;
		}
		else
		{
			return 100;
		}

	}

	protected override bool enableLog ()
	{
		return true;
	}

	//--------状态机推荐动作接口--------
	public int getRecommendWeight()
	{
		return checkCanReceive();
	}
}
