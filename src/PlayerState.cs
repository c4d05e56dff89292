using UnityEngine;

/// <summary>
/// Base of the player states: runs the player about, hands match events to the handler of the
/// player's role, and plays idle fidgets.
/// </summary>
public class PlayerState : AbstractState, UpdatableState
{
	public delegate bool CheckPlay();

	/// <summary>
	/// Touches a team may make before the ball has to go over the net.
	/// </summary>
	protected static readonly int MAX_CLICK_NUM = 2;

	protected PlayerStates playerStateM;

	private float rotateBoost = 1f;
	private float moveBoost = 1f;
	private RunTo run = new RunTo();
	private float fixRunTime = -1f;

	private CheckPlay acciBeginCheck;
	private CheckPlay acciEndCheck;
	private float acciProbability;
	private float acciInterval;
	private float acciNextTime = -1f;
	private bool acciPlaying;

	public PlayerState(PlayerStates m)
		: base(m)
	{
		playerStateM = m;
	}

	/// <summary>
	/// The boosts multiply the speeds of every run this state starts.
	/// </summary>
	public PlayerState(PlayerStates m, float rotateBoost, float moveBoost)
		: this(m)
	{
		this.rotateBoost = rotateBoost;
		this.moveBoost = moveBoost;
	}

	public Player getPlayer()
	{
		return playerStateM.getPlayer();
	}

	public PlayerStates getPlayerStates()
	{
		return playerStateM;
	}

	protected float getMoveBoost()
	{
		return moveBoost;
	}

	public virtual void update()
	{
		run.update();
		updateAcciAnimation();
	}

	public override void exitState()
	{
		base.exitState();
		acciNextTime = -1f;
		acciPlaying = false;
	}

	/// <summary>
	/// A ball hitting a barrier ends the rally; a player not handling it otherwise goes home.
	/// </summary>
	public void preMatchHandleEvent(MatchEvent e)
	{
		if (enableLog())
		{
			Debug.Log(getPlayer().name + " in " + GetType().Name + " handles " + e);
		}
		BallHitBarrier hit = e as BallHitBarrier;
		if (hit != null)
		{
			handleBallFall(hit);
			return;
		}
		Player.PlayerRole role = getPlayer().getPlayerRole();
		if (role == Player.PlayerRole.MainPlayer)
		{
			mainPlayerPreHandleEvent(e);
		}
		else if (role == Player.PlayerRole.AssistPlayer)
		{
			assistPlayerPreHandleEvent(e);
		}
		else
		{
			toBeDecidedPlayerPreHandleEvent(e);
		}
	}

	protected virtual void mainPlayerPreHandleEvent(MatchEvent e)
	{
	}

	protected virtual void assistPlayerPreHandleEvent(MatchEvent e)
	{
	}

	protected virtual void toBeDecidedPlayerPreHandleEvent(MatchEvent e)
	{
	}

	/// <summary>
	/// The partner dug or received the ball to this player: it spikes a bonus pass and sets any
	/// other if it can, else receives it.
	/// </summary>
	protected void setUpPartnerPass(MatchEvent e)
	{
		PlayerClickBall click = e as PlayerClickBall;
		Player player = getPlayer();
		if (click != null && click.clicker.team == player.team && click.clicker != player
			&& click.phase == PlayerClickBall.CONTACT && click.intentForPartner())
		{
			int candidate = click.getIsBonus() ? PlayerStates.SpikeBall : PlayerStates.SetUpBall;
			playerStateM.switchState(playerStateM.getNextClickState(new int[] { candidate }, PlayerStates.RecevieBall));
		}
	}

	protected virtual void handleBallFall(BallHitBarrier e)
	{
		playerStateM.switchState(PlayerStates.IdleBreathInt);
	}

	protected float runTo(Player player, Vector3 dest, Quaternion endRotation, RunTo.RunEndCallBack callBack)
	{
		return runTo(player, player.getRawRunSpeed(), player.getRawRotateSpeed(), dest, endRotation, callBack, true, null, 0f);
	}

	protected float runTo(Player player, float runSpeed, float rotateSpeed, Vector3 dest, Quaternion endRotation, RunTo.RunEndCallBack callBack, bool playRunAni, Interpolation.InterFun fun)
	{
		return runTo(player, runSpeed, rotateSpeed, dest, endRotation, callBack, playRunAni, fun, 0f);
	}

