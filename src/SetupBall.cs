/*
 * Performs the set: a toss that puts the ball up for the partner. Per-gender ClickData fixes the
 * animation length and the click timing. The player starts running after a short delay and runs at
 * an adjusted speed. At the click, the ball is sent above a point near the net in line with the
 * partner, higher when the partner has far to run. After the action, it stores a TeamPrepare
 * decision naming the left and right players and moves to TeamPrepare. getRecommendWeight offers
 * this state only on the team's first touch, and only when there is time to get there.
 */
using UnityEngine;

public class SetUpBall : AbstractClickBall, PlayerStates.CandidateClickState{
    public static readonly string ANI_SETUPBALL = "tuoqiu";     // 托球
    public static AbstractClickBall.ClickData maleData;
    public static AbstractClickBall.ClickData femaleData;

    private AbstractClickBall.ClickData setUpData;

    static SetUpBall() {
        femaleData = new ClickData();
        femaleData.clickPos = new Vector3(0,2.160555f,0.117486f);
        femaleData.frameNum = 21;
        femaleData.clickFid = 12;
        femaleData.sampleRate = 24;
        maleData = new ClickData();
        maleData.clickPos = new Vector3(0, 2.08312f, 0.1801f);
        maleData.frameNum = 23;
        maleData.clickFid = 14;
        maleData.sampleRate = 24;
    }

    public SetUpBall(PlayerStates m)
        : base(m, 1.0f, 1.5f) {
        setUpData = getClickData(maleData, femaleData, m.getPlayer().getGender());
        string aniName = ANI_SETUPBALL;
        float aniDuration = setUpData.aniDura;
        float delta = setUpData.clickPreTime;
        Vector3 clickPos = setUpData.clickPos;
        int clickType = PlayerClickBall.SETUP;
        init(aniName, aniDuration, delta, clickPos, clickType);
    }

    protected override bool allowRunDelay() {
        return true;
    }

    /// <summary>
    /// Uses a third of the base delay, capped at 0.15 s. A base delay of 0.3 gives 0.1; a base of
    /// 0.6 gives 0.2, which becomes 0.15.
    /// </summary>
    protected override float getRunDelayTime(float maxDelayTime) {
        float dt = base.getRunDelayTime(maxDelayTime)/3;
        return Mathf.Min(0.15f, dt);
    }

    protected override float runTo() {
        fixRunSpeedInNextRun(0.3f);
        return base.runTo();
    }
    
    /// <summary>
    /// The click point is moved to the player's height, so the rotation only turns the player
    /// around the vertical axis.
    /// </summary>
    protected override Quaternion getPersonRotationAtClick(Vector3 clickPos) {
        Vector3 p = getPlayer().transform.position;
        clickPos.y = p.y;
        return Quaternion.LookRotation(clickPos - p);
    }

    protected override Vector3 checkClickEnd(PlayerClickBall e, DragDetector.DragLog userOp) {
        base.checkClickEnd(e,userOp);

        Player p = getPlayer();
        Player f = p.getFriendPlayer();
        Vector3 fp = f.transform.position;
        Vector3 pp = p.transform.position;
        Vector3 offset=default(Vector3);

        // Base height is 2.6 to 3.1. It gains 1.9 when getClickType(1) is not DIG, 2 more when the
        // partner is over 3 units from the target, and loses 1.4 when the partner stands within
        // 1.5 units and the height is above 4. Example: 2.8, not DIG, gives 4.7; a partner 4 away
        // gives 6.7; a partner close by gives 5.3.
        float y = 2.6f + MathU.randF(0,0.5f);
        if (p.team.getClickType(1) != PlayerClickBall.DIG) y += 1.9f;
        float x = fp.x;
        float z = MathU.randF(0.3f, 0.7f)*p.getWhichPartGround();
        // The partner's distance to the target. Over 5 moves the target one unit back from the
        // net, on this side, and over 3 adds 2 to the height.
        float dis = (fp-new Vector3(x,0,z)).magnitude;
        if (dis > 5) {
            z += p.getWhichPartGround();
            Debug.Log("after setup, partner need run : " + dis+"  self:" + p.name);
        }
        if (dis > 3) y += 2;

        float pfDis = (fp - pp).magnitude;
        if (pfDis < 1.5 && y > 4) {
            y -= 1.4f;      // big temp, we need result the big problem
        }

        // The returned velocity is relative to this player's position.
        offset.x =x-pp.x;
        offset.z = z-pp.z;

        return VolleyBall.getFlyVel(y, offset.x, offset.z);
    }

    protected override void waitEndBegin(float waitEndDuration) {
        base.waitEndBegin(waitEndDuration);
        putTeamPrepareDecision();
        setWaitEndGoto(PlayerStates.TeamPrepare);
    }

    void putTeamPrepareDecision() {
        TeamPrepare.TeamPrepareDecision decision = new TeamPrepare.TeamPrepareDecision();
        Player p = getPlayer();
        Player friend = p.getFriendPlayer();

        decision.atWhichRA = p.team.getRACount();
        decision.putterName = p.name;
        decision.stateWhenPut = PlayerStates.SetUpBall;
        // If the ball forecast 1.5 ahead has positive x, the setter is named right and the partner
        // left.
        if (p.forCastBallPos(1.5f).x > 0) {
            decision.leftPlayerName = friend.name;
            decision.rightPlayerName = p.name;
        } else {
            decision.leftPlayerName = p.name;
            decision.rightPlayerName = friend.name;
        }
        p.team.addCacheValue(TeamPrepare.DECISION_KEY, decision);        
    }

    /// <summary>
    /// Weight is 100 only when the team has one click. The ball must also arrive later than the
    /// time to run and rotate to the stand point plus the animation lead time. In every other case
    /// it is 0.
    /// </summary>
    public int getRecommendWeight() {
        Player p = getPlayer();
        if (p.team.getClickCount() == 1) {
            float ts;
            Vector3 pos=forCastBallPos(out ts);
            Quaternion r = getPersonRotationAtClick(pos);
            Vector3 stand=getStandPosition(pos, r, setUpData.clickPos);
            float rotateTs=maxTimeOfRunRotate(stand, r);
            if (ts > rotateTs+getAniPreTime()){
                return 100;
            }
            else  Debug.LogError("bunengtuoqiu");

        }
        return 0;
    }
    
}
