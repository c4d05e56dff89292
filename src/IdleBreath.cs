/*
 * Idle state of a player. On entry it either places the player at a ready position with a looping
 * stand-breath animation, when no state came before, or crossfades to breathing and runs there
 * after a random delay. When the opponent's serve is struck, the teammate nearer the forecast ball
 * becomes the main player and the other the assist player. Each role's handler then picks the next
 * state.
 */
using System;
using UnityEngine;

public class IdleBreath : PlayerState
{
	public static readonly string ANI_BREATH = "huxi";

	public static readonly string ANI_STANDBREATH = "zhanlihuxi";

	public IdleBreath(PlayerStates m)
		: base(m, 1f, 0.8f)
	{
	}

	/// <summary>
	/// Ground side 0 or below gives negative z, otherwise positive z, and a name ending in "1"
	/// takes the negative-x spot. While teaching state 0 is NO_DO the spot is fixed; afterwards it
	/// is jittered by up to 1 in x and 3 in z. For example, side 1 with name "P2" gives x in [1,3]
	/// and z in [1,7].
	/// </summary>
	private static Vector3 getPreparePosition(Player player)
	{
		int whichPartGround = player.getWhichPartGround();
		bool negativeX = player.gameObject.name.EndsWith("1");
		if (PlayingData.getTeachState(0) == GameTeachState.NO_DO)
		{
			if (whichPartGround <= 0)
			{
				if (negativeX)
				{
					return new Vector3(-1.5f, 0f, -6f);
				}
				return new Vector3(1.5f, 0f, -6f);
			}
			else
			{
				if (negativeX)
				{
					return new Vector3(-2f, 0f, 6f);
				}
				return new Vector3(2f, 0f, 6f);
			}
		}
		else
		{
			if (whichPartGround <= 0)
			{
				if (negativeX)
				{
					return new Vector3(-2f + MathU.randF(-1f, 1f) * 1f, 0f, -4f + MathU.randF(-1f, 1f) * 3f);
				}
				return new Vector3(2f + MathU.randF(-1f, 1f) * 1f, 0f, -4f + MathU.randF(-1f, 1f) * 3f);
			}
			else
			{
				if (negativeX)
				{
					return new Vector3(-2f + MathU.randF(-1f, 1f) * 1f, 0f, 4f + MathU.randF(-1f, 1f) * 3f);
				}
				return new Vector3(2f + MathU.randF(-1f, 1f) * 1f, 0f, 4f + MathU.randF(-1f, 1f) * 3f);
			}
		}
	}

	public override void enterState()
	{
		base.enterState();
		Player player = this.getPlayer();
		AniProxy animation = player.getAnimation();
		// With no previous state the player is placed at once instead of running, and only the
		// controlled role moves the camera there too.
		if (this.getPlayerStates().getLastState() == null)
		{
			animation.wrapMode = WrapMode.Loop;
			animation.Play(IdleBreath.ANI_STANDBREATH);
			Vector3 preparePosition = IdleBreath.getPreparePosition(player);
			player.setPlayerPosition(preparePosition);
			if (player.isControlledRole())
			{
				player.tellCameraPlayerGoto(preparePosition);
			}
		}
		else
		{
			animation.CrossFade(IdleBreath.ANI_BREATH);
			int whichPartGround = player.getWhichPartGround();
			float rawRunSpeed = player.getRawRunSpeed();
			float rawRotateSpeed = player.getRawRotateSpeed();
			Vector3 preparePosition = IdleBreath.getPreparePosition(player);
			Quaternion faceTo = Team.getFaceTo(whichPartGround);
			// The delay is 0.1 to 0.6 s, plus 0.1 to 0.3 s on a coin flip, so 0.1 to 0.9 s in all.
			float runDelay = MathU.randF(0.1f, 0.6f);
			if (MathU.randBoolean())
			{
				runDelay += MathU.randF(0.1f, 0.3f);
			}
			player.getMatch().referee.getNextServeTeam();
			this.fixRunSpeedInNextRun(0.35f);
			// Homing goes through the match's delay queue and runs 0.1 s later, not during this
			// call.
			Match.addDelayTask(delegate(object o)
			{
                player.getMatch().referee.playerHoming(player);
			}, 0.1f);
			this.runTo(player, rawRunSpeed, rawRotateSpeed, preparePosition, faceTo, new RunTo.RunEndCallBack(this.runToEnd), true, null, runDelay);
		}
		this.playAcciAnimation(null, null, 0.5f, 40f, false);
	}

