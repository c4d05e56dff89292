/*
 * Drives the main menu, the choose menu and a match through the host's typed commands ("wait",
 * "click", "swipe", "send") and reads back saved preferences, static fields, UI text and the
 * host's output. Each test sets up saved state first, then loads a scene, so the menus start from
 * those values. The tests cover energy, achievements, country and skin choice, purchases, ads,
 * dialogs, Android messages, the first-entered challenge and scene switching.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The menus as a user and the Android side drive them through the host: energy, achievements,
/// the country and skin choice, the store, the ads, the dialogs, analytics and the scene switches.
/// </summary>
public class MenuJobTests : GameTest
{
	/// <summary>
	/// Reads the saved coin total straight from the "myCoin" preference.
	/// </summary>
	static float Coins()
	{
		return PlayerPrefs.GetFloat("myCoin");
	}

	[Fact]
	public void EnergyRefillsOfflineAndOverTimeAndIsBoughtWithDiamonds()
	{
		PlayerPrefs.SetFloat("energyNumber", 10);
		PlayingData.saveMyDiamond(10);
		Engine.LoadScene(SceneSwitch.mainMenu);

		// The expected 12.1 and the "04:29" countdown are what the offline time reported from the
		// Android side plus 30.5 seconds of play must give, starting from 10. The bar shows only
		// the whole part of the energy against a cap of 15.
		Type("send Platform AddOffLineTime 600000", "wait 30.5");
		Assert.Equal(12.1f, EnergyCT.currentEnergyNum, 2);
		Assert.Equal("12/15", Text("EnergyBar/EnergyNum"));
		Assert.Equal("04:29", Text("EnergyBar/EnergyTime"));

		// Buying the refill fills the energy to the cap of 15, saves it, and takes 3 of the 10
		// diamonds.
		Type("click EnergyPlus", "click YesButton");
		Assert.Equal(15f, EnergyCT.currentEnergyNum);
		Assert.Equal(7f, PlayingData.getMyDiamond());
		Assert.Equal(15f, PlayerPrefs.GetFloat("energyNumber"));
	}

	[Fact]
	public void AchievementCountedInPlayIsListedAndCollected()
	{
		// Thick Skin I (row 12, chain 4) asks for 20 points to the opponent.
		for (int i = 0; i < 19; i++)
			PlayingData.setAchievementCount(4);
		// Scoring the one point in this match takes the count from 19 to the goal of 20.
		StartMatch(1);
		Type("wait 4", "swipe 0 200", "wait 6");
		Assert.Equal(20, PlayingData.getAchievementCount(4));

		Engine.LoadScene(SceneSwitch.mainMenu);
		Type("wait 0.1");
		string item = "AchieveGrid/12";
		// A reached goal lights the menu's TargetPoint marker.
		Assert.Equal("20/20", Text(item + "/Number"));
		Assert.True(Get<UISprite>("TargetPoint").enabled);

		// Collecting pays 100 coins and moves the chain on to row 43, whose goal of 200 is not
		// reached, so that row has no collect button.
		Engine.Send(Obj(item + "/CollectButton"), "OnClick");
		Type("wait 1");
		Assert.Equal(100f, Coins());
		Assert.Equal("Thick Skin II", Text("AchieveGrid/43/Name"));
		Assert.Equal("20/200", Text("AchieveGrid/43/Number"));
		Assert.False(Shown("AchieveGrid/43/CollectButton"));
	}

	[Fact]
	public void ChosenCountryAndSkinFillTheMenuAndDressTheTeam()
	{
		Engine.LoadScene(SceneSwitch.chooseMenu);
		// The swipe turns the model to 240 degrees. The arrows end on man skin index 1, whose
		// texture is "manSkin2", and picking country 2 fills the four property bars.
		Type("wait 0.1", "swipe 60 0", "click RightArrow", "click RightArrow", "click LeftArrow", "click CountryItem_2");

		Assert.Equal(240f, Obj("Person").transform.eulerAngles.y, 1);

		Assert.Equal(1, PlayingData.getManSkinNum());
		Assert.Equal("manSkin2", Get<SkinnedMeshRenderer>("Person/Man/skin").material.mainTexture.name);
		Assert.Equal(2, PlayingData.getChooseCountry());
		Assert.True(Shown("CountryItem_2/Chosen"));
		Assert.Equal(0.7f, Get<UISlider>("FourProperty/AttackGroup/ProgressBar").value, 3);
		Assert.Equal("80", Text("FourProperty/SpeedGroup/ProgressBar/Value"));

		// Picking another country clears the mark on the last one.
		Type("click CountryItem_3");
		Assert.False(Shown("CountryItem_2/Chosen"));
		Assert.Equal("japan", Get<SkinnedMeshRenderer>("Person/Woman/cloth").material.mainTexture.name);

		// The match scene reads the saved country and skin and dresses the players' flag and
		// textures with them.
		PlayingData.levelNumber = 0;
		Engine.LoadScene("Match");
		Type("wait 0.1");
		Assert.Equal("japan", Get<UISprite>("GameUI/MyTeamFlag").spriteName);
		Assert.Equal("manSkin2", Get<Player>("PlayerR2").manSkinObj.material.mainTexture.name);
		Assert.Equal("japan", Get<Player>("PlayerR2").womanClothObj.material.mainTexture.name);
		Assert.NotNull(Get<Player>("PlayerB1").manClothObj.material.mainTexture);
	}

	[Fact]
	public void HostNeverReportsAPurchase()
	{
		Engine.LoadScene(SceneSwitch.mainMenu);
		string reported = null;
		Platform.Instance.RegisterOnPurchaseListener(sku => reported = sku);

		// Through the host, billing only prints "billing never pays", and a purchase message sent
		// afterwards reaches neither the registered listener nor the diamond total.
		Platform.Billing(7);
		Type("send Platform OnPurchaseSuccess gold_499");
		Assert.Contains("billing never pays", Output);
		Assert.Null(reported);
		Assert.Equal(0f, PlayingData.getMyDiamond());
	}

	[Fact]
	public void InterstitialGoesToTheAndroidSideAndTheRewardedVideoPaysWhenItsPanelCloses()
	{
		StartMatch(1);
		Type("wait 0.1");
		// Starting a match hands the interstitial to the Android side, which shows up only as a
		// line in the output.
		Assert.Contains("Android: ShowAdmobs()", Output);

		EnergyCT.currentEnergyNum = 10;
		Engine.LoadScene(SceneSwitch.mainMenu);
		// Clicking the video button only opens the reward panel; nothing is paid until the panel
		// is closed.
		Type("wait 0.1", "click VideoAds");
		Assert.True(Shown("RewardShowUI"));
		Assert.Equal(0f, PlayingData.getMyDiamond());

		Type("send VideoAds closeRewardUI", "wait 1");
		Assert.False(Shown("RewardShowUI"));
		Assert.Equal(2f, PlayingData.getMyDiamond());
		Assert.Equal(200f, Coins());
		// Closing the panel pays 2 diamonds, 200 coins and 2 energy. The one-decimal tolerance
		// allows for the energy that accrues over the wait.
		Assert.Equal(12f, EnergyCT.currentEnergyNum, 1);
	}

	[Fact]
	public void RateMoreGamesAndQuitDialogsGoOnCloseAndQuit()
	{
		// After a practice match the rate dialog goes on to the main menu, as the win's Continue.
		StartMatch(25);
		Type("wait 0.1", "send RateUI yesButtonClick", "wait 0.2");
		Assert.Equal(SceneSwitch.mainMenu, Engine.CurrentScene);

		// Opening the more-games list from the quit dialog hides that dialog and keeps the
		// portrait orientation. Closing the list brings the dialog back.
		Type("send MoreGames OpenQuitGame", "send MoreGames OpenMoreGamesFromQuit");
		Assert.True(Shown("MoreGamePanel"));
		Assert.False(Shown("QuitGamePanel"));
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);

		// Index 1 is the second record of the more-games list.
		Type("send MoreGames ClickUrl 1");
		Assert.Contains("OpenURL: https://example.com/sand-soccer", Output);

		Type("send MoreGames CloseMoreGames");
		Assert.True(Shown("QuitGamePanel"));
		Type("send QuitGamePanel noExitGameButton");
		Assert.False(Shown("QuitGamePanel"));

		Type("send MoreGames OpenQuitGame", "send QuitGamePanel exitGameButton");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void AndroidMessagesReachPlatform()
	{
		Engine.LoadScene(SceneSwitch.mainMenu);
		bool closed = false;
		Platform.Instance.RegisterFullScreenExitClosedListener(() => closed = true);

		// The string messages from the Android side set a static flag on Platform and call the
		// registered exit listener.
		Type("wait 0.1", "send Platform setVideoAdsNone", "send Platform HideFullScreenSmallFromAndroid");

		Assert.True(Platform.setVideoNone);
		Assert.True(closed);
	}

	[Fact]
	public void FirstEnteredChallengeIsRememberedForTheNextRun()
	{
		Engine.LoadScene(SceneSwitch.mainMenu);
		Type("wait 0.1");
		// With nothing saved, the first-entered challenge reads 1.
		Assert.Equal(1, FlurryMap.getFlurryFirstEnterLevel());

		FlurryMap.flurrySwitch(FlurryMap.flurryState.Challenge_firstenter, 3);
		// The value survives the reset, so it must be saved. After recording challenge 3, it reads
		// 4.
		Engine.Reset();
		Engine.LoadScene(SceneSwitch.mainMenu);
		Type("wait 0.1");

		Assert.Equal(4, FlurryMap.getFlurryFirstEnterLevel());
	}

	[Fact]
	public void PlayButtonSwapsThePanelsAndLoadingOpensTheChosenSceneKeepingOnePlatform()
	{
		Engine.LoadScene(SceneSwitch.mainMenu);
		Type("wait 0.1", "send PlayButton playClicked");
		Assert.False(Shown("MainPanel"));
		Assert.True(Shown("ChoosePanel"));

		// The loading scene opens whichever scene PlayingData.toScene names.
		PlayingData.toScene = SceneSwitch.chooseMenu;
		Type("send SceneSwitch switchToScene " + PlayingData.loadingScene, "wait 0.1");
		Assert.Equal(SceneSwitch.chooseMenu, Engine.CurrentScene);

		Type("send SceneSwitch switchToScene " + SceneSwitch.mainMenu, "wait 0.1");
		// Coming back to the main menu must not duplicate the host objects Platform and MoreGames.
		Assert.Single(Engine.AllObjects, go => go.name == "Platform");
		Assert.Single(Engine.AllObjects, go => go.name == "MoreGames");
	}
}
