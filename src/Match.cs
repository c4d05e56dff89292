using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns the match: its state, the queued events and their handlers, the delayed tasks, the
/// touches of a rally, scores and rounds, the start of each rally and the end of the match.
/// </summary>
public class Match : MonoBehaviour {
	/// <summary>
	/// IDLE, MatchIsStart, IsPlaying and in_match are one state: a rally is being played.
	/// RallyIsOver lasts from the ball's landing until the next rally begins.
	/// </summary>
	public enum MatchState {
		IDLE,
		MatchIsStart = IDLE,
		IsPlaying = IDLE,
		in_match = IDLE,
		RallyIsOver,
		MatchIsOver,
	}

	public delegate void MatchEventHandler(MatchEvent e);
	public delegate void DelayTask(object arg);

	private class DelayTaskEntry {
		public DelayTask task;
		public float dueTime;
		public bool useRealTime;
	}

	private static readonly float ROUND_BEGIN_DELAY = 1f;
	private static readonly int WIN_REWARD = 100;
	private static readonly int FAIL_REWARD = 20;
	/// <summary>
	/// Where the camera stands relative to the controlled player's goal: behind it and above.
	/// </summary>
	private static readonly Vector3 CAMERA_OFFSET = new Vector3(0, 4f, 7f);

	public Stage stage;
	public VolleyBall volleyBall;
	public Referee referee;
	public Team redTeam;
	public Team blueTeam;
	public Texture[] manSkin;
	public Texture[] womanSkin;
	public GameObject floor;
	public GameObject groundDivider;
	public TouchToStart touchToStart;
	public Camera camera3D;
	public float accurateRadius = 1f;
	public MatchEventHandler preHandler;

	private static List<DelayTaskEntry> delayTasks = new List<DelayTaskEntry>();
	private Queue<MatchEvent> matchEvents = new Queue<MatchEvent>();
	private MatchState matchState = MatchState.RallyIsOver;
	private Team lastClickTeam;
	private Team lastServeTeam;
	private Team lastScoreTeam;
	private float matchStartTime;
	private Vector3 cameraGoal;
	private float cameraSpeed;

	public static void addDelayTask(DelayTask task, float delay) {
		addDelayTask(task, delay, false);
	}

	/// <summary>
	/// Runs task once, delay seconds from now. Real-time tasks count real seconds, so they also
	/// run while Time.timeScale is 0.
	/// </summary>
	public static void addDelayTask(DelayTask task, float delay, bool useRealTime) {
		DelayTaskEntry entry = new DelayTaskEntry();
		entry.task = task;
		entry.useRealTime = useRealTime;
		entry.dueTime = (useRealTime ? Time.realtimeSinceStartup : Time.time) + delay;
		delayTasks.Add(entry);
	}

	void Awake() {
		// Tasks left by an earlier match scene belong to objects that are gone.
		delayTasks.Clear();
	}

	/// <summary>
	/// The match starts as a restart ends: the ball is put away and the first rally begins.
	/// </summary>
	void Start() {
		matchStartTime = Time.time;
		cameraGoal = camera3D.transform.position;
		volleyBall.restartBegin();
		restartMatchTweenEnd();
	}

	void Update() {
		runDelayTasks();
		handleMatchEvents();
	}

	void LateUpdate() {
		Transform cameraTransform = camera3D.transform;
		cameraTransform.position = Vector3.MoveTowards(cameraTransform.position, cameraGoal, cameraSpeed * Time.deltaTime);
	}

	private void runDelayTasks() {
		List<DelayTaskEntry> dueTasks = new List<DelayTaskEntry>();
		foreach(DelayTaskEntry entry in delayTasks) {
			float now = entry.useRealTime ? Time.realtimeSinceStartup : Time.time;
			if(now >= entry.dueTime) {
				dueTasks.Add(entry);
			}
		}
		foreach(DelayTaskEntry entry in dueTasks) {
			delayTasks.Remove(entry);
			entry.task(null);
		}
	}

	public MatchState getMatchState() {
		return matchState;
	}

	/// <summary>
	/// Queues e for the handlers, which get it in the next Update, once the hit that sent it has
	/// set the ball flying. A player's contact counts as a touch of its team at once.
	/// </summary>
	public void addMatchEvent(MatchEvent e) {
		e.addedCallBack(this);
		PlayerClickBall clickEvent = e as PlayerClickBall;
		if(clickEvent != null) {
			volleyBall.clickBallEventAdded(clickEvent);
			if(clickEvent.phase == PlayerClickBall.CONTACT) {
				Team clickTeam = clickEvent.clicker.team;
				getOppositeTeam(clickTeam).clearClick();
				clickTeam.addClick(clickEvent.clickType);
				lastClickTeam = clickTeam;
			}
		}
		matchEvents.Enqueue(e);
	}

