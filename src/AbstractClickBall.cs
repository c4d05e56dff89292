/*
 * Drives one ball-striking attempt for a player through a chain of phases. On entry the player
 * runs to a stand position worked out from where the ball is forecast to be. It then waits until
 * the ball's remaining time falls to the prepare duration, and then checks each frame for the
 * moment of contact. After contact it waits for the animation to finish and switches state. The
 * current phase is a delegate that update calls every frame: each begin method installs its own
 * step and the matching StatePhaseEnum, and the end methods clear it. Subclasses call init first
 * to set the animation, timings, contact offset and click type, and override the virtual hooks to
 * change the checks and the outcome of contact.
 */
using UnityEngine;

/// <summary>
/// 注意，待机的时候也需要knock的准备动作，动作会抢
/// </summary>
public class AbstractClickBall : PlayerState
{
	//是否执行自动打球逻辑
    public static readonly bool AUTOPLAY = false; 

    /// <summary>
    /// Timing of a click animation in frames: frameNum is its length, clickFid is the contact frame
    /// and sampleRate is frames per second. The properties convert these to seconds. For example,
    /// sampleRate 30, clickFid 15 and frameNum 45 give frameTime 1/30, clickPreTime 0.5 and aniDura
    /// 1.5. A sampleRate of zero makes frameTime infinite under float division.
    /// </summary>
    public class ClickData
    {
        public Vector3 clickPos;
        public int frameNum;
        public int clickFid;
        public int sampleRate;

        public float frameTime
        {
            get
            {
                return 1f / sampleRate;
            }
        }

        public float clickPreTime
        {
            get
            {
                return frameTime * clickFid;
            }
        }

        public float aniDura
        {
            get
            {
                return frameTime * frameNum;
            }
        }
    }

    /// <summary>
    /// Returns the male data only when gender equals Player.MALE; any other value gets the female
    /// data.
    /// </summary>
    public static ClickData getClickData(ClickData maleData, ClickData femaleData, int gender)
    {
        if (gender == Player.MALE)
        {
            return maleData;
        }
        return femaleData;
    }

	/// <summary>
	/// Read through getStatePhaseEnum. CheckTimeOut and AllOver are the end values: the first is
	/// set when the click window closes without contact, the second when the post-contact wait
	/// finishes.
	/// </summary>
	public enum StatePhaseEnum
	{
		Invalid = 0,
		EnterState,
		WaitChance,
		CheckClick,
		CheckTimeOut,
		WaitEnd,
		AllOver,
	}
	/// <summary>
	/// One phase step. statePhase holds the step for the current phase, or null when no step should
	/// run.
	/// </summary>
	private delegate void StatePhase();

	protected float animationSpeed;

	private string animationName;
	/// <summary>
	/// Both values are in real seconds, already divided by the speed passed to init.
	/// </summary>
	private float animationDuration;
	private float prepareDuration;
	/// <summary>
	/// Offset of the contact point from the player. Its y is also the ball height at which every
	/// timing check in this class is made.
	/// </summary>
	private Vector3 clickRel;
	private int clickType;
	
	private StatePhase statePhase;
	private StatePhaseEnum statePhaseEnum = StatePhaseEnum.Invalid;

	//didn't hit ball use sand effect
	private bool playSandEffectWhenAniEnd;
		
	//等待挥拍的状态需要的记录以及标志数据
	private bool isWaitingChance = false;
	private float waitChanceStartTS;
	/// <summary>
	/// Decided once, when the wait begins. When it is set and the out-of-bounds check applies, the
	/// player never swings.
	/// </summary>
	private bool ballOutOfBound = false;
	
	//检查玩家操作的标志
	private bool isCheckClick = false;
	private float checkClickStartTS;
	
