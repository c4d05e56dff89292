/*
 * State for the controlled player while a slow-motion choice between spike and receive is open.
 * Entry runs the player to the spike stand position. When the run ends, the deadline becomes the
 * later of the latest receive and spike start times, time slows to a tenth and the drag callbacks
 * are registered. A drag longer than four frames switches to spike or receive; with more than
 * acceptTimeSpan seconds left it plays a jump instead and blocks input until the jump ends. The
 * deadline forces receive, and exitState unregisters the callbacks and restores normal time.
 */
using UnityEngine;
using System;
/// <summary>
/// Wait operation.
/// 1. run to volleyball click position on net.
/// 2. start a slow motion to wait user's operation. drag up to spike, other direction to receive.
/// 3. end slow motion when the player finish receive or spike.
/// 4. if user do not operate, or, operate too late , then use old action.
/// </summary>
public class WaitOperation : PlayerState
{
    public static string JUMP_UP = "qitiao";
    private static readonly float acceptTimeSpan = 11.5f;
    private ReceiveBall receiveBall;
	private SpikeBall spikeBall;
    private DragDetector dragDetector;
    private bool ignoreInput;
    /// <summary>
    /// A value of -1 means no deadline is set yet, and update ignores it until runToEnd sets one.
    /// </summary>
    private float deadLine = -1;
    private bool debug = false;
	public WaitOperation(PlayerStates m, ReceiveBall receiveBall, SpikeBall spikeBall) : base(m, 1.0f, 1.5f)
	{
        this.receiveBall = receiveBall;
		this.spikeBall = spikeBall;
        Stage stage = getPlayer().getMatch().stage;
        dragDetector = stage.gameUI.dragDetector;
	}

    public override void enterState()
    {
        base.enterState();
        Player player = getPlayer();
        // Only the controlled player may enter this state, and any other player falls back to idle
        // breathing.
        if (player.isControlledRole() == false)
        {
            Debug.LogError(player.name + " is not controled player, can not enter waitOp state!");
            getPlayerStates().switchState(PlayerStates.IdleBreathInt);
        }
        else
        {
            Quaternion teamDir = player.getTeamFaceTo();
            Vector3 backPos = spikeBall.forcastStandPos(teamDir);
            fixRunSpeedInNextRun(0.25f);
            runTo(player, backPos, teamDir, new RunTo.RunEndCallBack(runToEnd));
            deadLine = -1f;
            ignoreInput = false;
        }
    }

    private void beginSlowPlay()
    {
        // Scales Time.time and deltaTime to a tenth, and exitState sets the scale back to 1.
        Time.timeScale = 0.1f;
    }

    private void makeSlowPlayEnd()
    {
        Time.timeScale = 1f;
    }

    private void runToEnd()
    {
        float receiveTime = getLatestReceiveTimestamp();
        float spikeTime = getLatestSpikeTimestamp();
        // The later of the two times keeps input open until the last action that can still start
        // in time.
        deadLine = Mathf.Max(receiveTime, spikeTime);
        ignoreInput = false;

        if (deadLine > Time.time)
        {
            float timeLeft = deadLine - Time.time;
            startDragHint(timeLeft);
            Debug.Log("timeLeft for user operation:" + timeLeft);
        }
        else
        {
            Debug.LogError("no time left for user operation....");
        }

        if (debug)
        {
            getPlayerStates().switchState(PlayerStates.SpikeBall);
        }
        else
        {
            dragDetector.registe(onDown, onDrag);
            beginSlowPlay();
        }
    }

    public override void update()
    {
        base.update();
        // Time.time slows with timeScale, so slow motion stretches the real time the player gets
        // before the deadline.
        if (deadLine > 0 && Time.time >= deadLine)
        {
            if(isStateEntered())
            {
                getPlayerStates().switchState(PlayerStates.RecevieBall);
            }
        }
    }

    public override void exitState()
    {
        base.exitState();
        dragDetector.unRegiste(onDown, onDrag);
        makeSlowPlayEnd();
    }

    void onDown(GameObject go, bool state)
    {
        if(ignoreInput)
        {
            return;
        }

        // Callbacks that fire after the state has been left unregister themselves.
        if(!isStateEntered())
        {
            dragDetector.unRegiste(onDown, onDrag);
            return;
        }
    }

    private void onDrag(GameObject go, Vector2 delta)
    {
        if(ignoreInput)
        {
            return;
        }

        if(!isStateEntered())
        {
            dragDetector.unRegiste(onDown, onDrag);
            return;
        }
        DragDetector.DragLog latestLog = dragDetector.getLatestDragLog();
        float dragTime = latestLog.draggingTime - latestLog.dragStartTime;
        // A drag counts only after it lasts more than four frame times, and deltaTime is also
        // scaled down in slow motion.
        if (dragTime > Time.deltaTime * 4)
        {
            

            float timeLeft = deadLine - Time.time;
            // With under acceptTimeSpan seconds left, the drag direction picks the action.
            // Otherwise the player jumps and input pauses.
            if (timeLeft < acceptTimeSpan)
            {
                Vector2 dragVector = latestLog.draggingPoint - latestLog.dragStartPoint;
                // A mostly upward drag chooses spike, and any other direction chooses receive.
                if (dragVector.y <= Mathf.Abs(dragVector.x))
                {
                    getPlayerStates().switchState(PlayerStates.RecevieBall);
                }
                else
                {
                    getPlayerStates().switchState(PlayerStates.SpikeBall);
                }
            }
            else
            {
					AniProxy ani = getPlayer().getAnimation();
					AnimationState jumpUp = ani[JUMP_UP];
					float animationLength = jumpUp.length;
					animationLength -= 0.1f;
					ani.CrossFade(JUMP_UP);
					ignoreInput = true;
					// The task fires 0.1 seconds before the jump animation ends, and it resumes
					// input and idle only if the state is still entered.
					Match.addDelayTask((o) => {
						if(isStateEntered())
						{
                            ignoreInput = false;
							ani.CrossFade(IdleBreath.ANI_BREATH);
						}
					}, animationLength);
						
            }
            makeSlowPlayEnd();
        }
    }

    /// <summary>
    /// The latest moment the receive can start is now plus the time for the ball to reach the click
    /// height, minus the animation lead time and a 0.3 margin. Example: 1.2 to the click and a 0.4
    /// lead give now + 0.5.
    /// </summary>
    private float getLatestReceiveTimestamp()
    {
        float clickHeight = receiveBall.getClickRelPos().y;
        float timeToClick;
        getPlayer().forCastBallPos(clickHeight, out timeToClick);
        float aniPreTime = receiveBall.getAniPreTime();

        float margin = 0.3f;
        return Time.time + (timeToClick - aniPreTime - margin);
    }
		 
	/// <summary>
	/// Same calculation, using the spike's click height and lead time.
	/// </summary>
	private float getLatestSpikeTimestamp(){
		float clickHeight = spikeBall.getClickRelPos().y;
		
		float timeToClick;
		getPlayer().forCastBallPos(clickHeight, out timeToClick);
		float aniPreTime = spikeBall.getAniPreTime();
		
		float margin = 0.3f;
		return Time.time + (timeToClick - aniPreTime - margin);
	}
}
