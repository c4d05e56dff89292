/*
 * State for a player waiting for the partner's set. On entry the player runs to a random point 1
 * to 2 deep on its side, 0.5 to 1.2 from the partner in x on its own side of the partner, and
 * faces the partner. The run animation time is the ball's time to the partner's set height minus
 * the rotation time, clamped to 0 to 0.4 seconds. A click by the partner switches to the next
 * click state, with receive as the default, and the end of the run plays playAcciAnimation with no
 * checks.
 */
using UnityEngine;

/// <summary>
/// Wait pass ball.
/// </summary>
public class WaitPassBall : PlayerState
{
	public WaitPassBall(PlayerStates m) : base(m)
	{
	}
	
    public override void enterState()
    {
        base.enterState();
        Player me = getPlayer();

        Player friendPlayer = me.getFriendPlayer();
        int friendGender = friendPlayer.getGender();
        float yClickPos;
        if (friendGender == Player.MALE)
        {
            yClickPos = SetUpBall.maleData.clickPos.y;
        }
        else
        {
            yClickPos = SetUpBall.femaleData.clickPos.y;
        }
        Vector3 friendPos = friendPlayer.transform.position;
        Vector3 targetPos = new Vector3();

        float zPos = me.getWhichPartGround() * MathU.randF(1f, 2f);
        float deltaX = me.transform.position.x - friendPos.x;
        
        float xPos = friendPos.x + MathU.randF(0.5f, 1.2f) * Mathf.Sign(deltaX);
        // Kept 0.5 inside the player x limits.
        xPos = Mathf.Clamp(xPos, Consts.PLAYER_MIN_X + 0.5f, Consts.PLAYER_MAX_X - 0.5f);

        targetPos.Set(xPos, 0f, zPos);

        Quaternion passDirection = Quaternion.LookRotation(friendPos - targetPos);

        float runSpeed = me.getRawRunSpeed();
        float rotateSpeed = me.getRawRotateSpeed();

        float passTime;
        me.forCastBallPos(yClickPos, out passTime);
        float maxRotateTime = maxTimeOfRunRotate(targetPos, passDirection);
        passTime -= maxRotateTime;
        // Example: 1.0 seconds to the click minus 0.3 of rotation gives 0.7, which is clamped to
        // 0.4 and then scaled by a random 0.7 to 1.
        passTime = Mathf.Clamp(passTime, 0, 0.4f);
        float predictRunAniTime = passTime * MathU.randF(0.7f, 1f);
        fixRunSpeedInNextRun(0.3f);
        runTo(me, runSpeed, rotateSpeed, targetPos, passDirection, new RunTo.RunEndCallBack(runEnd), true, null, predictRunAniTime);
    }

    protected override void mainPlayerPreHandleEvent(MatchEvent e)
    {
        PlayerClickBall clickEv = e as PlayerClickBall;
        if (clickEv != null)
        {
            Player otherPlayer = clickEv.clicker;
            Player me = getPlayer();
            if (otherPlayer.team == me.team && otherPlayer != me)
            {
                int nextState = getPlayerStates().getNextClickState(new int[] {
						PlayerStates.SpikeBall,
						PlayerStates.RecevieBall 
					}, PlayerStates.RecevieBall);
                getPlayerStates().switchState(nextState);
            }
        }
    }

    private void runEnd()
    {
        playAcciAnimation(null, null);
    }
}