	//等待动作完成的状态需要的记录以及标志数据
	private float waitEndStartTS;
	private bool isWaitEnd;
	private float waitEndDuration;
	/// <summary>
	/// State to switch to after checkClickTimeOut, set through setCheckTimeOutGoto. invalidState
	/// means no switch.
	/// </summary>
	private int checkTimeOutGoto = PlayerStates.invalidState;
	private bool autoSetDragHint = true;
	/// <summary>
	/// Window in seconds before now in which a drag must have started or ended to count as input
	/// (see userOpCheckPass).
	/// </summary>
	private float userOpLimitDelta = 1;
	/// <summary>
	/// State entered when the post-contact wait ends. handleBallFall and updateWaitEnd can force it
	/// to idle breathing.
	/// </summary>
	private int waitEndGoto = PlayerStates.invalidState;
	protected bool needCheckSwitchToIdle;	//need check goto breath 
	
    public AbstractClickBall(PlayerStates m)
        : base(m)
    {
		
	}
	
	public AbstractClickBall(PlayerStates m, float rotateBoost, float moveBoost) 
		: base(m, rotateBoost, moveBoost)
	{

	}

	public StatePhaseEnum getStatePhaseEnum()
	{
		return statePhaseEnum;
	}

	protected void init(string aniName, float aniDur, float preDur, Vector3 clickRel, int clickType)
	{
		init(aniName, aniDur, preDur, clickRel, clickType, 1);
	}
	
	/// <summary>
	/// Must run before enterState. The clip's speed is set only if the clip exists, and both
	/// durations are converted to real time: aniDur 1.2 and preDur 0.4 at speed 2 store 0.6 and
	/// 0.2. A speed of zero makes both durations infinite. The phase is reset to Invalid.
	/// </summary>
	protected void init(string aniName, float aniDur, float preDur, Vector3 clickRel, int clickType, float aniSpeed)
	{
		var ani = getPlayer().getAnimation()[aniName];
		if(ani != null)
			ani.speed = aniSpeed;
		this.animationSpeed = aniSpeed;
		this.animationName = aniName;
        this.animationDuration = aniDur / aniSpeed;
		this.prepareDuration = preDur / aniSpeed;
		this.clickRel = clickRel;
		this.clickType = clickType;
		this.statePhase = null;
		this.statePhaseEnum = StatePhaseEnum.Invalid;
	}

	protected void setPlaySandEffectWhenAniEnd(bool value)
	{
		playSandEffectWhenAniEnd = value;
	}

	public Vector3 getClickRelPos ()
	{
		return clickRel;
	}
	
	public float getAniPreTime ()
	{
		return prepareDuration;
	}
	
	protected float getAniSpeed()
	{
		return animationSpeed;
	}

    /// <summary>
    /// The base update runs first, then the current phase step, if there is one.
    /// </summary>
    public override void update()
    {
		base.update();

		if(statePhase != null)
			statePhase.Invoke();
	}
	
	/// <summary>
	/// Clears any leftover phase and starts the run. Every later phase is chained from runToEnd
	/// once the run completes.
	/// </summary>
	public override void enterState()
	{
		base.enterState();

		this.statePhase = null;
		this.statePhaseEnum = StatePhaseEnum.EnterState;
		//玩家要调整身体方向，准备击球
		runTo();
    }

	protected virtual Quaternion getPersonRotationAtClick(Vector3 clickPos)
	{
		return getPlayer().transform.rotation;
	}

	/// <summary>
	/// Predicts where the player would stand, facing the given rotation, for the ball's forecast
	/// position at contact height.
	/// </summary>
	public Vector3 forcastStandPos(Quaternion rotation)
	{
		Vector3 ballPos = forCastBallPos();
		return getStandPosition(ballPos, rotation, clickRel);
	}
	
