using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The saved game, kept in PlayerPrefs, the data tables, and the choices that carry from one scene
/// to the next.
/// </summary>
public class PlayingData {
	/// <summary>
	/// One row a level: see Resources/playerProperty.txt.
	/// </summary>
	public static List<string> playerPropertyData = GamingData.FileCSV("playerProperty");
	public static List<string> countryList = GamingData.FileCSV("countryList");
	public static List<string> levelOrder = GamingData.FileCSV("levelOrder");
	/// <summary>
	/// Loaded by AchieveCT when still empty.
	/// </summary>
	public static List<string> achievementData = new List<string>();

	/// <summary>
	/// The level being played: 0..24 are the levels, above 24 the practice court.
	/// </summary>
	public static int levelNumber;
	/// <summary>
	/// The levelOrder row of the opponent on the practice court.
	/// </summary>
	public static int quickNumber;
	public static bool isChooseLevel;
	/// <summary>
	/// The scene the loading scene opens.
	/// </summary>
	public static string toScene = SceneSwitch.mainMenu;
	public static string loadingScene = "Loading";

	private static readonly string MY_COIN_KEY = "myCoin";
	private static readonly string MY_DIAMOND_KEY = "myDiamond";
	private static readonly string MAN_SKIN_KEY = "manSkinNum";
	private static readonly string WOMAN_SKIN_KEY = "womanSkinNum";
	private static readonly string HAIR_KEY = "hairNum";
	private static readonly string FASHION_CLOTH_KEY = "fashionCloth";
	private static readonly string CHOOSE_COUNTRY_KEY = "chooseCountry";
	private static readonly string PROPERTY_KEY = "propertyNum";
	private static readonly string TEACH_STATE_KEY = "teachState";
	private static readonly string ACHIEVEMENT_COUNT_KEY = "achievementCount";
	private static readonly string FINISH_LEVEL_KEY = "finishLevel";
	private static readonly string NOTIFICATION_KEY = "notification";
	private static readonly string STORE_TOOLS_KEY = "storeTools";
	private static readonly string SALE_DONE_KEY = "saleDone";
	/// <summary>
	/// Each of the eight property numbers before any is raised.
	/// </summary>
	private static readonly float DEFAULT_PROPERTY = 50;

	public static void addMyCoin(float coin) {
		PlayerPrefs.SetFloat(MY_COIN_KEY, PlayerPrefs.GetFloat(MY_COIN_KEY, 0) + coin);
	}

	public static float getMyDiamond() {
		return PlayerPrefs.GetFloat(MY_DIAMOND_KEY, 0);
	}

	public static void saveMyDiamond(float diamond) {
		PlayerPrefs.SetFloat(MY_DIAMOND_KEY, diamond);
	}

	public static void addMyDiamond(float diamond) {
		saveMyDiamond(getMyDiamond() + diamond);
	}

	/// <summary>
	/// 0..5, the index into the skin textures.
	/// </summary>
	public static int getManSkinNum() {
		return PlayerPrefs.GetInt(MAN_SKIN_KEY, 0);
	}

	public static int getWomanSkinNum() {
		return PlayerPrefs.GetInt(WOMAN_SKIN_KEY, 0);
	}

	public static void setSkinNum(int manSkinNum, int womanSkinNum) {
		PlayerPrefs.SetInt(MAN_SKIN_KEY, manSkinNum);
		PlayerPrefs.SetInt(WOMAN_SKIN_KEY, womanSkinNum);
	}

	/// <summary>
	/// 0..5, the index into the hair models.
	/// </summary>
	public static int getHairNum() {
		return PlayerPrefs.GetInt(HAIR_KEY, 0);
	}

	/// <summary>
	/// 0 for none, else the name of the cloth texture worn instead of the country's.
	/// </summary>
	public static int getFashionCloth() {
		return PlayerPrefs.GetInt(FASHION_CLOTH_KEY, 0);
	}

	/// <summary>
	/// The countryList row of the player's team; -1 until one is chosen.
	/// </summary>
	public static int getChooseCountry() {
		return PlayerPrefs.GetInt(CHOOSE_COUNTRY_KEY, -1);
	}

	public static void setChooseCountry(int country) {
		PlayerPrefs.SetInt(CHOOSE_COUNTRY_KEY, country);
	}

	/// <summary>
	/// Attack, defense, speed and accuracy of the player's team: 0/1, 2/3, 4/5, 6/7, the even one
	/// for the man and the odd one for the woman.
	/// </summary>
	public static float getPropertyNum(int index) {
		return PlayerPrefs.GetFloat(PROPERTY_KEY + index, DEFAULT_PROPERTY);
	}

	/// <summary>
	/// GameTeachState.NO_DO until saveTeachState marks the lesson done.
	/// </summary>
	public static int getTeachState(int index) {
		return PlayerPrefs.GetInt(TEACH_STATE_KEY + index, GameTeachState.NO_DO);
	}

	public static void saveTeachState(int index) {
		PlayerPrefs.SetInt(TEACH_STATE_KEY + index, GameTeachState.YES_DO);
	}

	/// <summary>
	/// How often the event of that achievement chain has happened.
	/// </summary>
	public static int getAchievementCount(int index) {
		return PlayerPrefs.GetInt(ACHIEVEMENT_COUNT_KEY + index, 0);
	}

	/// <summary>
	/// Counts one more of that chain's event.
	/// </summary>
	public static void setAchievementCount(int index) {
		PlayerPrefs.SetInt(ACHIEVEMENT_COUNT_KEY + index, getAchievementCount(index) + 1);
	}

	/// <summary>
	/// How many levels are finished: 0 until level 0 is won.
	/// </summary>
	public static int getFinishLevel() {
		return PlayerPrefs.GetInt(FINISH_LEVEL_KEY, 0);
	}

	public static void saveFinishLevel(int finishLevel) {
		PlayerPrefs.SetInt(FINISH_LEVEL_KEY, finishLevel);
	}

	/// <summary>
	/// 0 until the notifications have been set up once.
	/// </summary>
	public static int getNotification() {
		return PlayerPrefs.GetInt(NOTIFICATION_KEY, 0);
	}

	public static void saveNotification() {
		PlayerPrefs.SetInt(NOTIFICATION_KEY, 1);
	}

	/// <summary>
	/// Stores value for the store tool at index.
	/// </summary>
	public static void saveStoreTools(int value, int index) {
		PlayerPrefs.SetInt(STORE_TOOLS_KEY + index, value);
	}

	public static void saveSaleDone() {
		PlayerPrefs.SetInt(SALE_DONE_KEY, 1);
	}
}
