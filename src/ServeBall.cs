/*
 * Runs one serve by a player: it waits for the user's drag, lifts the ball in hand, tosses it,
 * then works out the velocity of the hit. Per-gender animation timings in ServeData set when the
 * toss and the hit happen and where they occur. While the wait phase is open, each poll looks for
 * a drag log and shows or hides the touch prompt. After the click check starts, every update keeps
 * the ball in the hand until timeToFree has passed. The ball is then tossed, and only after that
 * can the base class decide the click. After the hit, the player goes to WaitReturn 0.1 seconds
 * later.
 */
using System;
using UnityEngine;

public class ServeBall : AbstractClickBall{
    public static readonly Vector3 SERVE_POS = new Vector3(0, 0, 9);//发球员发球位置

    public static readonly string ANI_SERVEBALL = "faqiu";      // 发球
    private static ServeData maleData;
    private static ServeData femaleData;

    private ServeData serveData;

    /// <summary>
    /// Frame-based timings for the serve animation, turned into seconds at sampleRate frames per
    /// second. Male example at 24 fps: frameTime ≈ 0.0417 s, aniDuration = 52 frames ≈ 2.167 s,
    /// timeToFree = 12 frames = 0.5 s, timeToClick = 37 frames ≈ 1.542 s.
    /// </summary>
    public class ServeData {
        public Vector3 freePos;         // 脱手位置
        public int freeFid;             // 脱手帧
        public Vector3 clickPos;        // 触碰位置
        public int clickFid;            // 触碰帧
        public int frameNum;            // 总帧数
        public int sampleRate=24;       // 采样帧
        public float frameTime {
            get {
                return 1f / sampleRate;
            }
        }
        public float aniDuration {
            get {
                return frameTime * frameNum;
            }
        }
        public float timeToClick {
            get {
                return frameTime*clickFid;
            }
        }
        public float timeToFree {
            get {
                return frameTime*freeFid;
            }
        }
    }

    static ServeBall() {
        maleData = new ServeData();
        maleData.freePos = new Vector3(-0.29f, 1.403f, 8.26f);
        maleData.freeFid = 12;
        maleData.clickPos = new Vector3(-0.17f, 2.943f, 8.625f);
        maleData.clickFid = 37;
        maleData.frameNum = 52;
        maleData.sampleRate = 24;
        femaleData = new ServeData();
        femaleData.freePos = new Vector3(4.199997f, 137.5f, -28.5f) / 80;
        femaleData.freeFid = 13;
        femaleData.clickPos = new Vector3(-9.5f, 181.2f, 4.200012f)/80;
        femaleData.clickFid = 30;
        femaleData.frameNum = 44;
        femaleData.sampleRate = 24;
    }

    /// <summary>
    /// Any gender value other than Player.MALE gets the female data.
    /// </summary>
    public static ServeData getServeData(int gender) {
        if (gender == Player.MALE) return maleData;
        return femaleData;            
    }


    public ServeBall(PlayerStates m) : base(m, 1.0f, 1.0f) {
        serveData = getServeData(m.getPlayer().getGender());
        float aniDuration = serveData.aniDuration;
        float timeToClick = serveData.timeToClick;
        Vector3 clickPos = serveData.clickPos;
        int clickType = PlayerClickBall.SERVE;
        init(ANI_SERVEBALL, aniDuration, timeToClick, clickPos, clickType);


    }
    protected override Vector3 forCastBallPos() {
        return Vector3.zero;
    }

    protected override Quaternion getPersonRotationAtClick(Vector3 clickPos) {
        return Team.getFaceTo(getPlayer().getWhichPartGround());
    }

    /// <summary>
    /// Starts from SERVE_POS and negates it for the side whose ground value is negative, so z
    /// becomes -9. x is then replaced by a random 1 to 3 units on the same side of centre as the
    /// player's current x. A player at x = -2 on the positive side stands at about (-2, 0, 9).
    /// Mathf.Sign returns 1 for 0, so a player at x = 0 goes right.
    /// </summary>
    protected override Vector3 getStandPosition(Vector3 clickPos, Quaternion r, Vector3 relPos) {
        int g = getPlayer().getWhichPartGround();
        Vector3 p = SERVE_POS;
        if (g < 0) p *= -1;
        Vector3 pos = getPlayer().transform.position;
        p.x = MathU.randF(1,3)*Mathf.Sign(pos.x);
        return p;
    }

    protected override void waitChanceBegin() {
        base.waitChanceBegin();
        Player p = getPlayer();
        // Clears any stored drag, so that waitChanceShouldEnd only reacts to a drag made after the
        // wait starts.
        if (p.isRedTeam()) {    // becase the game's animation is irregular 游戏动画不规律
            GameUI gui = p.getMatch().stage.gameUI;
            gui.getDragDetector().deleteDrag();
        }
    }

