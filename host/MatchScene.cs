/*
 * Builds the match scene: Match and Stage point at each other, two teams of two players stand on
 * opposite halves, and there are a referee, a physics ball, ground colliders and the match
 * interface. Team halves are given by a sign, 1 for red and -1 for blue, and that sign sets each
 * player's z and facing. Every player model gets the same blank animation clips and named bones.
 * The interface is built after the teams and the ball, and Match keeps its touch-to-start label.
 */
using UnityEngine;

/// <summary>
/// The match: court, ball, referee, the red team (the user's, at z &gt; 0) and the blue team, and
/// the match interface with its pause, fail, win, round-end, no-energy and rate panels.
/// </summary>
static class MatchScene {
	/// <summary>
	/// The clip names each player model's Animation holds, each added by Make.clips as a blank
	/// one-second clip, so a player state can play any of them by name.
	/// </summary>
	static readonly string[] playerClips = {
		ServeBall.ANI_SERVEBALL, ReceiveBall.ANI_RECEIVEBALL, SpikeBall.ANI_SPIKE, BlockBall.ANI_BLOCK,
		Player.ani_run, Player.ani_digBall, Player.ani_setUp, IdleBreath.ANI_BREATH,
		IdleBreath.ANI_STANDBREATH, WaitOperation.JUMP_UP };

	public static void build() {
		Make.audio();
		Match match = Make.add<Match>(null, "Match");
		Stage stage = Make.add<Stage>(null, "Stage");
		stage.match = match;
		match.stage = stage;
		match.camera3D = Make.add<Camera>(null, "Camera3D");
		// At z = 13 the camera stands behind the red half, whose players wait at z = 6.
		match.camera3D.transform.position = new Vector3(0, 4f, 13f);
		match.manSkin = Make.textures("manSkin", 6);
		match.womanSkin = Make.textures("womanSkin", 6);

		match.redTeam = team("RedTeam", "PlayerR", 1);
		match.blueTeam = team("BlueTeam", "PlayerB", -1);

		match.referee = Make.add<Referee>(null, "Referee");
		match.referee.transform.position = new Vector3(-5f, 0, 0);
		// The referee's four clips live on its child object, not on the Referee object itself.
		Make.clips(Make.child(match.referee.gameObject, "caipan"),
			Referee.liftLeftHand, Referee.liftRightHand, Referee.lookLeft, Referee.lookRight);

		match.volleyBall = Make.add<VolleyBall>(null, "VolleyBall");
		GameObject ball = match.volleyBall.gameObject;
		ball.AddComponent<Rigidbody>();
		// The collider's radius comes from VolleyBall.BALL_RADIS, so the ball's size is set in one
		// place.
		ball.AddComponent<SphereCollider>().radius = VolleyBall.BALL_RADIS;
		ball.AddComponent<TrailRenderer>();
		Make.add<MeshRenderer>(ball, "Model");
		// The shadow is a root object, not a child of the ball, so the ball's transform does not
		// carry it.
		match.volleyBall.shadow = Make.add<MeshRenderer>(null, "BallShadow").gameObject;

		// The sand, its top at y = 0, and the line under the net between the two halves.
		match.floor = ground("Floor", new Vector3(60f, 1f, 60f));
		// The divider is GROUND_WIDTH wide and 0.1 deep along z, centred on z = 0 between the two
		// halves.
		match.groundDivider = ground("GroundDivider", new Vector3(Consts.GROUND_WIDTH, 1f, 0.1f));

		stage.gameUI = gameUI(match, stage);
		Make.add<SDKManager>(null, "SDKManager");
		// Keeps the energy that a retry spends, as the menus' energy bar does, without showing it.
		Make.add<EnergyCT>(null, "Energy");
	}

	/// <summary>
	/// A box 1 high centred at y = -0.5 spans y = -1 to 0, which gives the floor height every
	/// position here uses.
	/// </summary>
	static GameObject ground(string name, Vector3 size) {
		BoxCollider box = Make.add<BoxCollider>(null, name);
		box.size = size;
		box.transform.position = new Vector3(0, -0.5f, 0);
		return box.gameObject;
	}

	/// <summary>
	/// A team and its players name1 and name2, at their waiting spots on the half of that sign.
	/// </summary>
	static Team team(string name, string playerName, int half) {
		Team team = Make.add<Team>(null, name);
		// With half = 1 the players wait at (-2, 0, 6) and (2, 0, 6); with half = -1 they wait at
		// z = -6.
		team.player1 = player(team, playerName + "1", new Vector3(-2f, 0, 6f * half));
		team.player2 = player(team, playerName + "2", new Vector3(2f, 0, 6f * half));
		return team;
	}

