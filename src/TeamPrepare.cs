using UnityEngine;

/// <summary>
/// Entered after a set or a spike: the player gives up its role and takes a new one, then gets
/// ready for the ball to come back (main: WaitBallReturn, assist: AssistReceiveBall). The setter
/// named in the team's decision waits here for its partner's spike; then the setter becomes main
/// and the spiker assist. Any other player takes the role its partner does not have, as does a
/// setter still waiting when the other team plays the ball.
/// </summary>
public class TeamPrepare : PlayerState
{
	public static readonly string DECISION_KEY = "TeamPrepareDecision";

	/// <summary>
	/// Left by SetUpBall in the team's cache: who set, and which player takes which side.
	/// </summary>
	public class TeamPrepareDecision
	{
		public int atWhichRA;
		public string putterName;
		public int stateWhenPut;
		public string leftPlayerName;
		public string rightPlayerName;
	}

	public TeamPrepare(PlayerStates m)
		: base(m)
	{
	}

	public override void enterState()
	{
		base.enterState();
		Player player = getPlayer();
		player.getAnimation().CrossFade(IdleBreath.ANI_BREATH);
		player.clearPlayerRole();
		Player friendPlayer = player.getFriendPlayer();
		TeamPrepareDecision decision = getDecision(player.team);
		if (friendPlayer.getPlayerState() == PlayerStates.TeamPrepare
			&& friendPlayer.getPlayerRole() == Player.PlayerRole.ToBeDecided)
		{
			// The setter of this possession becomes main; without a decision, this player does.
			Player mainPlayer = player;
			if (decision != null && decision.putterName == friendPlayer.name)
			{
				mainPlayer = friendPlayer;
			}
			mainPlayer.setPlayerRole(Player.PlayerRole.MainPlayer);
			mainPlayer.getFriendPlayer().setPlayerRole(Player.PlayerRole.AssistPlayer);
		}
		else if (decision == null || decision.putterName != player.name)
		{
			player.setPlayerRole(getOtherRole(friendPlayer));
		}
		// Otherwise this is the setter, waiting for its partner's spike.
	}

	/// <summary>
	/// The decision SetUpBall left for the team's current possession, or null.
	/// </summary>
	private static TeamPrepareDecision getDecision(Team team)
	{
		TeamPrepareDecision decision = team.getCacheValue(DECISION_KEY) as TeamPrepareDecision;
		if (decision != null && decision.atWhichRA == team.getRACount())
		{
			return decision;
		}
		return null;
	}

	private static Player.PlayerRole getOtherRole(Player friendPlayer)
	{
		if (friendPlayer.getPlayerRole() == Player.PlayerRole.MainPlayer)
		{
			return Player.PlayerRole.AssistPlayer;
		}
		return Player.PlayerRole.MainPlayer;
	}

	/// <summary>
	/// Leaves as soon as a role is set, by this player or by its partner.
	/// </summary>
	public override void update()
	{
		base.update();
		Player.PlayerRole role = getPlayer().getPlayerRole();
		if (role != Player.PlayerRole.ToBeDecided)
		{
			playerStateM.switchState(getStateForRole(role), true);
		}
	}

	private static int getStateForRole(Player.PlayerRole role)
	{
		if (role == Player.PlayerRole.MainPlayer)
		{
			return PlayerStates.WaitReturn;
		}
		return PlayerStates.AssistReceiveBall;
	}

	/// <summary>
	/// The other team plays the ball before the partner gets here: take the other role and let
	/// the state for it handle the event.
	/// </summary>
	protected override void toBeDecidedPlayerPreHandleEvent(MatchEvent e)
	{
		PlayerClickBall click = e as PlayerClickBall;
		Player player = getPlayer();
		if (click == null || click.clicker.team == player.team)
		{
			return;
		}
		Player.PlayerRole role = getOtherRole(player.getFriendPlayer());
		player.setPlayerRole(role);
		playerStateM.switchState(getStateForRole(role));
		playerStateM.preMatchHandleEvent(e);
	}
}