	/// <summary>
	/// A ball hitting the floor or the net ends the rally, after the handlers have judged it.
	/// </summary>
	private void handleMatchEvents() {
		while(matchEvents.Count > 0) {
			MatchEvent e = matchEvents.Dequeue();
			e.beforeHandle();
			if(preHandler != null) {
				preHandler(e);
			}
			if(e is BallHitBarrier && matchState == MatchState.IDLE) {
				matchState = MatchState.RallyIsOver;
			}
			e.afterHandle();
			Pools.recycle((Pools.Poolable)e);
		}
	}

	public Team getLastClickTeam() {
		return lastClickTeam;
	}

	public Team getLastServeTeam() {
		return lastServeTeam;
	}

	public Team getOppositeTeam(Team team) {
		if(team == redTeam) {
			return blueTeam;
		}
		return redTeam;
	}

	public void addScore(Team team) {
		team.setScore(team.getScore() + 1);
		lastScoreTeam = team;
		stage.gameUI.updateScore(redTeam.getScore(), blueTeam.getScore());
	}

	public void addRound(Team team) {
		team.setRound(team.getRound() + 1);
		stage.gameUI.updateRound(redTeam.getRound(), blueTeam.getRound());
	}

	/// <summary>
	/// Starts a rally served by the team of that name: its player1 serves and its player2 blocks;
	/// the receivers are left to decide between them who takes the serve.
	/// </summary>
	public void beginRound(string teamName) {
		Team serveTeam = teamName == redTeam.name ? redTeam : blueTeam;
		Team receiveTeam = getOppositeTeam(serveTeam);
		matchState = MatchState.IDLE;
		lastServeTeam = serveTeam;
		lastClickTeam = null;
		redTeam.clearClick();
		blueTeam.clearClick();
		volleyBall.beginRound();
		serveTeam.player1.beginRound(true, Player.PlayerRole.MainPlayer);
		serveTeam.player2.beginRound(true, Player.PlayerRole.AssistPlayer);
		receiveTeam.player1.beginRound(false, Player.PlayerRole.ToBeDecided);
		receiveTeam.player2.beginRound(false, Player.PlayerRole.ToBeDecided);
	}

	/// <summary>
	/// The red team is the player's. A win records the level as finished; either way the panel
	/// shows the last round's points and pays its coins.
	/// </summary>
	public void gameOver() {
		matchState = MatchState.MatchIsOver;
		int myScore = redTeam.getScore();
		int oppoScore = blueTeam.getScore();
		PlayingData.setAchievementCount(1);
		if(redTeam.getRound() > blueTeam.getRound()) {
			PlayingData.setAchievementCount(0);
			if(PlayingData.levelNumber <= 24 && PlayingData.getFinishLevel() <= PlayingData.levelNumber) {
				PlayingData.saveFinishLevel(PlayingData.levelNumber + 1);
			}
			stage.gameUI.vectorShow(myScore, oppoScore, WIN_REWARD, true);
		} else {
			stage.gameUI.failShow(myScore, oppoScore, FAIL_REWARD, true);
		}
	}

	/// <summary>
	/// A new match: rounds cleared, everyone back to the start (restartMatchTweenEnd clears the
	/// points).
	/// </summary>
	public void restartMatchTweenBegin() {
		matchState = MatchState.RallyIsOver;
		matchStartTime = Time.time;
		lastScoreTeam = null;
		redTeam.setRound(0);
		blueTeam.setRound(0);
		referee.restartBegin();
		volleyBall.restartBegin();
		redTeam.player1.restartBegin();
		redTeam.player2.restartBegin();
		blueTeam.player1.restartBegin();
		blueTeam.player2.restartBegin();
	}

	/// <summary>
	/// A round begins, at a new match or after a round is won: points back to 0, play resumes
	/// and the first rally starts shortly, served by the last scorer (red at a new match).
	/// </summary>
	public void restartMatchTweenEnd() {
		redTeam.setScore(0);
		blueTeam.setScore(0);
		referee.restartEnd();
		volleyBall.restartEnd();
		resumeMatch();
		Team serveTeam = lastScoreTeam != null ? lastScoreTeam : redTeam;
		addDelayTask(delegate(object o) {
			beginRound(serveTeam.name);
		}, ROUND_BEGIN_DELAY);
	}

	public void resumeMatch() {
		Time.timeScale = 1f;
	}

	/// <summary>
	/// The camera moves toward a point behind and above the controlled player's goal, at
	/// Player.personSpeed times moveBoost.
	/// </summary>
	public void updateCamera(Player player, Vector3 playerGoto, float moveBoost) {
		cameraGoal = playerGoto + CAMERA_OFFSET;
		cameraSpeed = Player.personSpeed * moveBoost;
	}

	/// <summary>
	/// Seconds of game time since the match started.
	/// </summary>
	public float getMatchDuration() {
		return Time.time - matchStartTime;
	}
}