    /// <summary>
    /// The wait ends on the first drag log found, however long that takes. The drag is deleted so
    /// that later phases do not read it again. Until then the touch prompt is shown again on every
    /// poll.
    /// </summary>
    protected override bool waitChanceShouldEnd(float alreadyWaitTime) {
        Player p=getPlayer();
        GameUI gui = p.getMatch().stage.gameUI;
        DragDetector.DragLog userOp = gui.getDragDetector().getLatestDragLog();
        if(userOp!=null){
            getPlayer().getMatch().touchToStart.hide();
            gui.getDragDetector().deleteDrag();
            return true;
        }
        else getPlayer().getMatch().touchToStart.show();
        return false;
    }

    /// <summary>
    /// A serve chance is never treated as missed.
    /// </summary>
    protected override bool checkChancePassed() {
        return false;
    }

    /// <summary>
    /// Set when the click check begins. While true, the ball stays in the server's hand.
    /// </summary>
    bool shouldAttach = false;
    protected override bool checkClickBegin(PlayerClickBall clickE) {
        shouldAttach = true;
        return base.checkClickBegin(clickE);
    }

    /// <summary>
    /// Has a side effect: the first call made at or after timeToFree, counted from the click-check
    /// start, clears the flag and tosses the ball. Because the flag is cleared, ballFreedByHand
    /// runs once per serve, whether updateCheckClick or isClickShouldHappen gets there first.
    /// </summary>
    bool shouldAttachHand() {
        if (shouldAttach){
            float elapsed = Time.time-getCheckClickStartTS();
            if (elapsed >= serveData.timeToFree) {
                shouldAttach = false;
                ballFreedByHand();
            }
        }
        return shouldAttach;
    }

    void ballFreedByHand() {
        Vector3 vel = getFreeBallVel();
        Match m = getPlayer().getMatch();
        m.volleyBall.freeByHand(vel);
        // Shows the serve tip only while teaching state 0 is still NO_DO.
        if(PlayingData.getTeachState(0) == GameTeachState.NO_DO){
            m.stage.gameUI.tipToServe.showIfNeed();
        }
    }

    /// <summary>
    /// Computes the toss velocity so the ball travels from freePos to clickPos in t = timeToClick -
    /// timeToFree. x and z are plain distance over time. y is dy/t - 0.5·ACCEL·t, so under the
    /// constant acceleration Consts.ACCEL the ball reaches clickPos height after t. Male example: t
    /// = 25/24 ≈ 1.042 s, dy = 1.54, so dy/t ≈ 1.478. x and z are multiplied by the ground side
    /// value, which mirrors them on the negative side; y is not.
    /// </summary>
    Vector3 getFreeBallVel() {
        Vector3 p = serveData.freePos;
        Vector3 q = serveData.clickPos;
        float t = serveData.timeToClick-serveData.timeToFree;
        Vector3 vel = (q-p)/t;
        float v = (q.y - p.y) / t;
        float ac = Consts.ACCEL * t;
        int g = getPlayer().getWhichPartGround();
        vel.y = v - 0.5f * ac;
        vel.x *= g;
        vel.z *= g;
        return vel;
    }

    protected override void updateCheckClick() {
        // While the ball is still in the hand, it is moved with the player every frame before the
        // base click check runs.
        if (shouldAttachHand()) {
            Player p = getPlayer();
            VolleyBall v = p.getMatch().volleyBall;
            v.riseByHand(p);
        }
        base.updateCheckClick();
    }

    protected override bool isClickShouldHappen(DragDetector.DragLog userOp, float phaseTimePast) {
        // shouldAttachHand is evaluated first and may toss the ball. The base decision is only
        // consulted once the ball has left the hand.
        return !shouldAttachHand() && base.isClickShouldHappen(userOp,phaseTimePast);
    }

