using UnityEngine;
using Xunit;

/// <summary>
/// The match as a user plays it through the host: to a win by the user's own hits, a receive in
/// the bar's green that the partner spikes, a set for a partner far back, and to a loss, the
/// first-match lessons, pause, resume, restart and leave, with the branches under pausing and
/// restarting.
/// </summary>
public class MatchJobTests : GameTest
{
	[Fact]
	public void UserServesDigsAndSpikesToTheWinAndItsReward()
	{
		Match match = StartMatch(0);
		const string bar = "GameUI/DragHint/HitTiming";
		float cameraZ = float.MaxValue;

		// In the first match the computer only sends the ball back, so each point is the user's: a
		// touch tosses the serve, then each hit is swiped once its timing bar is half full, the serve
		// and the spike up, the dig between them down.
		bool up = true;
		while (Time.time < 90 && !Shown("GameUI/VectoryPanel") && !Shown("GameUI/FailPanel/ButtonArea"))
		{
			cameraZ = Mathf.Min(cameraZ, match.camera3D.transform.position.z);
			if (Shown(bar) && Get<UISlider>(bar).value >= 0.5f)
			{
				Type(up ? "swipe 0 150" : "swipe 0 -150");
				up = !up;
				while (Shown(bar))
					Engine.Frame();
			}
			else if (Shown("GameUI/TouchToStart"))
			{
				Type("swipe 0 200");
				up = true;
			}
			else
				Engine.Frame();
		}
		Type("wait 5");

		Assert.True(Shown("GameUI/VectoryPanel/ButtonArea"));
		Assert.Equal("3", Text("GameUI/MyScore"));
		Assert.Equal("0", Text("GameUI/OppoScore"));
		Assert.Equal("x100", Text("GameUI/VectoryPanel/RewardNumber"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("myCoin"));
		// The camera follows the user's player, but never nearer the net than 3.5 plus its offset.
		Assert.InRange(cameraZ, 10.5f, 13f);
	}

	[Fact]
	public void ReceiveInTheGreenIsSpikedByThePartner()
	{
		Match match = StartMatch(1);
		const string bar = "GameUI/DragHint/HitTiming";
		Player receiver = match.redTeam.getPlayer(Player.PlayerRole.MainPlayer);
		Player partner = match.redTeam.getFriendPlayer(receiver);

		// The user serves at half the bar and waits for the return, swiped down at 0.85 or more.
		while (Time.time < 60 && !(Shown(bar) && receiver.getPlayerState() == PlayerStates.RecevieBall && Get<UISlider>(bar).value >= 0.85f))
		{
			if (Shown(bar) && receiver.getPlayerState() == PlayerStates.ServeBall && Get<UISlider>(bar).value >= 0.5f)
			{
				Type("swipe 0 150");
				while (Shown(bar))
					Engine.Frame();
			}
			else if (Shown("GameUI/TouchToStart"))
				Type("swipe 0 200");
			else
				Engine.Frame();
		}
		Type("swipe 0 -150");
		string score = Text("GameUI/MyScore"), oppoScore = Text("GameUI/OppoScore");

		bool spiked = false, setUp = false;
		for (int i = 0; i < 600 && Text("GameUI/MyScore") == score && Text("GameUI/OppoScore") == oppoScore; i++)
		{
			Engine.Frame();
			spiked |= partner.getPlayerState() == PlayerStates.SpikeBall;
			setUp |= partner.getPlayerState() == PlayerStates.SetUpBall;
		}
		Assert.True(spiked);
		Assert.False(setUp);
		Assert.Equal(oppoScore, Text("GameUI/OppoScore"));
	}

	[Fact]
	public void ASetForAPartnerFarBackStaysOnTheSettersSide()
	{
		Match match = StartMatch(1);
		Type("wait 0.1");
		Player r1 = match.redTeam.getPlayer(Player.PlayerRole.MainPlayer);
		Player[] reds = { r1, match.redTeam.getFriendPlayer(r1) };

		// The user serves at half the bar and digs the return down at half the bar, so that one
		// player sets.
		const string bar = "GameUI/DragHint/HitTiming";
		Player setter = null;
		while (Time.time < 60 && setter == null)
		{
			if (Shown(bar) && Get<UISlider>(bar).value >= 0.5f)
			{
				Type(reds[0].getPlayerState() == PlayerStates.ServeBall || reds[1].getPlayerState() == PlayerStates.ServeBall ? "swipe 0 150" : "swipe 0 -150");
				while (Shown(bar))
					Engine.Frame();
			}
			else if (Shown("GameUI/TouchToStart"))
				Type("swipe 0 200");
			else
				Engine.Frame();
			setter = System.Array.Find(reds, p => p.getPlayerState() == PlayerStates.SetUpBall);
		}
		// Its partner stays at the back line while the dig comes down to the setter.
		Player partner = setter.getFriendPlayer();
		partner.enabled = false;
		partner.transform.position = new Vector3(partner.transform.position.x, 0, 7.5f);
		Rigidbody ball = match.volleyBall.rigidbody;
		for (bool fell = false; !fell || ball.velocity.y <= 0; Engine.Frame())
			fell |= ball.velocity.y < 0;

		float ballZ = float.MaxValue;
		for (int i = 0; i < 120 && ball.position.y > 0.5f; i++, Engine.Frame())
			ballZ = Mathf.Min(ballZ, ball.position.z);
		Assert.InRange(ballZ, 0f, 8f);
	}

	[Fact]
	public void MatchPlaysToItsEndAndPaysTheLoser()
	{
		PlayingData.saveFinishLevel(1);
		Match match = StartMatch(1);

		// Each rally starts with a touch; the user never hits, so the opponent takes every point.
		for (int i = 0; i < 20 && match.getMatchState() != Match.MatchState.MatchIsOver; i++)
			Type("wait 4", "swipe 0 200");
		Type("wait 2");

		Assert.True(Shown("GameUI/FailPanel/ButtonArea"));
		Assert.Equal("5", Text("GameUI/OppoScore"));
		Assert.Equal("1", Text("GameUI/OppoRound"));
		Assert.Equal("x20", Text("GameUI/FailPanel/RewardNumber"));
		Assert.Equal(20f, PlayerPrefs.GetFloat("myCoin"));
		Assert.Equal(1, PlayingData.getAchievementCount(1));

		Type("click RetryButton", "wait 0.5");
		Assert.False(Shown("GameUI/FailPanel"));
		Assert.Equal("0", Text("GameUI/OppoRound"));
		Assert.Equal(14f, EnergyCT.currentEnergyNum, 2);
	}

	[Fact]
	public void FirstMatchTeachesTheServe()
	{
		StartMatch(0);

		Type("wait 4", "swipe 0 200", "wait 0.5");
		Assert.True(Shown("GameUI/TipToServe"));
		Type("swipe 0 200", "wait 0.5");

		Assert.Equal(GameTeachState.YES_DO, PlayingData.getTeachState(0));
		Assert.False(Shown("GameUI/TipToServe"));
		// The opponent's return comes with the lesson on digging.
		Assert.True(ShowsWithin(6, "GameUI/DigTip"));
	}

	[Fact]
	public void PauseResumeRestartForEnergyAndLeaveForTheLevelChooser()
	{
		StartMatch(1);
		Type("wait 4", "swipe 0 200", "wait 6");
		Assert.Equal("1", Text("GameUI/OppoScore"));

		Type("click PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("GameUI/PausePanel"));
		Type("click ResumeButton", "wait 0.5");
		Assert.False(Shown("GameUI/PausePanel"));
		Assert.Equal(1f, Time.timeScale);

		Type("click PauseButton", "send RestartButton restartGameTweenBegin", "send RestartButton restartGameTweenEnd", "wait 0.5");
		Assert.Equal("0", Text("GameUI/OppoScore"));
		Assert.False(Shown("GameUI/PausePanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(14f, PlayerPrefs.GetFloat("energyNumber"), 2);

		Type("click PauseButton", "send QuitButton quitPressed", "wait 0.2");
		Assert.Equal(SceneSwitch.chooseMenu, Engine.CurrentScene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ResumeWaitsAfterThePanelHidesAndEscapeOrTheBackgroundPause()
	{
		StartMatch(1);
		Type("wait 2", "click PauseButton", "key Escape", "wait 0.3");
		Assert.False(Shown("GameUI/PausePanel"));
		Assert.Equal(0f, Time.timeScale);
		Type("wait 0.2");
		Assert.Equal(1f, Time.timeScale);

		Type("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("GameUI/PausePanel"));

		Type("click ResumeButton", "wait 0.5", "pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("GameUI/PausePanel"));
	}

	[Fact]
	public void RestartWithoutTheEnergyOffersNoRestart()
	{
		StartMatch(1);
		Type("wait 0.1");
		EnergyCT.currentEnergyNum = 0.5f;

		Type("click PauseButton", "send RestartButton restartGameTweenBegin");

		Assert.True(Shown("GameUI/NoEnergyUI/NoEnergyPanel"));
	}
}