	/// <summary>
	/// A player with both models (man and woman, each with head and hand bones, skin and cloth)
	/// and the shadow that marks the controlled player.
	/// </summary>
	static Player player(Team team, string name, Vector3 position) {
		Player player = Make.add<Player>(team.gameObject, name);
		player.team = team;
		player.transform.position = position;
		// A player at z > 0 turns 180 degrees and faces -z toward the net; a player at z <= 0
		// keeps 0 and faces +z.
		player.transform.rotation = Quaternion.Euler(0, position.z > 0 ? 180f : 0, 0);
		// handX 0.3 puts the man's left finger at x = -0.3 and right at 0.3; -0.3 swaps these for
		// the woman.
		SkinnedMeshRenderer[] man = model(player, Player.MODEL_NAME_M, 0.3f);
		SkinnedMeshRenderer[] woman = model(player, Player.MODEL_NAME_F, -0.3f);
		// Each model returns skin at index 0 and cloth at index 1.
		player.manSkinObj = man[0];
		player.manClothObj = man[1];
		player.womanSkinObj = woman[0];
		player.womanClothObj = woman[1];
		player.shadow = Make.add<ShadowRotate>(player.gameObject, "Shadow").gameObject;
		return player;
	}

	static SkinnedMeshRenderer[] model(Player player, string name, float handX) {
		GameObject model = Make.child(player.gameObject, name);
		Make.clips(model, playerClips);
		// Bone positions are local to the model: the head is at 1.7 and both middle fingers are at
		// 1.4 high, 0.2 forward.
		Make.child(model, "Head_M", new Vector3(0, 1.7f, 0));
		Make.child(model, "MiddleFinger1_L", new Vector3(-handX, 1.4f, 0.2f));
		Make.child(model, "MiddleFinger1_R", new Vector3(handX, 1.4f, 0.2f));
		return new SkinnedMeshRenderer[] {
			Make.add<SkinnedMeshRenderer>(model, "skin"), Make.add<SkinnedMeshRenderer>(model, "cloth") };
	}

