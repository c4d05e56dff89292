/*
 * A referee character that judges rallies and runs the breaks between them. Start reads the
 * level's points per round and rounds to win, delays animation setup, and joins the match's
 * pre-event handlers. There it judges net and floor hits, awards the point and any round, raises
 * an arm toward the scorer and records who serves next. Between rallies, playerHoming counts
 * players reporting home; the fourth report ends the game, shows the round summary or starts the
 * next rally. Every frame, Update turns the referee's head toward the ball's side.
 */
using UnityEngine;


public class Referee : MatchBehavior {

	private GameObject model;

	private const string modelName = "caipan";
	private const float dirSpeed = 2f;
    public static readonly string liftLeftHand = "juzuoshou";
    public static readonly string liftRightHand = "juyoushou";
    public static readonly string lookLeft = "zuokan";
    public static readonly string lookRight = "youkan";

	private int currentWinScore;
	private int currentWinRound;
	
	// Use this for initialization
	void Start ()
	{
		// If the child is missing, model stays null and playAnimation only logs.
		Transform modelTrans = transform.FindChild(modelName);
		this.model = (modelTrans != null) ? modelTrans.gameObject : null;
		
		//读取数据
		string[] playerData = PlayingData.playerPropertyData[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol);
		currentWinScore = int.Parse(playerData[13]);
		currentWinRound = int.Parse(playerData[14]);
		
		//添加动画
		Match.addDelayTask(
			delegate (System.Object o)
			{
				initAnimation(this.model);
			},
			1f
		);
		
		//处理事件
		Match match = getMatch();
		// Adds this judge to the pre-event handler chain and keeps any handlers already attached.
		match.preHandler = (Match.MatchEventHandler)System.Delegate.Combine(
			match.preHandler,
			new Match.MatchEventHandler(preMatchHandleEvent)
		);
	}
	
	public void restartBegin()
	{
	}
	
	public void restartEnd()
	{
		
	}
	
	private void preMatchHandleEvent(MatchEvent e)
	{
		// Only ball-hit events during play are judged.
		BallHitBarrier ballHitMsg = e as BallHitBarrier;
		if(ballHitMsg == null)
		{
			return;
		}
		
		Match match = getMatch();
		if(match.getMatchState() != Match.MatchState.MatchIsStart)
		{
			return;
		}
		
		// The team that last touched the ball is charged with the hit, or the serving team if
		// nobody has touched it.
		Team hitTeam = match.getLastClickTeam();
		if(hitTeam == null)
		{
			hitTeam = match.getLastServeTeam();
		}
		int firedToGround = hitTeam.getWhichPartGround();
		
		int verdict = 0;
		if(ballHitMsg.hitType == BallHitBarrier.HIT_NET)
		{
			verdict = -1;
		}
		
		if(ballHitMsg.hitType == BallHitBarrier.HIT_FLOOR)
		{
			// The court spans plus and minus half its width and length. Zeroing one z bound keeps
			// only the half whose z sign is opposite to firedToGround; e.g. firedToGround 1 keeps
			// z from -GROUND_HEIGHT/2 to 0.
			float z0 = -(float)Consts.GROUND_HEIGHT/2;
			float z1 = (float)Consts.GROUND_HEIGHT/2;
			
			float x0 = -(float)Consts.GROUND_WIDTH/2;
			float x1 = (float)Consts.GROUND_WIDTH/2;
			
			if(firedToGround > 0)
			{
				z1 = 0;
			}
			else
			{
				z0 = 0;
			}
			
			float hitX = ballHitMsg.hitPosition.x;
			float hitZ = ballHitMsg.hitPosition.z;
			
			if(hitX >= x0 && hitX <= x1
			&& hitZ >= z0 && hitZ <= z1)
			{
				verdict = 1;
			}
			else
			{
				verdict = -1;
			}
		}

		// verdict 1 scores for the sender and -1 for the opponent. At 0, for other hit types, no point
		// is given, but the whistle still sounds.
		Team goalScoreTeam = hitTeam;
		// A negative verdict moves the point to the opposite team and becomes 1, so the scoring
		// branch runs.
		if(verdict < 0)
		{
			goalScoreTeam = match.getOppositeTeam(goalScoreTeam);
			
			verdict = -verdict;
		}

		if(verdict > 0)
		{
			match.addScore(
				goalScoreTeam
			);
			
			// Checked right after the point, so the round goes to the team that just scored.
			if(roundIsOver(match))
			{
				match.addRound(goalScoreTeam);
			}
			
			if(goalScoreTeam == match.redTeam)
			{
				PlayingData.setAchievementCount(5);
			}
			else
			{
				PlayingData.setAchievementCount(4);
				
				if(firedToGround < 0)
				{
					PlayingData.setAchievementCount(7);
				}
			}
			
			Match.addDelayTask(
				delegate (System.Object o)
				{
					// Half a second later the scorer's court half picks the arm: left hand for the
					// positive half, right otherwise.
					if(goalScoreTeam.getWhichPartGround() > 0)
					{
						playAnimation(liftLeftHand);
					}
					else
					{
						playAnimation(liftRightHand);
					}
				},
				0.5f
			);
			// The scorer serves next, and the homing count restarts for the coming break.
			nextServeTeam = goalScoreTeam;
			this.homedPlayer = 0;
		}
	
        if (Audio.instance)
        {
            Audio.instance.playSound(Audio.STATE_AUDIO_NAME.WHISTLING_SCORE);
        }
	}
	
