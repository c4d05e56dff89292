/// <summary>
/// Moves a Player from its current position to a destination over a planned time, with an optional
/// start delay and a run animation. init records the start point, destination and timestamps, and
/// returns the total expected time. updateMovingTo must be polled every frame: once the delay has
/// passed it starts the run animation a single time, then places the player along the straight line
/// using an easing curve of the elapsed fraction. When that fraction reaches 1, moveToEnd snaps the
/// player to the destination and fires the callback exactly once. stopMoving cancels instead, and
/// reset clears everything so the object can be reused.
/// </summary>
public class MoveTo
{
    /// <summary>
    /// Receives the destination, the seconds from the end of the delay until the finish, and the
    /// delay itself (runTimeStamp minus startTimeStamp).
    /// </summary>
    public delegate void MoveCallBack(UnityEngine.Vector3 dest, float timeUsed, float delayTime);

    /// <summary>
    /// 起始点
    /// </summary>
    public UnityEngine.Vector3 fromPos;

    /// <summary>
    /// 终点
    /// </summary>
    public UnityEngine.Vector3 dest;

    /// <summary>
    /// 计划运动时间
    /// </summary>
    public float planRunTime;

    /// <summary>
    /// 开始时刻
    /// </summary>
    public float startTimeStamp;

    /// <summary>
    /// 实际运动起始时刻
    /// </summary>
    public float runTimeStamp;

    /// <summary>
    /// Set in init from the requested speed and applied to the run clip in beginRun.
    /// </summary>
    public float aniPlaySpeed = 1.0f;
    /// <summary>
    /// True means no move is in progress: updateMovingTo does nothing and getMoveTimeLeft returns
    /// -1.
    /// </summary>
    public bool arriveDest = true;

    public MoveCallBack moveCallBack;

    public Player movePlayer;

    static float x0 = -0.3f;

    private bool playAni = true;
    /// <summary>
    /// Easing curve mapping elapsed fraction to distance fraction; null selects the shared default
    /// from runInter.
    /// </summary>
    private Interpolation.InterFun fun;

    /// <summary>
    /// Returns to the idle state with arriveDest true, so a later updateMovingTo is a no-op until
    /// init is called again; timestamps become -1 as a "not set" marker.
    /// </summary>
    public void reset()
    {

        fromPos = UnityEngine.Vector3.zero;
        dest = UnityEngine.Vector3.zero;
        planRunTime = 0;
        arriveDest = true;
        startTimeStamp = -1;
        runTimeStamp = -1f;
        moveCallBack = null;
        movePlayer = null;
        fun = null;
        playAni = true;
        runStarted = false;
    }

    public float init(Player player, float speed, UnityEngine.Vector3 dest, MoveCallBack callBack, bool playRunAni, Interpolation.InterFun fun)
    {
        return init(player, speed, dest, callBack, playRunAni, fun, -1f);
    }

    /// <summary>
    /// Returns planRunTime plus the clamped delay. For example, from (0,0,0) to (3,0,4) at speed 2,
    /// the distance is 5 and planRunTime is 2.5; the shorter overload passes -1, which clamps to 0,
    /// so 2.5 is returned.
    /// </summary>
    public float init(Player player, float speed, UnityEngine.Vector3 dest, MoveCallBack callBack, bool playRunAni, Interpolation.InterFun fun, float delayTime)
    {
        //判断起始和终点是否在正确的区域
        float whichPartGround = player.getWhichPartGround();

        if (dest.z * whichPartGround < 0)
        {
            int playerState = player.getPlayerState();
            string playerStateStr = PlayerStates.getStateStr(playerState);
        }

        fromPos = player.transform.position;
        this.dest = dest;

        float distance = (dest - fromPos).magnitude;

        // A zero-length move gets planRunTime 0 rather than a division, and updateMovingTo then
        // finishes it on the first poll after the delay.
        if (MathU.fEqual(distance, 0))
        {
            planRunTime = 0;
        }
        else
        {
            planRunTime = (dest - fromPos).magnitude / speed;
        }

        //如果速度低于最低标准速度，降低动画速度
        aniPlaySpeed = UnityEngine.Mathf.Max(speed, Player.MIN_RAW_RUN_SPEED) / Player.ANI_STAND_RUN_SPEED;

        movePlayer = player;
        moveCallBack = callBack;

        arriveDest = false;

        // A negative delay, such as the -1 from the shorter overload, becomes 0, so the run may
        // begin on the next poll.
        delayTime = UnityEngine.Mathf.Clamp(delayTime, 0, float.MaxValue);
        startTimeStamp = UnityEngine.Time.time;
        runTimeStamp = startTimeStamp + delayTime;

        this.fun = fun;
        playAni = playRunAni;
        runStarted = false;

        // During the delay the player idles in a breathing clip; the run clip only starts later in
        // beginRun.
        if (playRunAni)
        {
            AniProxy ani = player.getAnimation();
            if (!ani.IsPlaying(IdleBreath.ANI_BREATH) &&
                !ani.IsPlaying(IdleBreath.ANI_STANDBREATH))
            {
                ani.CrossFade(IdleBreath.ANI_BREATH);
            }
        }

        if (player.allowCameraFollow())
        {
            // Only the camera target is clamped; the player still moves to the unclamped dest.
            UnityEngine.Vector3 destpos = dest;
            destpos.z = UnityEngine.Mathf.Clamp(destpos.z, 3.5f, float.MaxValue);  //相机最小不能小于 3.5
            player.tellCameraPlayerGoto(destpos);
        }

        return planRunTime + delayTime;
    }