	/// <summary>
	/// Takes the destination and facing from the forecast, then may delay the start of the run. The
	/// delay budget is the ball's arrival time minus the prepare time, the run time and five
	/// frames, floored at zero. A run shorter than 0.3 s is slowed to last 0.3 s when the budget
	/// covers the difference, and that difference is then taken out of the budget. Example at 60
	/// fps: arrival 2.0, prepare 0.5 and run 0.1 give about 1.32 s; stretching the run uses 0.2,
	/// leaving about 1.12 s for getRunDelayTime.
	/// </summary>
	protected virtual float runTo()
    {
		float ballArrivalTime = -1;
        Player p = getPlayer();
        Vector3 ballPosition = forCastBallPos(out ballArrivalTime); //预测球飞行的落点

        //计算自己运动终点的朝向，向到达点转身
        Quaternion endRotation = getPersonRotationAtClick(ballPosition);

        Vector3 destPos = getStandPosition(ballPosition, endRotation, clickRel);
		// Zeroing y keeps the target on the ground plane.
		destPos.y = 0;	//只求xz面移动

        float runSpeed = p.getRawRunSpeed();
        float rotateSpeed = p.getRawRotateSpeed();


        /**-----------------begin算法---------------*/
        float neededRunTime = maxTimeOfRunRotate(destPos, endRotation);

        float runDelayTime = 0;
		if(allowRunDelay())
		{
			float maxDelayTime = ballArrivalTime - getAniPreTime() - neededRunTime - Time.deltaTime * 5;
			maxDelayTime = Mathf.Clamp(maxDelayTime, 0, float.MaxValue);
			const float minRunTime = 0.3f;
			if(neededRunTime < minRunTime && maxDelayTime > minRunTime - neededRunTime)
			{
				// The new raw speed is the distance divided by 0.3 s and by the move boost.
				runSpeed = (destPos - p.transform.position).magnitude / minRunTime / getMoveBoost();
				maxDelayTime -= minRunTime - neededRunTime;
			}
			
			runDelayTime = getRunDelayTime(maxDelayTime);
		}
        /**-----------------end 算法---------------*/
		
		return runTo(p, runSpeed, rotateSpeed, destPos, endRotation, runToEnd, true, null, runDelayTime);
    }

	/// <summary>
	/// Subclasses return true to let runTo hold back the start of the run. By default the run
	/// starts at once.
	/// </summary>
	protected virtual bool allowRunDelay()
	{
		return false;
	}

	/// <summary>
	/// Scales the budget by MathU.randF(0.6f, 0.7f) and caps the result, so the delay never exceeds
	/// 0.8 s.
	/// </summary>
	protected virtual float getRunDelayTime(float maxDelayTime)
	{
		float runDelayTime = maxDelayTime * MathU.randF(0.6f, 0.7f);
		return Mathf.Min(0.8f, runDelayTime);
	}

    protected virtual Vector3 forCastBallPos()
    {
		float needTime = -1;
		return forCastBallPos(out needTime);
    }

	/// <summary>
	/// needTime receives the ball's time to reach contact height, as returned by the player's
	/// forecast.
	/// </summary>
	protected Vector3 forCastBallPos(out float needTime)
	{
		return getPlayer().forCastBallPos(clickRel.y, out needTime);
	}

    /// <summary>
    /// Called when the run completes. If at least the prepare time is still left before the ball
    /// reaches contact height, the wait phase begins. Otherwise the miss handler runs and the swing
    /// animation is crossfaded anyway, with no further phase installed.
    /// </summary>
    protected virtual void runToEnd()
    {
        if (!checkChancePassed())//小于动作淮从时间，直接判定
        {
            waitChanceBegin();
        }
        else
        {
	        chanceMissedWhenRunOver();
	        AniProxy ap = getPlayer().getAnimation();
			ap.CrossFade(animationName);
        }
    }
	
	/// <summary>
	/// True only when the team's click count is zero, this state is not ServeBall and the player
	/// reports that the ball will not land on its own side.
	/// </summary>
	protected bool judgeOutOfBounds()
	{
		Team team = getPlayer().team;
		int clickCount = team.getClickCount();   //发球出界判断
		return clickCount == 0 && !(this is ServeBall) && !getPlayer().ballWillFallInMyGround();
	}
	