	//服务球权
	private Team nextServeTeam;
	public Team getNextServeTeam()
	{
		return nextServeTeam;
	}
	
	//完成当前回合
	//每个都到自己位置按哨的话必然有BUG的
	//
	private int homedPlayer;
	public void playerHoming(Player player)
	{
		// Calls during play or after the match are rejected with an error log.
		Match.MatchState matchState = match.getMatchState();
		if(matchState == Match.MatchState.MatchIsStart)
		{
			Debug.LogError(
				   "invalid state : is playing  in Referee.playerHoming(Player)"
			);
			return;
		}

		if(matchState == Match.MatchState.MatchIsOver)
		{
			Debug.LogError(
				   "invalid state : match is over in Referee.playerHoming(Player)"
			);
			return;
		}
		
		homedPlayer++;
		// Only the fourth report resolves the break; the count then resets.
		if(homedPlayer >= 4)
		{
			homedPlayer = 0;

			// A finished round whistles, then either ends the game after 0.3 s or clears the score
			// display and shows the round summary.
			if(roundIsOver(match))
			{
				if (Audio.instance)
				{
					Audio.instance.playSound(Audio.STATE_AUDIO_NAME.WHISTLING_END);
				}

				if(gameIsOver(match))
				{
					Match.addDelayTask(
						delegate (System.Object o)
						{
							match.gameOver();
						},
						0.3f
					);
				}
				else
				{
					match.stage.gameUI.updateScore(0, 0);
					match.restartMatchTweenEnd();
					RoundEndUI.instance.RoundShow(
						match.redTeam.getRound()
						,match.blueTeam.getRound()
					);
					if (Platform.IsFullScreenSmallReady()
						&& ! Platform.IsFullScreenSmallShowing())
					{
						Platform.ShowFullScreenSmall();
					}
				}
			}
			else
			{
				Match.addDelayTask(
					delegate (System.Object o)
					{
						// The serve right is used up here, so a later rally with no new point
						// falls back to red.
						Team serveTeam = nextServeTeam;
						//球权为空，只能红方开球了
						if(serveTeam == null)
						{
							serveTeam = match.redTeam;
						}
						match.beginRound(serveTeam.name);
						nextServeTeam = null;
					},
					0.6f
				);
			}
		}
	}
	
	private bool gameIsOver(Match match)
	{
		// The first-ever play of level 0 and practice levels above 24 need only one round.
		int winRoundNum = currentWinRound;
		//读取数据
		if(PlayingData.levelNumber == 0 && PlayingData.getFinishLevel() == 0)
		{
			winRoundNum = 1;
		}
		else
		if(PlayingData.levelNumber > 24)//练习场
		{
			winRoundNum = 1;
		}
		
		int blueRound = match.blueTeam.getRound();
		int redRound = match.redTeam.getRound();
		
		if(blueRound >= winRoundNum)
		{
			return true;
		}
		
		if(redRound >= winRoundNum)
		{
			return true;
		}
		
		return false;
	}
	
	private bool roundIsOver(Match match)
	{
		int winScore = currentWinScore;
		// The first-ever play of level 0 needs only 3 points.
		if(PlayingData.levelNumber == 0 && PlayingData.getFinishLevel() == 0)
		{
			winScore = 3;
		}
		
		int blueScore = match.blueTeam.getScore();
		int redScore = match.redTeam.getScore();
		// A round needs winScore points and a lead over 1, or any lead when winScore is 1;
		// otherwise either side reaching 15 ends it. E.g. with 11: 11-10 goes on, 12-10 ends,
		// 15-14 ends.
		int scoreDiff = Mathf.Abs(blueScore - redScore);
		
		if(blueScore < winScore && redScore < winScore)
		{
			return false;
		}

		if(scoreDiff > 1)
		{
			return true;
		}
		
		if(winScore == 1 && scoreDiff >= 1)
		{
			return true;
		}
		
		if(blueScore < 15 && redScore < 15)
		{
			return false;
		}

		return true;
	}
	
	//----------角色动画捏----------
	public GameObject getAniObject()
	{
		return model;
	}

