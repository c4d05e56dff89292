using UnityEngine;

/// <summary>
/// Block: on its own team's serve the assist player waits at the net, jumps when the other team
/// spikes, and knocks the ball back down if it comes within reach of its hands. Afterwards, or
/// when its partner passes to it, it becomes the assist who sets.
/// </summary>
public class BlockBall : AbstractClickBall
{
	public static readonly string ANI_BLOCK = "lanwang";

	private static readonly float BLOCK_REACH = 0.7f;
	private static readonly float NET_DISTANCE = 0.7f;

	private static ClickData maleData;
	private static ClickData femaleData;

	private bool spikeComing;

	/// <summary>
	/// Per-gender clip length, contact frame and hand position at contact, sampled at 24 fps.
	/// </summary>
	static BlockBall()
	{
		maleData = new ClickData();
		maleData.clickPos = new Vector3(0f, 2.9f, 0.3f);
		maleData.frameNum = 24;
		maleData.clickFid = 9;
		maleData.sampleRate = 24;

		femaleData = new ClickData();
		femaleData.clickPos = new Vector3(0f, 2.6f, 0.3f);
		femaleData.frameNum = 24;
		femaleData.clickFid = 9;
		femaleData.sampleRate = 24;
	}

	public BlockBall(PlayerStates m)
		: base(m)
	{
		ClickData blockData = getClickData(maleData, femaleData, m.getPlayer().getGender());
		init(ANI_BLOCK, blockData.aniDura, blockData.clickPreTime, blockData.clickPos, PlayerClickBall.BLOCK);
	}

	public override void enterState()
	{
		spikeComing = false;
		base.enterState();
	}

	protected override Quaternion getPersonRotationAtClick(Vector3 clickPos)
	{
		return getPlayer().getTeamFaceTo();
	}

	/// <summary>
	/// At the net on the player's own side of the court.
	/// </summary>
	protected override Vector3 getStandPosition(Vector3 clickPos, Quaternion rotation, Vector3 relPos)
	{
		Player player = getPlayer();
		float x = Mathf.Clamp(player.transform.position.x, -2.5f, 2.5f);
		return new Vector3(x, 0, NET_DISTANCE * player.getWhichPartGround());
	}

	/// <summary>
	/// The chance is the other team's spike, which comes later.
	/// </summary>
	protected override bool checkChancePassed()
	{
		return false;
	}

	protected override bool needCheckOutOfBounds()
	{
		return false;
	}

	/// <summary>
	/// Jumps once the other team has begun a spike and the ball is a wind-up away from the hands.
	/// </summary>
	protected override bool waitChanceShouldEnd(float alreadyWaitTime)
	{
		return spikeComing && base.waitChanceShouldEnd(alreadyWaitTime);
	}

	protected override bool checkClickBegin(PlayerClickBall e)
	{
		bool ret = base.checkClickBegin(e);
		setCheckTimeOutGoto(PlayerStates.AssistReceiveBall);
		return ret;
	}

	/// <summary>
	/// The ball must be coming into the player's half within reach of its hands.
	/// </summary>
	protected override bool isClickShouldHappen(DragDetector.DragLog userOp, float phaseTimePast)
	{
		Player player = getPlayer();
		Rigidbody ball = player.getMatch().volleyBall.rigidbody;
		Vector3 hands = player.transform.position + player.transform.rotation * getClickRelPos();
		bool coming = ball.velocity.z * player.getWhichPartGround() > 0;
		return coming && (ball.position - hands).magnitude < BLOCK_REACH;
	}

	/// <summary>
	/// The ball is knocked down into the other half.
	/// </summary>
	protected override Vector3 checkClickEnd(PlayerClickBall e, DragDetector.DragLog userOp)
	{
		base.checkClickEnd(e, userOp);
		Player player = getPlayer();
		Vector3 ballVel = player.getMatch().volleyBall.rigidbody.velocity;
		setWaitEndGoto(PlayerStates.AssistReceiveBall);
		return new Vector3(ballVel.x * 0.2f, -1f, 3f * -player.getWhichPartGround());
	}

	protected override void assistPlayerPreHandleEvent(MatchEvent e)
	{
		PlayerClickBall click = e as PlayerClickBall;
		if (click != null && click.clicker.team != getPlayer().team
			&& click.clickType == PlayerClickBall.SPIKE && click.phase == PlayerClickBall.BEGIN)
		{
			spikeComing = true;
		}
		setUpPartnerPass(e);
	}
}
