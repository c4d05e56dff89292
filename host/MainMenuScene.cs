/*
 * Builds the main menu scene as root objects, each wired by direct field references, so every
 * object another one needs is built before it. The sound player and SceneSwitch come first;
 * SceneSwitch is then handed to the play button. The flying coin and diamond icons and the
 * achievement row are made into prefabs through Engine.MakeAsset. The more-games icons and banners
 * are sized from the moreGames text asset.
 */
using UnityEngine;

/// <summary>
/// The main menu: the objects that live through the whole run (Platform, MoreGames, Audio), the
/// energy bar, the achievements list, the video reward and the more-games and quit dialogs.
/// </summary>
static class MainMenuScene {
	public static void build() {
		Make.audio();
		Make.add<Platform>(null, "Platform");
		Make.add<SDKManager>(null, "SDKManager");
		Make.add<FlurryMap>(null, "FlurryMap");
		SceneSwitch sceneSwitch = Make.add<SceneSwitch>(null, "SceneSwitch");

		// The main menu's panel with its play button, and the panel that the press shows instead.
		GameObject mainPanel = Make.panel(null, "MainPanel", true);
		// ChoosePanel is a root object, not a child of MainPanel, so hiding MainPanel does not
		// hide it through the hierarchy.
		PlayButton play = Make.button(mainPanel, "PlayButton").AddComponent<PlayButton>();
		play.mainMenu = mainPanel;
		play.chooseMenu = Make.panel(null, "ChoosePanel", false);
		play.sceneSwitch = sceneSwitch;

		MainButtonClick main = Make.add<MainButtonClick>(null, "MainButtonClick");
		main.targetPoint = Make.sprite(main.gameObject, "TargetPoint");
		// Disabled at load, so show skips it, since show prints only enabled sprites.
		main.targetPoint.enabled = false;
		main.myConfirmBuyCT = Make.confirmBuy(main.gameObject);
		Make.energyBar();

		Transform coins = Make.child(null, "Coins").transform;
		Transform diamonds = Make.child(null, "Diamonds").transform;
		MoneyFlyAction money = Make.add<MoneyFlyAction>(null, "MoneyFlyAction");
		money.icon = icon("2_gold");
		money.target = coins;
		// Both diamond flyers fly to the same Diamonds object, and this same array is later handed
		// to the video reward.
		DiamondFlyAction[] diamondFly = new DiamondFlyAction[2];
		for (int i = 0; i < 2; i++) {
			diamondFly[i] = Make.add<DiamondFlyAction>(null, "DiamondFly" + (i + 1));
			diamondFly[i].icon = icon("2_zuanshi");
			diamondFly[i].target = diamonds;
		}

		GameObject achievePanel = Make.panel(null, "AchievePanel", true);
		achievePanel.AddComponent<UIWidget>().width = 800;
		AchieveCT achieve = achievePanel.AddComponent<AchieveCT>();
		UIPanel scroll = Make.add<UIPanel>(achievePanel, "AchieveScroll");
		// The scroll area clips to 600 by 400, inside the 800-wide achievements panel.
		scroll.baseClipRegion = new Vector4(0, 0, 600, 400);
		scroll.gameObject.AddComponent<SetScrollViewSize>().parentGameObject = achievePanel;
		achieve.myGrid = Make.add<UIGrid>(scroll.gameObject, "AchieveGrid").gameObject;
		achieve.myPrefab = achieveItem();

		VideoAdsCT video = Make.sprite(null, "VideoAds").gameObject.AddComponent<VideoAdsCT>();
		video.gameObject.AddComponent<BoxCollider>();
		video.myTween = video.gameObject.AddComponent<TweenScale>();
		video.rewardShowUI = Make.panel(null, "RewardShowUI", false);
		video.diamondUI = Make.child(null, "DiamondUI");
		video.diaFLyAction = diamondFly;

		MoreGames moreGames = Make.add<MoreGames>(null, "MoreGames");
		moreGames.gameInfo = (TextAsset)Resources.Load("moreGames");
		// One entry per '|'-separated field: text "a|b|c" gives 3, so gameIcon1 to gameIcon3 and
		// gameBanner1 to gameBanner3. An empty text still splits into one field, giving one
		// texture of each.
		int games = moreGames.gameInfo.text.Split('|').Length;
		moreGames.icon_sprite = Make.textures("gameIcon", games);
		moreGames.big_sprite = Make.textures("gameBanner", games);
		moreGames.specialIdx = new int[] { 0 };
		// The more-games, quit and pop-ad panels are children of MoreGames and hidden at load, so
		// show lists none of them until one is activated.
		moreGames.moreGameObj = Make.panel(moreGames.gameObject, "MoreGamePanel", false);
		moreGames.quitGameObj = Make.panel(moreGames.gameObject, "QuitGamePanel", false);
		moreGames.quitGameObj.AddComponent<ExitUICT>();
		moreGames.popAdObj = Make.panel(moreGames.gameObject, "PopAd", false);
	}

	/// <summary>
	/// A flying coin or diamond, as a prefab.
	/// </summary>
	static GameObject icon(string spriteName) {
		GameObject icon = Make.sprite(null, "Icon", spriteName).gameObject;
		Engine.MakeAsset(icon);
		return icon;
	}

	/// <summary>
	/// The prefab of one achievement in the list.
	/// </summary>
	static GameObject achieveItem() {
		AchieveShow item = Make.sprite(null, "AchieveItem").gameObject.AddComponent<AchieveShow>();
		item.collectButton = Make.button(item.gameObject, "CollectButton");
		item.childName = Make.label(item.gameObject, "Name");
		item.childDescription = Make.label(item.gameObject, "Description");
		item.achieveNumber = Make.label(item.gameObject, "Number");
		item.rewardType = Make.sprite(item.gameObject, "RewardType");
		item.rewardNumber = Make.label(item.gameObject, "RewardNumber");
		// The row is built whole, with all its child widgets, before it becomes a prefab.
		Engine.MakeAsset(item.gameObject);
		return item.gameObject;
	}
}