	protected virtual bool needCheckOutOfBounds()
	{
		return true;
	}

	/// <summary>
	/// Default miss handling: return to the standing breath animation and log the state the player
	/// is in.
	/// </summary>
	protected virtual void chanceMissedWhenRunOver()
	{
		Player player = getPlayer();
		AniProxy ap = player.getAnimation();
		ap.CrossFade(IdleBreath.ANI_STANDBREATH);
		
		int state = player.getPlayerState();
		string stateStr = PlayerStates.getStateStr(state);
        UnityEngine.Debug.Log(getPlayer().name + " missed click change ! in state:" + stateStr);
	}
	
	public bool playerIsWaitingChance()
	{
		return isWaitingChance;
	}
	
	/// <summary>
	/// Installs updateWaitChance as the phase. The out-of-bounds decision is made once, at this
	/// moment.
	/// </summary>
	protected virtual void waitChanceBegin()
	{
		statePhase = new StatePhase(updateWaitChance);
		statePhaseEnum = StatePhaseEnum.WaitChance;

		//等待打球的机会
		this.isWaitingChance = true;
		this.waitChanceStartTS = Time.time;
		
		ballOutOfBound = judgeOutOfBounds();	
	}
	
	/// <summary>
	/// Each frame, asks waitChanceShouldEnd. Once the wait should end, and the ball is not out of
	/// bounds, the swing starts and checkClickBegin takes over the phase; the BEGIN event is posted
	/// only if it returns true and is recycled otherwise. If the ball is out of bounds, this step
	/// stays installed and does nothing on later frames.
	/// </summary>
	private void updateWaitChance()
	{
	    Player player = getPlayer();
	    bool shouldEnd = waitChanceShouldEnd(Time.time - waitChanceStartTS);
	    if (shouldEnd)
	    {
            if (!needCheckOutOfBounds() || !ballOutOfBound)
            {
                AniProxy ap = player.getAnimation();
                ap.CrossFade(animationName);
                // waitChanceEnd clears the phase before checkClickBegin installs the next one.
                // Calling them the other way round would wipe out the click-check phase.
                waitChanceEnd(true);
                PlayerClickBall e = genClickBallEvent(PlayerClickBall.BEGIN);
                bool ret = checkClickBegin(e);
                if (ret)
                {
                    player.getMatch().addMatchEvent(e);
                }
                else
                {
                    Pools.recycle(e);
                }
            }
	    }
	}
	
	protected virtual void waitChanceEnd(bool normalEnd)
	{
		statePhase = null;
		
		//结束等待打球的机会
		isWaitingChance = false;
	}

	/// <summary>
	/// Ends the wait once the ball's estimated time to reach contact height is at most the prepare
	/// duration, so the swing's lead-in lines up with the ball's arrival.
	/// </summary>
	protected virtual bool waitChanceShouldEnd(float alreadyWaitTime)
    {
        Player player = getPlayer();
        float timeLeft = player.estimateTimeLeft(player.getMatch().volleyBall, clickRel.y);
        return timeLeft <= prepareDuration;         //剩余时间少于动作的执行事件，那么退出等待状态
    }

    /// <summary>
    /// True when less than the prepare duration is left, which means a swing would start too late.
    /// A value exactly equal counts as not passed, matching the at-most test in
    /// waitChanceShouldEnd. The logs only report a late chance, or slack of under three frames.
    /// </summary>
    protected virtual bool checkChancePassed()
    {
        Player p = getPlayer();
        float timeLeft = p.estimateTimeLeft(p.getMatch().volleyBall, clickRel.y);
        if (timeLeft < prepareDuration)
        {
            UnityEngine.Debug.Log("time is not enough,  timeLeft:" + timeLeft + " prepareDuration:" + prepareDuration);
        }
        else
        {
            float noUseTime = (timeLeft - prepareDuration);
            if (noUseTime < Time.deltaTime * 3)
            {
                UnityEngine.Debug.Log(p.name + " in state: " + GetType().Name + " no use time:" + noUseTime);
            }
        }

        return timeLeft < prepareDuration;
    }

