/*
 * Checks scoring, rounds, the end of the game, landing handling and attack odds inside the match
 * scene. Most tests start a rally, set scores or rounds on the teams, then feed a landing straight
 * to the match as a pooled BallHitBarrier event and run a frame. They read the result from the
 * teams, the score labels, the achievement counters and PlayingData. Others move the VolleyBall
 * itself or call Player.getAttackPro with boosted players.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the match rests on: Referee's points, rounds and games, the ball's landing, and
/// Player.getAttackPro, in the host's match scene.
/// </summary>
public class MatchRuleTests : GameTest
{
	/// <summary>
	/// The match of that level with its first rally begun: the red server waits for a touch.
	/// </summary>
	static Match Rally(int level)
	{
		// Waiting 1.5 seconds lets the scene set up and the red server take the ball.
		Match match = StartMatch(level);
		Type("wait 1.5");
		return match;
	}

	static void Land(Match match, int hitType, float x, float z)
	{
		// The event is taken from Pools and given its type and landing point. One frame then lets
		// the match handle it.
		var hit = (BallHitBarrier)Pools.obtain(typeof(BallHitBarrier));
		hit.hitType = hitType;
		hit.hitPosition = new Vector3(x, 0, z);
		match.addMatchEvent(hit);
		Engine.Frame();
	}

	[Theory]
	[InlineData(true, 1, 4f, -8f, true)]
	[InlineData(true, 1, 4.01f, -4f, false)]
	[InlineData(true, 1, 0f, 3f, false)]
	[InlineData(true, 2, 0f, -4f, false)]
	[InlineData(false, 1, 1f, 4f, true)]
	public void ALandingScoresForTheSenderWhenInTheOtherHalfLinesIncluded(bool redSends, int hitType, float x, float z, bool senderScores)
	{
		Match match = Rally(1);
		// The named team is made the sender for the landing that follows.
		match.beginRound(redSends ? match.redTeam.name : match.blueTeam.name);

		// Red's target is the half with z below 0. (4, -8) lies on its side and back lines and
		// scores, x 4.01 is out, z 3 is red's own half, and hit type 2 is not the floor. Blue's
		// (1, 4) lands in red's half.
		Land(match, hitType, x, z);

		// The sender scores only when senderScores is true; otherwise the point goes to the other
		// side.
		bool redScores = redSends == senderScores;
		Assert.Equal(redScores ? 1 : 0, match.redTeam.getScore());
		Assert.Equal(redScores ? 0 : 1, match.blueTeam.getScore());
		Assert.Equal(redScores ? "1" : "0", Text("GameUI/MyScore"));
		// Achievement counters: red points, opponent points, opponent points off its own attack.
		Assert.Equal(redScores ? 1 : 0, PlayingData.getAchievementCount(5));
		Assert.Equal(redScores ? 0 : 1, PlayingData.getAchievementCount(4));
		Assert.Equal(!redScores && !redSends ? 1 : 0, PlayingData.getAchievementCount(7));
	}

	[Fact]
	public void ALandingAfterTheRallyEndedScoresNothing()
	{
		Match match = Rally(1);

		// The first landing gives red the point and ends the rally. The second comes with no rally
		// running and adds nothing.
		Land(match, BallHitBarrier.HIT_FLOOR, 0, -4);
		Land(match, BallHitBarrier.HIT_FLOOR, 0, -4);
		Assert.Equal(1, match.redTeam.getScore());
	}

	[Theory]
	[InlineData(0, 0, 2, 0, true, true)]
	[InlineData(0, 1, 2, 0, true, false)]
	[InlineData(10, 10, 10, 10, true, false)]
	[InlineData(10, 10, 14, 14, true, true)]
	public void ARoundNeedsItsPointsAndATwoPointLeadUntilFifteen(int level, int finishLevel, int red, int blue, bool redScores, bool roundOver)
	{
		// At level 0 with no level finished, 3–0 ends the round; once a level is finished, the
		// same 3–0 does not. At level 10, 11–10 lacks a two-point lead, while 15–14 ends the round
		// because fifteen is reached.
		PlayingData.saveFinishLevel(finishLevel);
		Match match = Rally(level);
		match.redTeam.setScore(red);
		match.blueTeam.setScore(blue);
		if (!redScores)
			match.beginRound(match.blueTeam.name);

		Land(match, BallHitBarrier.HIT_FLOOR, 0, redScores ? -4 : 4);

		Team winner = redScores ? match.redTeam : match.blueTeam;
		Assert.Equal(roundOver ? 1 : 0, winner.getRound());
		Assert.Equal(0, match.getOppositeTeam(winner).getRound());
	}

	[Theory]
	[InlineData(10, 10, 0, false)]
	[InlineData(10, 10, 1, true)]
	[InlineData(0, 0, 0, true)]
	[InlineData(0, 1, 0, false)]
	[InlineData(25, 25, 0, true)]
	public void TheGameEndsWhenASideHasItsRoundsOneForTheFirstMatchAndPractice(int level, int finishLevel, int roundsWon, bool gameOver)
	{
		PlayingData.saveFinishLevel(finishLevel);
		// The row is shared static data, so it is changed here and restored in finally even when
		// an assert fails.
		string row = PlayingData.playerPropertyData[level];
		// The level's row asks for two rounds.
		PlayingData.playerPropertyData[level] = row.Substring(0, row.LastIndexOf(',')) + ",2";
		try
		{
			// Red at 25 scores once more to take this round. With two rounds asked for, level 10
			// ends only on the second round, while the first match (level 0, none finished) and
			// level 25 end after one; level 0 with a level finished needs two.
			Match match = Rally(level);
			match.redTeam.setRound(roundsWon);
			match.redTeam.setScore(25);

			Land(match, BallHitBarrier.HIT_FLOOR, 0, -4);
			Type("wait 5");

			Assert.Equal((roundsWon + 1).ToString(), Text("GameUI/MyRound"));
			Assert.Equal(gameOver, match.getMatchState() == Match.MatchState.MatchIsOver);
			Assert.Equal(gameOver, Shown("GameUI/VectoryPanel"));
			// A won level up to 24 opens the next one.
			Assert.Equal(gameOver && level <= 24 ? level + 1 : finishLevel, PlayingData.getFinishLevel());
			if (!gameOver)
			{
				Assert.Equal("0", Text("GameUI/MyScore"));
				return;
			}
			Assert.Equal("x100", Text("GameUI/VectoryPanel/RewardNumber"));
			// Continue goes on to the level chooser, or after practice to the main menu.
			Engine.Send(Obj("GameUI/VectoryPanel/ButtonArea/ContinueButton"), "OnClick");
			Type("wait 0.2");
			Assert.Equal(level > 24 ? SceneSwitch.mainMenu : SceneSwitch.chooseMenu, Engine.CurrentScene);
		}
		finally
		{
			PlayingData.playerPropertyData[level] = row;
		}
	}

	[Fact]
	public void HomingDuringARallyIsRefused()
	{
		Match match = Rally(1);
		match.redTeam.setScore(10);

		// Homing is called four times during play and is refused. The log holds the invalid-state
		// message, and after a second the score is still 10 and the match state IDLE.
		for (int i = 0; i < 4; i++)
			match.referee.playerHoming(match.redTeam.player1);
		Type("wait 1");

		Assert.Contains("invalid state : is playing  in Referee.playerHoming(Player)", Output);
		Assert.Equal(10, match.redTeam.getScore());
		Assert.Equal(Match.MatchState.IDLE, match.getMatchState());
	}

	[Theory]
	[InlineData(2, 1, 0, "usa", "USA")]
	[InlineData(1, 1, 0, "canada", "Canada")]
	[InlineData(2, 20, 3, "japan", "Japan")]
	[InlineData(2, 25, 2, "canada", "Canada")]
	public void TheOpponentIsTheLevelsOrThePracticeOnesButNeverTheUsersCountry(int country, int level, int quick, string flag, string name)
	{
		PlayingData.quickNumber = quick;
		StartMatch(level);
		// The country is changed after the scene has started, and one frame later the opponent's
		// flag and name must match the expected ones. Level 1 gives different opponents for
		// countries 1 and 2, and quickNumber changes the opponent at level 20 and at level 25.
		PlayingData.setChooseCountry(country);

		Engine.Frame();

		Assert.Equal(flag, Get<UISprite>("GameUI/OppoTeamFlag").spriteName);
		Assert.Equal(name, Text("GameUI/OppoTeamName"));
	}

	[Fact]
	public void AFallingBallThatMeetsTheFloorIsJudgedAndRollsOut()
	{
		Match match = Rally(1);
		VolleyBall ball = match.volleyBall;
		// The ball must be visible for a landing to count; without this call the same fall scores
		// nothing.
		ball.setVisible(true);
		ball.transform.position = new Vector3(1, 0.5f, -4);
		ball.rigidbody.velocity = new Vector3(5, -3, 10);

		// Falling at 3 from a height of 0.5, the ball meets the floor within the half second. Red
		// scores, and the ball keeps a fifth of its speed along the floor: x goes from 5 to 1 and
		// z from 10 to 2.
		Type("wait 0.5");

		Assert.Equal(1, match.redTeam.getScore());
		Assert.Equal(1f, ball.rigidbody.velocity.x, 1);
		Assert.Equal(2f, ball.rigidbody.velocity.z, 1);
	}

	[Fact]
	public void ABallFallenThroughTheWorldIsPutBack()
	{
		Match match = Rally(1);
		// Below the floor at y -2, the ball is moved to (0, 1, -10) and stopped within one frame.
		match.volleyBall.transform.position = new Vector3(3, -2, 3);
		match.volleyBall.rigidbody.velocity = new Vector3(1, -1, 1);

		Engine.Frame();

		Assert.Equal(new Vector3(0, 1, -10), match.volleyBall.transform.position);
		Assert.Equal(Vector3.zero, match.volleyBall.rigidbody.velocity);
	}

	[Fact]
	public void TheTrailGrowsToItsLengthAfterAHitAndFadesAfterALanding()
	{
		Match match = StartMatch(1);
		// A device rated 1, set once the scene's first Awake has rated this one.
		GlobalDefine.PhoneLevel = 1;
		Type("wait 1.5");
		VolleyBall ball = match.volleyBall;
		TrailRenderer trail = ball.GetComponent<TrailRenderer>();
		ball.setVisible(true);
		ball.transform.position = new Vector3(0, 3, -4);

		// After a hit, each update sets the trail time to four times the value passed: 0.05 gives
		// 0.2 and 0.1 gives 0.4.
		ball.clickOutByHand(new Vector3(0, 2, -1));
		ball.updateTraiTime(0.05f);
		Assert.Equal(0.2f, trail.time, 3);
		ball.updateTraiTime(0.1f);
		Assert.Equal(0.4f, trail.time, 3);

		// The ball lands within the next two seconds; red gets the point and the trail time drops
		// to 0.
		Type("wait 2");
		Assert.Equal(1, match.redTeam.getScore());
		Assert.Equal(0f, trail.time, 3);
	}

	[Fact]
	public void AHiddenBallScoresNothing()
	{
		Match match = Rally(1);
		// setVisible is not called here, so the ball stays hidden and its landing is ignored.
		match.volleyBall.transform.position = new Vector3(1, 0.5f, -4);
		match.volleyBall.rigidbody.velocity = new Vector3(0, -3, 0);

		Type("wait 0.5");

		Assert.Equal(0, match.redTeam.getScore() + match.blueTeam.getScore());
	}

	[Theory]
	[InlineData(0, 0, 0.5f, 0.7f)]
	[InlineData(1, 2, 0.5f, 0.635f)]
	[InlineData(0, 0, 0.01f, 1f)]
	[InlineData(0, 0, 2f, 0.6f)]
	public void AttackProWeighsBoostedAttackAgainstBoostedDefense(int attackLevel, int defenseLevel, float halfRangeRatio, float expected)
	{
		// Level 20: the opponents have attack and defense 70, the user's players 50.
		StartMatch(20);
		// Blue's player attacks red's, and operate levels 1 and 2 boost the players' values. The
		// cases: unboosted at half range 0.5 gives 0.7, attack boosted 1 against defense boosted 2
		// gives 0.635, and a half range of 0.01 gives 1 while 2 gives 0.6.
		Player attacker = Get<Player>("PlayerB1");
		Player defender = Get<Player>("PlayerR1");
		attacker.setOperateLevel(attackLevel);
		defender.setOperateLevel(defenseLevel);

		Assert.Equal(expected, Player.getAttackPro(attacker, defender, halfRangeRatio, false), 3);
		// With the last argument false, the boosts are left in place.
		Assert.Equal(attackLevel, attacker.getOperateLevel());
	}

	[Fact]
	public void AttackProClampsAWeakAttackToZeroAndClearsTheBoostsWhenAsked()
	{
		StartMatch(20);
		Player attacker = Get<Player>("PlayerR2");
		Player defender = Get<Player>("PlayerB2");
		attacker.setOperateLevel(2);
		defender.setOperateLevel(1);

		// 50 * 1.2 against 70 * 1.05.
		Assert.Equal(0.365f, Player.getAttackPro(attacker, defender, 0.5f, false), 3);
		// The same pair at half range 0.1 falls below zero and is clamped to 0. Passing true
		// resets both operate levels to 0.
		Assert.Equal(0f, Player.getAttackPro(attacker, defender, 0.1f, true));
		Assert.Equal(0, attacker.getOperateLevel());
		Assert.Equal(0, defender.getOperateLevel());
	}
}