    /// <summary>
    /// Cancels in place: the player keeps its current position and the pending callback is dropped
    /// without being called, unlike moveToEnd.
    /// </summary>
    public void stopMoving()
    {
        if (!arriveDest)
        {
            AniProxy ani = movePlayer.getAnimation();
            if (ani.IsPlaying(Player.ani_run))
            {
                ani.CrossFade(IdleBreath.ANI_BREATH);
            }
            else
            {
                UnityEngine.Debug.LogError("player is not playing running animation when run end:");
            }

            arriveDest = true;
            moveCallBack = null;
        }
    }

    /// <summary>
    /// 更新角色移动
    /// </summary>
    public void updateMovingTo()
    {
        if (arriveDest)
            return;

        bool over = false;

        if (UnityEngine.Time.time >= runTimeStamp)
        {
            // runStarted is reset in init, so beginRun runs once per move.
            if (!runStarted )
            {
                runStarted = true;
                beginRun();
            }

            if (!MathU.fEqual(planRunTime, 0))
            {
                // For example, with planRunTime 2 and 0.5 s past runTimeStamp, persent is 0.25;
                // clamping holds late frames at 1 so the last step lands on dest.
                float persent = (UnityEngine.Time.time - runTimeStamp) / planRunTime;
                persent = UnityEngine.Mathf.Clamp01(persent);

                Interpolation.InterFun f = fun;
                if (f == null)
                {
                    f = new Interpolation.InterFun(runInter);
                }
                float porpotion = f(persent);

                // This is an unclamped lerp, so a curve returning values outside 0..1 would place
                // the player beyond the segment's ends.
                UnityEngine.Vector3 newPos = (dest - fromPos) * porpotion + fromPos;
                movePlayer.setPlayerPosition(newPos);
                if (persent >= 1)
                {
                    over = true;
                }
            }
            else
            {
                over = true;
            }
        }
        if (over)
        {
            moveToEnd();
        }
    }


    private bool runStarted = false;

    void beginRun()
    {
        if (playAni)
        {
            AniProxy ani = movePlayer.getAnimation();
            ani[Player.ani_run].speed = aniPlaySpeed;
            ani.CrossFade(Player.ani_run);
        }
    }

    /// <summary>
    /// 马上结束跑步
    /// </summary>
    public void moveToEnd()
    {
        AniProxy ani = movePlayer.getAnimation();
        if (playAni)
        {
            //跑完动画
            ani.CrossFade(IdleBreath.ANI_BREATH); 
        }

        //设置成最终设计位置
        UnityEngine.Transform t = movePlayer.transform;
        t.position = dest;

        arriveDest = true;
        if (moveCallBack != null)
        {
            float timeUsed = UnityEngine.Time.time - runTimeStamp;
            MoveCallBack callBack = moveCallBack;
            // The field is cleared before invoking, so a callback that starts a new move through
            // init keeps its new callback, and this one can never fire twice.
            moveCallBack = null;
            callBack(dest, timeUsed, runTimeStamp - startTimeStamp);
        }
    }

    /// <summary>
    /// 剩余时间
    /// </summary>
    public float getMoveTimeLeft()
    {
        // Uses -1 as the "not moving" result.
        if (arriveDest)
            return -1;

        // For example, with planRunTime 2.5, a delay of 1 and 1.5 s since init, the result is 3.5
        // - 1.5 = 2.
        float timeUsed = UnityEngine.Time.time - startTimeStamp;
        float runDelay = runTimeStamp - startTimeStamp;
        float totaltime = planRunTime + runDelay;
        return totaltime - timeUsed;
    }

    private static float funLeft(float value)
    {
        float t = x0;
        float d = 2 * t / (2 * t - 1);
        float a = 2 - 2 * d;
        return a * value * value + d * value;
    }

    private static float funRight(float value)
    {
        return 1 - funLeft(1 - value);
    }

    private static Interpolation.InterFun defaultFun = null;
    /// <summary>
    /// The default curve is built on first use and then shared by all MoveTo instances through the
    /// static field.
    /// </summary>
    private static float runInter(float progress)
    {
        if ( defaultFun == null)
        {
            defaultFun = Interpolation.getPhasePower2(0.5714286f,2);
        }
        return  defaultFun(progress);
    }
}