	public bool playerIsCheckClick()
	{
		return isCheckClick;
	}
	
	public float getCheckClickStartTS()
	{
		return checkClickStartTS;
	}
	
	public void setAutoSetDragHint(bool value)
	{
		autoSetDragHint = value;
	}
	
	public bool isAutoSetDragHint()
	{
		return autoSetDragHint;
	}
	
	/// <summary>
	/// Checks the click begin.
	/// </summary>
	/// <returns> true 检测完成直接进击球，false 延迟一个状态后击球.</returns>
	protected virtual bool checkClickBegin(PlayerClickBall e)
	{
		//我方操作的时候才动画提示
		if (getPlayer().isControlledRole() && isAutoSetDragHint())
		{
			// Only the controlled role gets the drag hint; the prepare time is passed to it as the
			// hint's duration.
			startDragHint(getAniPreTime());
		}
        // Clears any pending timeout target and starts timing the click window from now. Returning
        // false sends the BEGIN event back to the pool.
        checkTimeOutGoto = PlayerStates.invalidState;
		isCheckClick = true;
		checkClickStartTS = Time.time;
        statePhase = new StatePhase(updateCheckClick);
		statePhaseEnum = StatePhaseEnum.CheckClick;
        return false;
	}

	/// <summary>
	/// Contact happens when the user's input passes (or autoplay is on) and the ball is at contact
	/// height.
	/// </summary>
	protected virtual bool isClickShouldHappen(DragDetector.DragLog userOp, float phaseTimePast)
	{
		return (userOpCheckPass(userOp) || AUTOPLAY) && ballArrivedClickPos(phaseTimePast);
	}
	
	protected void setUserOpLimitDelta(float userOpLimitDelta)
	{
		this.userOpLimitDelta = userOpLimitDelta;
	}
	
	/// <summary>
	/// Roles not under user control always pass. For the controlled role, a drag counts if it
	/// started or ended within userOpLimitDelta seconds before now. With the default of 1, a drag
	/// that ended at time 9.5 passes at 10.2 but not at 10.6.
	/// </summary>
	protected virtual bool userOpCheckPass(DragDetector.DragLog userOp)
	{
		var p = getPlayer();
		
		return !p.isControlledRole() || 
			(userOp != null &&
			 (userOp.dragStartTime > Time.time - userOpLimitDelta || userOp.dragEndTime > Time.time - userOpLimitDelta));
	}

	/// <summary>
	/// ballStep is negative while the ball falls, so the test passes from one physics step above
	/// contact height to four steps below it. Example: vy -5 and fixed step 0.02 give ballStep
	/// -0.1; with contact height 1.0 the test passes for ball heights above 0.6 and up to 1.1.
	/// </summary>
	protected virtual bool ballArrivedClickPos(float phaseTimePast)
	{
		Player player = getPlayer();
		VolleyBall volleyBall = player.getMatch().volleyBall;
		Vector3 ballPos = volleyBall.rigidbody.position;
		Vector3 ballSpd = volleyBall.rigidbody.velocity;
		float ballStep = ballSpd.y * Time.fixedDeltaTime;
        return ballSpd.y < 0 && ballPos.y + ballStep * 1 <= clickRel.y && ballPos.y - ballStep * 4 > clickRel.y;
	}