	public void playAnimation(string aniName)
	{
		GameObject aniObj = getAniObject();
		if(aniObj != null)
		{
			aniObj.animation.CrossFade(aniName);
		}
		else
		{
			Debug.Log("aniObj is null, can not play animation.");
		}
	}

	//---------角色游荡----------
	void testSetDesireDir ()
	{
		// Maps the sign of the horizontal input axis to a look target of 1, -1 or 0.
		float inputV = Input.GetAxis("Horizontal");
		if(inputV > 0)
		{
			setDesireDir(1f);
		}
		else
		if(inputV < 0)
		{
			setDesireDir(-1f);
		}
		else
		{
			setDesireDir(0f);
		}
	}
	
	void Update()
	{
		Match match = getMatch();
		if(match.getMatchState() == Match.MatchState.MatchIsStart)
		{
			VolleyBall volley = match.volleyBall;
			// Looks to the centre while the ball is within 2 of z 0, toward -1 beyond +2 and
			// toward 1 beyond -2. A z of exactly 2 or -2 falls to the last branch and gives 1.
			float volleyZ = volley.transform.position.z; 
			if(volleyZ < 2f && volleyZ > -2f)
			{
				setDesireDir(0f);
			}
			else
			if(volleyZ > 2f)
			{
				setDesireDir(-1f);
			}
			else
			{
				setDesireDir(1f);
			}
		}
		else
		{
			setDesireDir(0f);
		}
		
		updateLookDir();
	}
	
	//------左右看动画----------
	private AnimationState lookLeftAni;
	private AnimationState lookRightAni;
	private AnimationState liftLeftAni;
	private AnimationState liftRightAni;
	private bool initOk = false;
	
	private void initAnimation(GameObject obj)
	{
		// Arm raises play once on layer 1 over the look poses; both look clips hold their last
		// frame and are scrubbed by normalizedTime instead of played.
		liftLeftAni = obj.animation[liftLeftHand];
		liftLeftAni.layer = 1;
		liftLeftAni.wrapMode = WrapMode.Once;
		
		liftRightAni = obj.animation[liftRightHand];
		liftRightAni.layer = 1;
		liftRightAni.wrapMode = WrapMode.Once;
		
		lookRightAni = obj.animation[lookRight];
		lookRightAni.wrapMode = WrapMode.ClampForever;
		lookRightAni.enabled = true;
		lookRightAni.weight = 1f; 
		
		lookLeftAni = obj.animation[lookLeft];
		lookLeftAni.wrapMode = WrapMode.ClampForever;
		lookLeftAni.enabled = true;
		lookLeftAni.weight = 1f; 
		
		// The first look target is 1, fully right.
		setDesireDir(1f);
		
		initOk = true;
	}
	
	//-----取值应该只取这个数据-----
	private float desireDir;
	public void setDesireDir(float desireDir)
	{
		desireDir = Mathf.Clamp(desireDir, -1f, 1f);
		
		this.desireDir = desireDir;
	}
	//最终值被起来一起效果来的
	
	private float curDir;//取值不可以直接用这个数据
	/// <summary>
	/// Moves curDir toward desireDir by dirSpeed times a frame time capped at 0.025 s, so at most
	/// 0.05 per frame.
	/// </summary>
	private void updateLookDir ()
	{
		if(!initOk)
		return;
		
		// The pose uses curDir before this frame's step, so what is shown lags by one frame.
		setLookDir(curDir);
		
		if(! MathU.fEqual(curDir, desireDir))
		{
			float deltaTime = Mathf.Clamp(Time.deltaTime, 0, 0.025f); 
			float step = dirSpeed * deltaTime;
			float oldDir = curDir - desireDir;
			if(curDir < desireDir)
			{
				curDir += step;
			}
			else
			{
				curDir -= step;
			}
			curDir = Mathf.Clamp(curDir, -1, 1);
			
			float newDir = curDir - desireDir;
			// If the step crosses or reaches the target, curDir snaps onto it. E.g. 0.98 toward 1
			// steps to 1.03, is clamped to 1, and the product is 0.
			if(newDir * oldDir <= 0)	//防止太阳拉矫枉过正
			{
				curDir = desireDir;
			}
		}
	}
	
	//-----------取值只取curDir------------
	private void setLookDir(float lookDir)
	{
		if(!initOk)
		{
			return;
		}
			
		//lookDir : -1~1
		//AniState:-11/23 ~ 11/23
		//看总体思路
		float normalizedTime = lookDir * (11f/23f);
		if(normalizedTime > 0)
		{
			lookRightAni.normalizedTime = normalizedTime;
			lookRightAni.enabled = true;
			
			lookLeftAni.enabled = false;
		}
		else
		{
			lookLeftAni.normalizedTime = -normalizedTime;
			lookLeftAni.enabled = true;
			
			lookRightAni.enabled = false;
		}
	}
}