	static GameUI gameUI(Match match, Stage stage) {
		GameUI ui = Make.add<GameUI>(null, "GameUI");
		GameObject root = ui.gameObject;
		ui.stage = stage;
		ui.myScoreLabel = Make.label(root, "MyScore");
		ui.oppoScoreLabel = Make.label(root, "OppoScore");
		ui.myRoundLabel = Make.label(root, "MyRound");
		ui.oppoRoundLabel = Make.label(root, "OppoRound");
		ui.myTeamFlag = Make.sprite(root, "MyTeamFlag");
		ui.oppoTeamFlag = Make.sprite(root, "OppoTeamFlag");
		ui.myTeamCountryName = Make.label(root, "MyTeamName");
		ui.oppoTeamCountryName = Make.label(root, "OppoTeamName");
		// The swipe command looks for the first shown DragDetector, so this object is the one that
		// takes typed swipes in a match.
		ui.dragDetector = Make.add<DragDetector>(root, "DragDetector");
		ui.dragHint = Make.add<DragHint>(root, "DragHint");
		ui.dragHint.slider = Make.add<UISlider>(ui.dragHint.gameObject, "HitTiming");
		ui.dragHint.slider.gameObject.SetActive(false);
		ui.tipToChoose = Make.add<TipToChoose>(root, "TipToChoose");
		// Index 0 holds no object; 1 is the dig prompt and 2 the spike prompt, both hidden until
		// shown.
		ui.tipToChoose.tips = new GameObject[] { null, tip(root, "DigTip", "Swipe to dig"),
			tip(root, "SpikeTip", "Swipe to spike") };
		ui.tipToServe = Make.label(root, "TipToServe", "Swipe to serve").gameObject.AddComponent<TipToServe>();
		ui.tipToStart = Make.label(root, "TouchToStart", "Touch to start").gameObject.AddComponent<TouchToStart>();
		// Match and the interface share this one TouchToStart.
		match.touchToStart = ui.tipToStart;
		// The quit button below reuses this SceneSwitch.
		ui.sceneSwitch = Make.add<SceneSwitch>(null, "SceneSwitch");

		GameObject pausePanel = Make.panel(root, "PausePanel", false);
		ui.pausePanelUI = pausePanel;
		ui.pauseButton = Make.button(root, "PauseButton").AddComponent<PauseButton>();
		ui.pauseButton.gameObject.AddComponent<BoxCollider>();
		// The pause button's tween and the resume button's tween both target the pause panel;
		// resume.pauseGroupHide runs when the resume tween finishes.
		ui.pauseTweenPlay = Make.tween(ui.pauseButton.gameObject, pausePanel);
		ResumeButton resume = Make.button(pausePanel, "ResumeButton").AddComponent<ResumeButton>();
		resume.pausePanel = pausePanel;
		resume.stage = stage;
		ui.pauseHideTween = Make.tween(resume.gameObject, pausePanel);
		ui.pauseHideTween.onFinished = resume.pauseGroupHide;
		RestartButton restart = Make.button(pausePanel, "RestartButton").AddComponent<RestartButton>();
		restart.pausePanel = pausePanel;
		restart.stage = stage;
		restart.myUIPlayTween = Make.tween(restart.gameObject, pausePanel);
		restart.energyCost = Make.label(restart.gameObject, "EnergyCost");
		Make.button(pausePanel, "QuitButton").AddComponent<QuitButton>().sceneSwitch = ui.sceneSwitch;

		// Active at load, so that its Start gives RoundEndUI the flags, with nothing shown until its
		// tween plays.
		FailPanel fail = ui.myFail = Make.panel(root, "FailPanel", true).AddComponent<FailPanel>();
		// endPanel fills the fail panel's flags, scores, reward label and reward icons through its
		// out parameters, and returns the hidden button area.
		fail.buttonArea = endPanel(fail.gameObject, out fail.myTeamFlag, out fail.oppoTeamFlag, out fail.myScore,
			out fail.oppoScore, out fail.rewardNumber, out fail.coinReward, out fail.diamondReward);
		ui.failRetryButton = Make.button(fail.buttonArea, "RetryButton");
		ui.retryEnergyCost = Make.label(ui.failRetryButton, "RetryEnergyCost");
		ui.failMenuButton = Make.button(fail.buttonArea, "FailMenuButton");
		// Every child is hidden after building, so showsChild finds none shown and show leaves
		// FailPanel out until its tween plays.
		for (int i = 0; i < fail.transform.childCount; i++) {
			fail.transform.GetChild(i).gameObject.SetActive(false);
		}

		// Unlike the fail panel, the win panel itself is inactive at load.
		VectoryPanel win = ui.myVector = Make.panel(root, "VectoryPanel", false).AddComponent<VectoryPanel>();
		win.buttonArea = endPanel(win.gameObject, out win.myTeamFlag, out win.oppoTeamFlag, out win.myScore,
			out win.oppoScore, out win.rewardNumber, out win.coinReward, out win.diamondReward);
		ui.vectoryMenuButton = Make.button(win.buttonArea, "VectoryMenuButton");
		ui.vectoryContinueButton = Make.button(win.buttonArea, "ContinueButton");

		// RoundEndUI stays active while its panel is hidden.
		RoundEndUI roundEnd = Make.add<RoundEndUI>(root, "RoundEndUI");
		roundEnd.panel = Make.panel(roundEnd.gameObject, "RoundEndPanel", false);
		roundEnd.myTeamFlag = Make.sprite(roundEnd.panel, "MyTeamFlag");
		roundEnd.oppoTeamFlag = Make.sprite(roundEnd.panel, "OppoTeamFlag");
		roundEnd.myRoundLabel = Make.label(roundEnd.panel, "MyRound");
		roundEnd.oppoRoundLabel = Make.label(roundEnd.panel, "OppoRound");

		NoEnergyUI noEnergy = Make.add<NoEnergyUI>(root, "NoEnergyUI");
		noEnergy.back = Make.child(noEnergy.gameObject, "Back");
		noEnergy.myPanel = Make.panel(noEnergy.gameObject, "NoEnergyPanel", false);
		// The tween sits on NoEnergyUI and targets its hidden panel; Back stays active.
		Make.tween(noEnergy.gameObject, noEnergy.myPanel);

		// Hidden at load; the rate panel keeps a reference back to the interface.
		Make.panel(root, "RateUI", false).AddComponent<RateUICT>().myGameUI = ui;
		return ui;
	}

	/// <summary>
	/// A tutorial prompt, hidden until TipToChoose shows it.
	/// </summary>
	static GameObject tip(GameObject parent, string name, string text) {
		GameObject tip = Make.label(parent, name, text).gameObject;
		tip.SetActive(false);
		return tip;
	}

	/// <summary>
	/// The parts the fail and win panels share; returns the button area, closed at load.
	/// </summary>
	static GameObject endPanel(GameObject panel, out UISprite myFlag, out UISprite oppoFlag, out UILabel myScore,
		out UILabel oppoScore, out UILabel reward, out GameObject coin, out GameObject diamond) {
		// This tween and the button area's tween are built with no target.
		Make.tween(panel, null);
		myFlag = Make.sprite(panel, "MyTeamFlag");
		oppoFlag = Make.sprite(panel, "OppoTeamFlag");
		myScore = Make.label(panel, "MyScore");
		oppoScore = Make.label(panel, "OppoScore");
		reward = Make.label(panel, "RewardNumber");
		// Same sprite names as the main menu's flying coin and diamond icons.
		coin = Make.sprite(panel, "CoinReward", "2_gold").gameObject;
		diamond = Make.sprite(panel, "DiamondReward", "2_zuanshi").gameObject;
		// Hidden at load, with its own tween, so the buttons appear only once it is activated.
		GameObject buttonArea = Make.hidden(panel, "ButtonArea");
		Make.tween(buttonArea, null);
		return buttonArea;
	}
}