	/// <summary>
	/// Only the controlled role reads the latest drag log. On contact, checkClickEnd fills the
	/// CONTACT event, the event is posted and the ball is sent off using the returned position. If
	/// no contact comes within one full animation length, the timeout handler runs and may switch
	/// state.
	/// </summary>
	protected virtual void updateCheckClick()
	{
		Player player = getPlayer();
		GameUI gameUI = player.getMatch().stage.gameUI;
		DragDetector.DragLog userOp = null;
		if (player.isControlledRole())
		{
			userOp = gameUI.getDragDetector().getLatestDragLog();
		}
		float phaseTimePast = Time.time - checkClickStartTS;
		bool shouldClick = isClickShouldHappen(userOp, phaseTimePast);
		if (shouldClick)
		{
			PlayerClickBall e = genClickBallEvent(PlayerClickBall.CONTACT);
			// Under autoplay the user's drag is not passed on to shape the hit.
			if (AUTOPLAY) userOp = null;
			Vector3 actualClickPos = checkClickEnd(e, userOp);
			Match match = player.getMatch();
			match.addMatchEvent(e);
			
			match.volleyBall.clickOutByHand(actualClickPos);		//ball fly
			// Example: a 1.0 s animation with contact at 0.35 s leaves 0.65 s to wait. Contact on
			// the frame the window expires gives a zero or negative duration, which ends the wait
			// at its first update.
			waitEndBegin(animationDuration - phaseTimePast);
		}
		else if (Time.time >= checkClickStartTS + animationDuration)
		{
			checkClickTimeOut();
			if (checkTimeOutGoto != PlayerStates.invalidState)
			{
				// The target is cleared after the switch so a later timeout does not reuse it.
				getPlayerStates().switchState(checkTimeOutGoto);
				checkTimeOutGoto = PlayerStates.invalidState;
			}
		}
	}
	
	protected void setCheckTimeOutGoto(int checkTimeOutGoto)
	{
		this.checkTimeOutGoto = checkTimeOutGoto;
	}

	/// <summary>
	/// Ends the click check without contact: clears the phase, plays the standing breath animation
	/// and plays the sand effect if it was requested.
	/// </summary>
	protected virtual void checkClickTimeOut()
	{
		statePhase = null;
		statePhaseEnum = StatePhaseEnum.CheckTimeOut;
		isCheckClick = false;
		getPlayer().getAnimation().CrossFade(IdleBreath.ANI_STANDBREATH);
		if (playSandEffectWhenAniEnd)
		{
			playSandEffect();
		}
	}

	/// <summary>
	/// Skipped when GlobalDefine.PhoneLevel is zero or below.
	/// </summary>
	protected virtual void playSandEffect()
	{
		if (GlobalDefine.PhoneLevel > 0)
		{
			SandEffect.playSandEffect(getPlayer().transform.position);
		}
	}

	/// <summary>
	/// Clears the phase. The returned position is passed to volleyBall.clickOutByHand, so the base
	/// version passes the zero vector.
	/// </summary>
	protected virtual Vector3 checkClickEnd(PlayerClickBall e, DragDetector.DragLog userOp)
	{
		statePhase = null;
		isCheckClick = false;
		return default(Vector3);
	}

	protected float getWaitEndStartTS()
	{
		return waitEndStartTS;
	}

	protected float getWaitEndDuration()
	{
		return waitEndDuration;
	}
	
	public bool playerIsWaitEnd()
	{
		return isWaitEnd;
	}

	protected int getWaitEndGoto()
	{
		return waitEndGoto;
	}

	protected void setWaitEndGoto(int waitEndGoto)
	{
		this.waitEndGoto = waitEndGoto;
	}

	/// <summary>
	/// Starts the final phase and arms the one-time switch to the breath animation that
	/// checkSwitchToIdle performs.
	/// </summary>
	protected virtual void waitEndBegin(float waitEndDuration)
	{
		waitEndStartTS = Time.time;
		this.waitEndDuration = waitEndDuration;
		this.statePhase = new StatePhase(updateWaitEnd);
		statePhaseEnum = StatePhaseEnum.WaitEnd;
		isWaitEnd = true;
		needCheckSwitchToIdle = true;
	}

