using UnityEngine;

/// <summary>
/// The assist player while its partner takes the ball from the other team: it waits near the net
/// on its own side and sets the ball the partner passes to it.
/// </summary>
public class AssistReceiveBall : PlayerState
{
	private static readonly float NET_DISTANCE = 1f;

	public AssistReceiveBall(PlayerStates m)
		: base(m)
	{
	}

	public override void enterState()
	{
		base.enterState();
		Player player = getPlayer();
		float side = Mathf.Sign(player.transform.position.x);
		Vector3 waitPos = new Vector3(side * MathU.randF(1f, 2f), 0f, NET_DISTANCE * player.getWhichPartGround());
		fixRunSpeedInNextRun(0.3f);
		runTo(player, waitPos, player.getTeamFaceTo(), new RunTo.RunEndCallBack(runEnd));
	}

	private void runEnd()
	{
		playAcciAnimation(null, null);
	}

	protected override void assistPlayerPreHandleEvent(MatchEvent e)
	{
		setUpPartnerPass(e);
	}
}
