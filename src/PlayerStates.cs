using UnityEngine;

/// <summary>
/// The state machine of one player. The index fields name the states' places in the list.
/// </summary>
public class PlayerStates : StateManager
{
	/// <summary>
	/// A state that can say how well it fits the ball now, so the best hit can be picked.
	/// </summary>
	public interface CandidateClickState
	{
		int getRecommendWeight();
	}

	public static readonly int invalidState = -1;
	public static readonly int IdleBreathInt = 0;
	public static readonly int ServeBall = 1;
	public static readonly int RecevieBall = 2;
	public static readonly int SpikeBall = 3;
	public static readonly int SetUpBall = 4;
	public static readonly int WaitReturn = 5;
	public static readonly int WaitPassBall = 6;
	public static readonly int BlockBall = 7;
	public static readonly int DigBall = 8;
	public static readonly int TeamPrepare = 9;
	public static readonly int AssistReceiveBall = 10;

	private static readonly string[] stateNames = new string[] {
		"IdleBreath", "ServeBall", "ReceiveBall", "SpikeBall", "SetUpBall", "WaitBallReturn",
		"WaitPassBall", "BlockBall", "DigBall", "TeamPrepare", "AssistReceiveBall", "WaitOperation"
	};

	private Player player;
	private Player lastClicker;

	public PlayerStates(Player player)
	{
		this.player = player;
	}

	/// <summary>
	/// Builds every state, in the order of the index fields (WaitOperation last, unnamed), and
	/// enters IdleBreath.
	/// </summary>
	public override void init()
	{
		ReceiveBall receiveBall = new ReceiveBall(this);
		SpikeBall spikeBall = new SpikeBall(this);
		AbstractState[] states = new AbstractState[] {
			new IdleBreath(this),
			new ServeBall(this),
			receiveBall,
			spikeBall,
			new SetUpBall(this),
			new WaitBallReturn(this),
			new WaitPassBall(this),
			new BlockBall(this),
			new DigBall(this),
			new TeamPrepare(this),
			new AssistReceiveBall(this),
			new WaitOperation(this, receiveBall, spikeBall)
		};
		init(states, IdleBreathInt);
	}

	public Player getPlayer()
	{
		return player;
	}

	public PlayerState getPlayerState(int index)
	{
		return getState(index) as PlayerState;
	}

	public static string getStateStr(int index)
	{
		if (index >= 0 && index < stateNames.Length)
		{
			return stateNames[index];
		}
		return "invalidState(" + index + ")";
	}

	/// <summary>
	/// The player whose hit was the last one seen, of either team.
	/// </summary>
	public Player getLastClicker()
	{
		return lastClicker;
	}

	/// <summary>
	/// Of the candidates, the state with the highest recommend weight above 0 (the first on a
	/// tie); fallback when none has any.
	/// </summary>
	public int getNextClickState(int[] candidates, int fallback)
	{
		int best = fallback;
		int bestWeight = 0;
		for (int i = 0; i < candidates.Length; i++)
		{
			int weight = ((CandidateClickState)getState(candidates[i])).getRecommendWeight();
			if (weight > bestWeight)
			{
				best = candidates[i];
				bestWeight = weight;
			}
		}
		return best;
	}

	public void preMatchHandleEvent(MatchEvent e)
	{
		PlayerClickBall click = e as PlayerClickBall;
		if (click != null && click.phase == PlayerClickBall.CONTACT)
		{
			lastClicker = click.clicker;
		}
		((PlayerState)getCurrentState()).preMatchHandleEvent(e);
	}
}