    /// <summary>
    /// The base result is ignored; this method returns its own velocity. The height comes from
    /// gender: 1.2 or 2.6, plus or minus 0.1. The depth is 11 or 13 units toward the other side,
    /// because its sign is opposite to the server's ground side. There are three cases. With no
    /// drag direction, the ball gets a random aim. The first serve while teaching state 0 is NO_DO
    /// is aimed at blue team player1 and saves the teaching state. Otherwise, the velocity is bent
    /// along the drag. Each case plays a hit sound plus a gendered spike or dig voice, chosen
    /// 50/50.
    /// </summary>
    protected override Vector3 checkClickEnd(PlayerClickBall e, DragDetector.DragLog userOp) {
        base.checkClickEnd(e,userOp);

        Player p=getPlayer();
        
        float dirX = 0;
        float dirY;
        float dirZ;

        if (p.getGender() == Player.MALE) {
            dirY = 1.2f + MathU.randF(-0.1f,0.1f);
            dirZ = 11f * -p.getWhichPartGround();
        } else {
            dirY = 2.6f + MathU.randF(-0.1f,0.1f);
            dirZ = 13f * -p.getWhichPartGround();
        }
        if (userOp == null || !userOp.hasDragDir()) {
            float playerX = p.transform.position.x;
            // dirX is an offset from the player's x, chosen so the target stays 1 unit inside
            // PLAYER_MIN_X and PLAYER_MAX_X. A player at x = 2 gets an offset from PLAYER_MIN_X -
            // 1 to PLAYER_MAX_X - 3.
            float leftNeedAppendTo = Consts.PLAYER_MIN_X - playerX + 1;
            float rightNeedAppendTo = Consts.PLAYER_MAX_X - playerX - 1;
            dirX += MathU.randF(leftNeedAppendTo, rightNeedAppendTo);

            if (Audio.instance) {
                Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
                float randHuPa = MathU.randF(0, 1);
				if (p.getGender () == Player.MALE) {
					if (randHuPa > 0.5f) {
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.MALE_SPIKE);
					} else {
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.MALE_DIG);
					}
				} else {
					if (randHuPa > 0.5f) {
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.FEMALE_SPIKE);
					} else {
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.FEMALE_DIG);
					}
				}

            }
            return VolleyBall.getFlyVel(dirY, dirX, dirZ);
        } else {
            // Built from the unmodified dirX. Only the drag case below uses it.
            Vector3 retActVel = VolleyBall.getFlyVel(dirY, dirX,dirZ);
            if(PlayingData.getTeachState(0) == GameTeachState.NO_DO){
                PlayingData.saveTeachState(0);
                float fromCurrentX = p.transform.position.x;
                dirX = p.getMatch().blueTeam.player1.transform.position.x - fromCurrentX;

				if (Audio.instance) {
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
					float randHuPa = MathU.randF(0, 1);
					if (p.getGender () == Player.MALE) {
						if (randHuPa > 0.5f) {
							Audio.instance.playSound (Audio.STATE_AUDIO_NAME.MALE_SPIKE);
						} else {
							Audio.instance.playSound (Audio.STATE_AUDIO_NAME.MALE_DIG);
						}
					} else {
						if (randHuPa > 0.5f) {
							Audio.instance.playSound (Audio.STATE_AUDIO_NAME.FEMALE_SPIKE);
						} else {
							Audio.instance.playSound (Audio.STATE_AUDIO_NAME.FEMALE_DIG);
						}
					}

				}

                return VolleyBall.getFlyVel(dirY, dirX, dirZ);
            }
            else {
                Vector2 dir = userOp.getDragDir();
                // A zero-length drag falls back to a nearly straight direction, with a random
                // sideways component of ±0.2.
                if(MathU.fEqual(dir.sqrMagnitude,0)){
                    dir.Set(MathU.randF(-0.2f,0.2f),1);
                }


                if (resultDragHint(userOp.dragStartTime) == 1) {
                    p.setOperateLevel(1);
                } else if (resultDragHint(userOp.dragStartTime) == GameTeachState.AGREE) {
                    p.setOperateLevel(2);
                }

				if (Audio.instance) {
					if (p.isRedTeam ()) {
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.SPIKE_OUR);
					} else {
						Audio.instance.playSound (Audio.STATE_AUDIO_NAME.SPIKE_OTHER);
					}
					float randHuPa = MathU.randF (0, 1);
					if (p.getGender () == Player.MALE) {
						if (randHuPa > 0.5f) {
							Audio.instance.playSound (Audio.STATE_AUDIO_NAME.MALE_SPIKE);
						} else {
							Audio.instance.playSound (Audio.STATE_AUDIO_NAME.MALE_DIG);
						}
					} else {
						if (randHuPa > 0.5f) {
							Audio.instance.playSound (Audio.STATE_AUDIO_NAME.FEMALE_SPIKE);
						} else {
							Audio.instance.playSound (Audio.STATE_AUDIO_NAME.FEMALE_DIG);
						}
					}
				}
                return MathU.fixVelAlongDrag(retActVel,dir,22,p.getDragScale());
            }

        }
    }

    /// <summary>
    /// The requested state is dropped. The base gets invalidState, and a delayed task switches to
    /// WaitReturn 0.1 seconds later.
    /// </summary>
    protected override void waitEndStateSwitch(int toState) {
        base.waitEndStateSwitch(PlayerStates.invalidState);
        Match.addDelayTask(delegate(System.Object o) {
            getPlayerStates().switchState( PlayerStates.WaitReturn);
        },0.1f);
    }
}
