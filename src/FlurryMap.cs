/*
 * Turns each flurryState value into an analytics event through Platform.FlurryLogEventMap. The
 * category constant is the first argument and the enum member's name is the second. Challenge
 * events also pass the level number as a string, while every other event passes an empty string.
 * The class also keeps the first-entered challenge level, stored in PlayerPrefs, and loads it in
 * Start.
 */
using UnityEngine;

public class FlurryMap : MonoBehaviour {	
	/// <summary>
	/// Each member's ToString() is sent as the event name, so renaming a member changes the name
	/// that gets reported.
	/// </summary>
	public enum flurryState
	{
		/// <summary>
		/// The guide events are logged under "Guide", except the three Guide_Game_ teaching steps,
		/// which are logged under "GuideGame".
		/// </summary>
		Guide_challenge,
		Guide_firstCome,
		Guide_quickGame,
		Guide_chooseCountry_1,//play
		Guide_chooseCountry_2,//Training
		Guide_chooseCountry_3,//store
		Guide_chooseCountry_4,//challenge
		
		Guide_LevelChoose,
		
		Guide_Game_serveTeach,
		Guide_Game_digTeach,
		Guide_Game_spikeTeach,
		
		/// <summary>
		/// The four quick-game difficulty events are logged under "Quick".
		/// </summary>
		Quick_easy,
		Quick_normal,
		Quick_difficult,
		Quick_legend,
		
		/// <summary>
		/// The two training events are logged under "Train".
		/// </summary>
		Train_male,
		Train_female,
		
		/// <summary>
		/// These five are the only events that carry the levelNumber argument.
		/// </summary>
		Challenge_firstwin,
		Challenge_firstenter,
		Challenge_enter,
		Challenge_win,
		Challenge_lose,
		
		/// <summary>
		/// Ten dress purchases, five haircut purchases, four stat purchases, and the time and
		/// power-bottle purchases are all logged under "Buy".
		/// </summary>
		Buy_dress_1,
		Buy_dress_2,
		Buy_dress_3,
		Buy_dress_4,
		Buy_dress_5,
		Buy_dress_6,
		Buy_dress_7,
		Buy_dress_8,
		Buy_dress_9,
		Buy_dress_10,
		Buy_haircut_1,
		Buy_haircut_2,
		Buy_haircut_3,
		Buy_haircut_4,
		Buy_haircut_5,
		Buy_attack,
		Buy_defense,
		Buy_speed,
		Buy_accurate,
		Buy_time,
		Buy_power_bottle,
		
		/// <summary>
		/// Logged under "Store". Store_power_buy is raised by EnergyCT when an energy refill is
		/// confirmed, with 0 as the level.
		/// </summary>
		Store_power_buy,
		Store_gold_buy1,
		Store_gold_buy2,
		Store_gold_buy3,
		Store_gold_buy4,
		Store_gold_buy5,
		Store_gold_buy6,
		Store_gem_buy1,
		Store_gem_buy2,
		Store_gem_buy3,
		Store_gem_buy4,
		Store_gem_buy5,
		Store_gem_buy6,
		
		Store_sale,
		
		/// <summary>
		/// The Main_ events are logged under "Main" and the Land_ events under "Land".
		/// </summary>
		Main_more_game,
		Main_daily_land,
		
		Land_land_game,
		Land_rate,		
	}
	
	/// <summary>
	/// Category names passed as the first argument to FlurryLogEventMap.
	/// </summary>
	const string guideKey="Guide";
	const string guideGameKey="GuideGame";
	const string quickKey="Quick";
	const string trainKey="Train";
	const string challengeKey="Challenge";
	const string buyKey="Buy";
	const string storeKey="Store";
	const string mainKey="Main";
	const string landKey="Land";
	const string testKey="Store_gold_buy";
	
	/// <summary>
	/// Holds the level expected for the next first entry into a challenge. It stays 0, the default
	/// for a static int, until Start or a Challenge_firstenter event sets it.
	/// </summary>
	static int flurryFirstEnter;
	/// <summary>
	/// The PlayerPrefs key under which flurryFirstEnter is stored.
	/// </summary>
	static string flurryFirstEnterKey="flurryFirstEnterKey";
	
	// Use this for initialization
	void Start () {
		// Defaults to 1 when nothing is stored. The value is loaded only when an instance of this
		// component runs Start.
		flurryFirstEnter=PlayerPrefs.GetInt(flurryFirstEnterKey,1);		
	}
	//返回第一次进入的关卡编号	
	public static int getFlurryFirstEnterLevel(){
		// Returns 0 if called before any Start or Challenge_firstenter has set the value.
		return flurryFirstEnter;
	}
	