	private void runToEnd()
	{
		Player player = this.getPlayer();
		player.getAnimation().CrossFade(IdleBreath.ANI_BREATH);
	}

	protected override void handleBallFall(BallHitBarrier e)
	{
		// After the base handling, homing is again queued 0.1 s later, the same as on entry.
		base.handleBallFall(e);
		Player player = this.getPlayer();
		Match.addDelayTask(delegate(object o)
		{
			player.getMatch().referee.playerHoming(player);
		}, 0.1f);
	}

	protected override void toBeDecidedPlayerPreHandleEvent(MatchEvent e)
	{
		base.toBeDecidedPlayerPreHandleEvent(e);
		PlayerClickBall playerClickBall = e as PlayerClickBall;
		if (playerClickBall != null)
		{
			Player player = this.getPlayer();
			Player friendPlayer = player.getFriendPlayer();
			bool isServe = playerClickBall.clickType == PlayerClickBall.SERVE;
			bool isContact = playerClickBall.phase == PlayerClickBall.CONTACT;
			bool byOpponent = playerClickBall.clicker.team != player.team;
			// Roles are decided only at contact of an opponent's serve. The player nearer the ball
			// position forecast with argument 1 becomes main, and on equal distances the friend
			// becomes main because the test is strict.
			if (isServe && isContact && byOpponent)
			{
				Vector3 ballPos = player.forCastBallPos(1f);
				Vector3 myPos = player.transform.position;
				Vector3 friendPos = friendPlayer.transform.position;
				float myDistance = (ballPos - myPos).magnitude;
				float friendDistance = (ballPos - friendPos).magnitude;
				if (myDistance < friendDistance)
				{
					player.setPlayerRole(Player.PlayerRole.MainPlayer);
					friendPlayer.setPlayerRole(Player.PlayerRole.AssistPlayer);
					this.mainPlayerPreHandleEvent(e);
				}
				else
				{
					player.setPlayerRole(Player.PlayerRole.AssistPlayer);
					friendPlayer.setPlayerRole(Player.PlayerRole.MainPlayer);
					this.assistPlayerPreHandleEvent(e);
				}
			}
		}
	}

	protected override void mainPlayerPreHandleEvent(MatchEvent e)
	{
		PlayerClickBall playerClickBall = e as PlayerClickBall;
		Player player = this.getPlayer();
		bool forPartner = playerClickBall.intentForPartner();
		bool isContact = playerClickBall.phase == PlayerClickBall.CONTACT;
		bool byOpponent = playerClickBall.clicker.team != player.team;
		// The main player switches to receiving only on the opponent's contact when the hit is not
		// meant for the partner; otherwise it stays idle.
		if (byOpponent && isContact && !forPartner)
		{
			this.playerStateM.switchState(PlayerStates.RecevieBall);
		}
	}

	protected override void assistPlayerPreHandleEvent(MatchEvent e)
	{
		Player player = this.getPlayer();
		PlayerClickBall playerClickBall = e as PlayerClickBall;
		if (playerClickBall != null)
		{
			int clickType = playerClickBall.clickType;
			int phase = playerClickBall.phase;
			// Only a serve contact moves the assist player: its own team's serve leads to blocking
			// and the opponent's serve to assist-receiving.
			if (clickType == PlayerClickBall.SERVE && phase == PlayerClickBall.CONTACT)
			{
				if (playerClickBall.clicker.team == player.team)
				{
					this.playerStateM.switchState(PlayerStates.BlockBall);
				}
				else
				{
					this.playerStateM.switchState(PlayerStates.AssistReceiveBall);
				}
			}
		}
	}
}