	/// <summary>
	/// Starts the run after delayTime and returns its planned time, delay included. The state's
	/// boosts multiply both speeds; a run shorter than the time set by fixRunSpeedInNextRun is
	/// slowed down to take that long.
	/// </summary>
	protected float runTo(Player player, float runSpeed, float rotateSpeed, Vector3 dest, Quaternion endRotation, RunTo.RunEndCallBack callBack, bool playRunAni, Interpolation.InterFun fun, float delayTime)
	{
		runSpeed *= moveBoost;
		rotateSpeed *= rotateBoost;
		if (fixRunTime > 0)
		{
			float distance = (dest - player.transform.position).magnitude;
			if (distance < runSpeed * fixRunTime)
			{
				runSpeed = distance / fixRunTime;
			}
			fixRunTime = -1f;
		}
		return run.init(player, runSpeed, rotateSpeed, dest, endRotation, callBack, playRunAni, fun, delayTime);
	}

	/// <summary>
	/// The next run (only) takes at least runTime seconds.
	/// </summary>
	protected void fixRunSpeedInNextRun(float runTime)
	{
		fixRunTime = runTime;
	}

	protected bool playerIsRunning()
	{
		return run.isRunning();
	}

	/// <summary>
	/// Time to run to dest and turn to rotation at this state's speeds; both happen at once.
	/// </summary>
	protected float maxTimeOfRunRotate(Vector3 dest, Quaternion rotation)
	{
		Player player = getPlayer();
		Vector3 from = player.transform.position;
		dest.y = from.y;
		float runTime = (dest - from).magnitude / (player.getRawRunSpeed() * moveBoost);
		float angle = Quaternion.Angle(player.transform.rotation, rotation);
		float rotateTime = MathU.getSlerpTime(angle, player.getRawRotateSpeed() * rotateBoost);
		return Mathf.Max(runTime, rotateTime);
	}

	/// <summary>
	/// Where to stand, on the ground, so that relPos (the contact point relative to the body turned
	/// to rotation) meets clickPos.
	/// </summary>
	protected virtual Vector3 getStandPosition(Vector3 clickPos, Quaternion rotation, Vector3 relPos)
	{
		Vector3 standPos = clickPos - rotation * relPos;
		standPos.y = 0;
		return standPos;
	}

	protected void playAcciAnimation(CheckPlay beginCheck, CheckPlay endCheck)
	{
		playAcciAnimation(beginCheck, endCheck, 0.3f, 4f, false);
	}

	/// <summary>
	/// Idle fidget while this state lasts: every interval seconds the player either goes back to
	/// the ready breath (if endCheck allows) or, with the given probability, takes the standing
	/// breath (if beginCheck allows). A null check always allows. atOnce makes the first try now.
	/// </summary>
	protected void playAcciAnimation(CheckPlay beginCheck, CheckPlay endCheck, float probability, float interval, bool atOnce)
	{
		acciBeginCheck = beginCheck;
		acciEndCheck = endCheck;
		acciProbability = probability;
		acciInterval = interval;
		acciPlaying = false;
		acciNextTime = atOnce ? Time.time : Time.time + interval;
	}

	private void updateAcciAnimation()
	{
		if (acciNextTime < 0 || Time.time < acciNextTime)
		{
			return;
		}
		acciNextTime = Time.time + acciInterval;
		AniProxy ani = getPlayer().getAnimation();
		if (acciPlaying)
		{
			acciPlaying = false;
			if (acciEndCheck == null || acciEndCheck())
			{
				ani.CrossFade(IdleBreath.ANI_BREATH);
			}
		}
		else if ((acciBeginCheck == null || acciBeginCheck()) && MathU.randProbability(acciProbability))
		{
			acciPlaying = true;
			ani.CrossFade(IdleBreath.ANI_STANDBREATH);
		}
	}

	protected void startDragHint(float halfTime)
	{
		getPlayer().getMatch().stage.gameUI.startDragHint(halfTime);
	}

	/// <summary>
	/// How well a swipe started at dragStartTime met the drag hint: 0 not at all, 1 yellow,
	/// 2 green.
	/// </summary>
	protected int resultDragHint(float dragStartTime)
	{
		float value = getPlayer().getMatch().stage.gameUI.timeDragHint(dragStartTime);
		if (value >= 0.75f)
		{
			return 2;
		}
		if (value >= 0.4f)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Chance that this player defends the last hit of the other team; 1 when there is none.
	/// </summary>
	protected float getDefenseOkPro(float halfRangeRatio, bool isClear)
	{
		Player player = getPlayer();
		Player attacker = playerStateM.getLastClicker();
		if (attacker == null || attacker.team == player.team)
		{
			return 1f;
		}
		return 1f - Player.getAttackPro(attacker, player, halfRangeRatio, isClear);
	}
}