	/// <summary>
	/// Only the Challenge_ cases use levelNumber; every other case ignores it.
	/// </summary>
	public static void flurrySwitch(flurryState switchState,int levelNumber)
	{
		// Every current member has a case. The switch has no default branch, so a new member
		// without its own case would log nothing.
		switch(switchState)
		{		
		case flurryState.Guide_challenge:
			// Events outside the challenge group pass string.Empty as the third argument.
			Platform.FlurryLogEventMap(guideKey,flurryState.Guide_challenge.ToString(),string.Empty);
			break;
		case flurryState.Guide_firstCome:
			Platform.FlurryLogEventMap(guideKey, flurryState.Guide_firstCome.ToString(),string.Empty);
			break;
		case flurryState.Guide_quickGame:
			Platform.FlurryLogEventMap(guideKey, flurryState.Guide_quickGame.ToString(),string.Empty);
			break;
		case flurryState.Guide_chooseCountry_1:
			Platform.FlurryLogEventMap(guideKey,flurryState.Guide_chooseCountry_1.ToString(),string.Empty);
			break;
		case flurryState.Guide_chooseCountry_2:
			Platform.FlurryLogEventMap(guideKey,flurryState.Guide_chooseCountry_2.ToString(),string.Empty);
			break;
		case flurryState.Guide_chooseCountry_3:
			Platform.FlurryLogEventMap(guideKey,flurryState.Guide_chooseCountry_3.ToString(),string.Empty);
			break;
		case flurryState.Guide_chooseCountry_4:
			Platform.FlurryLogEventMap(guideKey,flurryState.Guide_chooseCountry_4.ToString(),string.Empty);
			break;
		case flurryState.Guide_LevelChoose:
			Platform.FlurryLogEventMap(guideKey,flurryState.Guide_LevelChoose.ToString(),string.Empty);
			break;
		case flurryState.Guide_Game_serveTeach:
			// The teaching-step events use the separate "GuideGame" category instead of "Guide".
			Platform.FlurryLogEventMap(guideGameKey,flurryState.Guide_Game_serveTeach.ToString(),string.Empty);
			break;
		case flurryState.Guide_Game_digTeach:
			Platform.FlurryLogEventMap(guideGameKey,flurryState.Guide_Game_digTeach.ToString(),string.Empty);
			break;
		case flurryState.Guide_Game_spikeTeach:
			Platform.FlurryLogEventMap(guideGameKey,flurryState.Guide_Game_spikeTeach.ToString(),string.Empty);
			break;
			
		case flurryState.Quick_easy:
			// Quick-game events carry no level, only the difficulty in the event name.
			Platform.FlurryLogEventMap(quickKey,flurryState.Quick_easy.ToString(),string.Empty);
			break;
		case flurryState.Quick_normal:
			Platform.FlurryLogEventMap(quickKey,flurryState.Quick_normal.ToString(),string.Empty);
			break;
		case flurryState.Quick_difficult:
			Platform.FlurryLogEventMap(quickKey,flurryState.Quick_difficult.ToString(),string.Empty);
			break;
		case flurryState.Quick_legend:
			Platform.FlurryLogEventMap(quickKey,flurryState.Quick_legend.ToString(),string.Empty);
			break;
			
		case flurryState.Train_male:
			Platform.FlurryLogEventMap(trainKey,flurryState.Train_male.ToString(),string.Empty);
			break;
		case flurryState.Train_female:
			Platform.FlurryLogEventMap(trainKey,flurryState.Train_female.ToString(),string.Empty);
			break;
			
		case flurryState.Challenge_firstwin:
			// The level is sent in decimal text form, e.g. 7 becomes "7".
			Platform.FlurryLogEventMap(challengeKey,flurryState.Challenge_firstwin.ToString(),levelNumber.ToString());
			break;	
		case flurryState.Challenge_firstenter:
			Platform.FlurryLogEventMap(challengeKey,flurryState.Challenge_firstenter.ToString(),levelNumber.ToString());
			// Stores the following level, e.g. a first entry into level 3 stores 4. The value is
			// written at once, so it survives a restart.
			flurryFirstEnter=levelNumber+1;//设置为下一次第一次回来的关节
			PlayerPrefs.SetInt(flurryFirstEnterKey,flurryFirstEnter);
			break;
		case flurryState.Challenge_enter:
			// Challenge_enter logs only; unlike Challenge_firstenter, it does not change the
			// stored level.
			Platform.FlurryLogEventMap(challengeKey,flurryState.Challenge_enter.ToString(),levelNumber.ToString());
			break;
		case flurryState.Challenge_win:
			Platform.FlurryLogEventMap(challengeKey,flurryState.Challenge_win.ToString(),levelNumber.ToString());
			break;
		case flurryState.Challenge_lose:
			Platform.FlurryLogEventMap(challengeKey,flurryState.Challenge_lose.ToString(),levelNumber.ToString());
			break;
		
			
			
		case flurryState.Buy_dress_1:
			// Each dress purchase is its own event name under the shared "Buy" category.
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_1.ToString(),string.Empty);
			break;
		case flurryState.Buy_dress_2:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_2.ToString(),string.Empty);
			break;
		case flurryState.Buy_dress_3:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_3.ToString(),string.Empty);
			break;
		case flurryState.Buy_dress_4:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_4.ToString(),string.Empty);
			break;
		case flurryState.Buy_dress_5:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_5.ToString(),string.Empty);
			break;
		case flurryState.Buy_dress_6:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_6.ToString(),string.Empty);
			break;
		case flurryState.Buy_dress_7:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_7.ToString(),string.Empty);
			break;
		case flurryState.Buy_dress_8:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_8.ToString(),string.Empty);
			break;
		case flurryState.Buy_dress_9:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_9.ToString(), string.Empty);
			break;
		case flurryState.Buy_dress_10:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_dress_10.ToString(),string.Empty);
			break;
		case flurryState.Buy_haircut_1:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_haircut_1.ToString(),string.Empty);
			break;
		case flurryState.Buy_haircut_2:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_haircut_2.ToString(),string.Empty);
			break;
		case flurryState.Buy_haircut_3:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_haircut_3.ToString(),string.Empty);
			break;
		case flurryState.Buy_haircut_4:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_haircut_4.ToString(),string.Empty);
			break;
		case flurryState.Buy_haircut_5:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_haircut_5.ToString(),string.Empty);
			break;
		case flurryState.Buy_attack:
			// The stat-upgrade purchases follow the same "Buy" pattern with no level.
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_attack.ToString(),string.Empty);
			break;
		case flurryState.Buy_defense:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_defense.ToString(),string.Empty);
			break;
		case flurryState.Buy_speed:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_speed.ToString(),string.Empty);
			break;
		case flurryState.Buy_accurate:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_accurate.ToString(),string.Empty);
			break;
		case flurryState.Buy_time:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_time.ToString(),string.Empty);
			break;	
		case flurryState.Buy_power_bottle:
			Platform.FlurryLogEventMap(buyKey,flurryState.Buy_power_bottle.ToString(),string.Empty);
			break;	
		

		case flurryState.Store_power_buy:
			// This is the event EnergyCT sends just before it takes diamonds for a refill.
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_power_buy.ToString(),string.Empty);
			break;			
		case flurryState.Store_gold_buy1:
			// Each gold pack is logged as its own event name under "Store".
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gold_buy1.ToString(),string.Empty);
			break;
		case flurryState.Store_gold_buy2:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gold_buy2.ToString(),string.Empty);
			break;
		case flurryState.Store_gold_buy3:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gold_buy3.ToString(),string.Empty);
			break;
		case flurryState.Store_gold_buy4:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gold_buy4.ToString(),string.Empty);
			break;
		case flurryState.Store_gold_buy5:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gold_buy5.ToString(),string.Empty);
			break;
		case flurryState.Store_gold_buy6:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gold_buy6.ToString(),string.Empty);
			break;
		case flurryState.Store_gem_buy1:
			// Each gem pack is logged the same way, also under "Store".
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gem_buy1.ToString(),string.Empty);
			break;
		case flurryState.Store_gem_buy2:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gem_buy2.ToString(),string.Empty);
			break;
		case flurryState.Store_gem_buy3:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gem_buy3.ToString(),string.Empty);
			break;
		case flurryState.Store_gem_buy4:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gem_buy4.ToString(),string.Empty);
			break;
		case flurryState.Store_gem_buy5:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gem_buy5.ToString(),string.Empty);
			break;
		case flurryState.Store_gem_buy6:
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_gem_buy6.ToString(),string.Empty);
			break;
		case flurryState.Store_sale:
			// Store_sale is logged under "Store" like the pack purchases.
			Platform.FlurryLogEventMap(storeKey,flurryState.Store_sale.ToString(),string.Empty);
			break;
			
			
		case flurryState.Main_more_game:
			// Main-menu actions are logged under "Main".
			Platform.FlurryLogEventMap(mainKey,flurryState.Main_more_game.ToString(),string.Empty);
			break;
		case flurryState.Main_daily_land:
			Platform.FlurryLogEventMap(mainKey,flurryState.Main_daily_land.ToString(),string.Empty);
			break;
		case flurryState.Land_land_game:
			// The Land_ events are logged under the "Land" category.
			Platform.FlurryLogEventMap(landKey,flurryState.Land_land_game.ToString(),string.Empty);
			break;
		case flurryState.Land_rate:
			Platform.FlurryLogEventMap(landKey,flurryState.Land_rate.ToString(),string.Empty);
			break;					
		}
	}
}