	/// <summary>
	/// When the wait has elapsed, posts END only if waitEndEnd returns true. It forces the target
	/// to idle breathing once the match is no longer in play, switches to the target if it is
	/// valid, and clears it. checkSwitchToIdle runs on every call, including the one that switches.
	/// </summary>
	protected virtual void updateWaitEnd()
	{
		if (Time.time >= waitEndStartTS + waitEndDuration)
		{
			PlayerClickBall e = genClickBallEvent(PlayerClickBall.END);
			bool ret = waitEndEnd(e);
			if (ret)
			{
				getPlayer().getMatch().addMatchEvent(e);
			}
			else
			{
				Pools.recycle(e);
			}

            var matchState = getPlayer().getMatch().getMatchState();
            if (matchState != Match.MatchState.in_match && waitEndGoto != PlayerStates.IdleBreathInt)
            {
                UnityEngine.Debug.Log("match is over,  but wait end does not go to idle." + PlayerStates.getStateStr(waitEndGoto));
                waitEndGoto = PlayerStates.IdleBreathInt;
            }
			waitEndStateSwitch(waitEndGoto);
			waitEndGoto = PlayerStates.invalidState;
		}

		checkSwitchToIdle();
	}

	protected virtual void waitEndStateSwitch(int toState)
	{
		if (toState != PlayerStates.invalidState)
		{
			getPlayerStates().switchState(toState);
		}
	}

	/// <summary>
	/// Crossfades to the breath animation once, as soon as less than 1/17 s (about 0.059 s) of the
	/// wait remains. Example: a 0.5 s wait triggers at about 0.441 s.
	/// </summary>
	private void checkSwitchToIdle()
	{
		if (!needCheckSwitchToIdle)
		{
			return;
		}

		float leftDuration = getWaitEndDuration() - (Time.time - getWaitEndStartTS());
		float meetIntervalTime = 1.00f / 17;
		if (leftDuration < meetIntervalTime)
		{
			needCheckSwitchToIdle = false;
			AniProxy ap = getPlayer().getAnimation();
			ap.CrossFade(IdleBreath.ANI_BREATH);
		}
	}

	/// <summary>
	/// Marks the attempt finished. Returning false sends the END event back to the pool.
	/// </summary>
	protected virtual bool waitEndEnd(PlayerClickBall e)
	{
		statePhase = null;
		statePhaseEnum = StatePhaseEnum.AllOver;
		isWaitEnd = false;
		if (playSandEffectWhenAniEnd)
		{
			playSandEffect();
		}
		return false;
	}

	/// <summary>
	/// If the ball lands during the post-contact wait, only the target changes to idle breathing,
	/// and the switch happens when the wait ends. Otherwise the base handling runs, and a landing
	/// during the click check is logged as an error.
	/// </summary>
	protected override void handleBallFall(BallHitBarrier e)
	{
		if (playerIsWaitEnd())
		{
		    setWaitEndGoto(PlayerStates.IdleBreathInt);
		}
		else
		{
			base.handleBallFall(e);

			if (playerIsCheckClick())
			{
				Debug.LogError("ball hit barrier in checkClickPhase!");
			}
		}
	}

	/// <summary>
	/// Takes an event from the pool and stamps it with this player as sender and clicker, the click
	/// type and the phase. The caller must either post it or recycle it.
	/// </summary>
	private PlayerClickBall genClickBallEvent(int phase)
	{
        Player player = getPlayer();
		PlayerClickBall e = Pools.obtain(typeof(PlayerClickBall)) as PlayerClickBall;
		e.sender = player;
		e.clicker = player;
		e.clickType = clickType;
		e.phase = phase;
		return e;
	}

    /// <summary>
    /// Phase data and flags are cleared only if the player is not running at exit. Otherwise they
    /// keep their values.
    /// </summary>
    public override void exitState()
    {
        base.exitState();

        if (!playerIsRunning())
        {
            statePhase = null;
            isWaitingChance = false;
            isCheckClick = false;
            isWaitEnd = false;
        }
    }
}
