/*
 * Checks the rules under the main menu directly. These are how MoreGames parses its text asset
 * into title, description and link records, and how AchieveCT lists one row per chain and pays
 * collected rewards. They also cover how the skin arrows bound the choice and what
 * Platform.OnPurchaseSuccess credits for each SKU. The achievement tests seed counts and collected
 * rows in PlayerPrefs before the menu loads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules under the main menu: MoreGames' reading of its list, AchieveCT's chains of three and
/// what the store's purchase callback credits.
/// </summary>
public class MenuRuleTests : GameTest
{
	/// <summary>
	/// Records are split on '|' and need three lines each. A record with fewer lines is dropped and
	/// logged as "contents has error.", as in the second case. Empty records from doubled bars are
	/// skipped without that log, and a leading newline, as in the first case, still parses.
	/// </summary>
	[Theory]
	[InlineData("T1\nD1\nU1|\nT2\nD2\nU2", "T1 T2", "D1 D2", "U1 U2")]
	[InlineData("T1\nD1|T2\nD2\nU2", "T2", "D2", "U2")]
	[InlineData("||T1\nD1\nU1||", "T1", "D1", "U1")]
	public void MoreGamesReadsTitleDescriptionAndLinkPerRecord(string info, string titles, string descriptions, string links)
	{
		Engine.LoadScene(SceneSwitch.mainMenu);
		MoreGames games = Get<MoreGames>("MoreGames");
		games.gameInfo = new TextAsset(info);

		games.SetContents();

		string[] expected = titles.Split(' ');
		for (int i = 0; i < expected.Length; i++)
		{
			Assert.Equal(expected[i], games.GetMoreGameTitle(i));
			Assert.Equal(descriptions.Split(' ')[i], games.GetMoreGameDes(i));
			games.ClickUrl(i);
			// Trimming the trailing newline lets the check look only at the last line printed by
			// this click.
			Assert.EndsWith("OpenURL: " + links.Split(' ')[i], Output.TrimEnd('\n'));
		}
		// Asking past the last parsed record throws instead of returning a default.
		Assert.Throws<IndexOutOfRangeException>(() => games.GetMoreGameTitle(expected.Length));
		Assert.Equal(titles == "T2", Output.Contains("contents has error."));
	}

	/// <summary>
	/// The names of the achievement list's items, top to bottom.
	/// </summary>
	static string[] Listed()
	{
		// Sorts by height because the grid's child order need not match the order on screen.
		Transform grid = Obj("AchieveGrid").transform;
		return Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i))
			.OrderByDescending(item => item.localPosition.y).Select(item => item.name).ToArray();
	}

	static void Collected(params int[] rows)
	{
		foreach (int row in rows)
			PlayerPrefs.SetInt("achievementGetKey" + row, 1);
	}

	[Fact]
	public void EachChainListsItsFirstUncollectedRowReachedOnesFirst()
	{
		// Chain 1 (rows 3..5) has reached its first goal; chain 2 has rows 6 and 7 collected;
		// chain 3 is collected to the end; the others have not started.
		for (int i = 0; i < 5; i++)
			PlayingData.setAchievementCount(1);
		Collected(6, 7, 9, 10, 11);
		Engine.LoadScene(SceneSwitch.mainMenu);

		Engine.Frame();

		// Row 3 comes first because its goal is reached. Chain 3, which is collected to the end,
		// still shows its last row, 211, at the bottom.
		Assert.Equal(new[] { "3", "30", "38", "42", "45", "48", "51", "211" }, Listed());
		Assert.True(Shown("AchieveGrid/3/CollectButton"));
		Assert.False(Shown("AchieveGrid/38/CollectButton"));
		Assert.Equal("5/5", Text("AchieveGrid/3/Number"));
		Assert.Equal("Spiker III", Text("AchieveGrid/38/Name"));
		// Items stretch to 98 percent of the list's width, which is the panel's.
		Assert.Equal(784, Get<UISprite>("AchieveGrid/38").width);
		Assert.True(Get<UISprite>("TargetPoint").enabled);
	}

	[Fact]
	public void CollectingWalksTheChainAndPaysEachRewardOnce()
	{
		// 100 points meet every goal in rows 3, 4 and 5, so each row can be collected in turn as
		// the chain moves on.
		for (int i = 0; i < 100; i++)
			PlayingData.setAchievementCount(1);
		Engine.LoadScene(SceneSwitch.mainMenu);
		Engine.Frame();

		Engine.Send(Obj("AchieveGrid/3/CollectButton"), "OnClick");
		Assert.Equal("Regular II", Text("AchieveGrid/4/Name"));
		Engine.Send(Obj("AchieveGrid/4/CollectButton"), "OnClick");
		Assert.Equal("2_zuanshi", Get<UISprite>("AchieveGrid/5/RewardType").spriteName);
		Engine.Send(Obj("AchieveGrid/5/CollectButton"), "OnClick");

		// The three rewards together come to 600 coins and 10 diamonds. A second collection would
		// add more, so the totals show each reward was paid once.
		Assert.Equal(600f, PlayerPrefs.GetFloat("myCoin"));
		Assert.Equal(10f, PlayingData.getMyDiamond());
		Assert.False(Shown("AchieveGrid/205/CollectButton"));
		// When the chain is done, row 205 takes its place, without a button and at the bottom of
		// the list.
		Assert.Equal("205", Listed().Last());
		Assert.Equal(new[] { 1, 1, 1 }, new[] { 3, 4, 5 }.Select(row => PlayerPrefs.GetInt("achievementGetKey" + row)));
	}

	[Fact]
	public void SkinArrowsStopAtTheEndsOfTheSixSkins()
	{
		Engine.LoadScene(SceneSwitch.chooseMenu);
		Type("wait 0.1");
		Assert.False(Shown("LeftArrow"));

		// Six skins are numbered 0 to 5, so five clicks reach the last one, and its texture is
		// named with the number plus one.
		for (int i = 0; i < 5; i++)
			Type("click RightArrow");

		Assert.False(Shown("RightArrow"));
		Assert.True(Shown("LeftArrow"));
		Assert.Equal(5, PlayingData.getWomanSkinNum());
		Assert.Equal("womanSkin6", Get<SkinnedMeshRenderer>("Person/Woman/skin").material.mainTexture.name);
	}

	[Fact]
	public void AChosenCountryHidesTheSkinArrows()
	{
		PlayingData.setChooseCountry(1);
		Engine.LoadScene(SceneSwitch.chooseMenu);

		Type("wait 0.1");

		Assert.False(Shown("LeftArrow"));
		Assert.False(Shown("RightArrow"));
	}

	[Theory]
	[InlineData("coin_499", 13000f, 0f)]
	[InlineData("gold_9999", 0f, 3500f)]
	[InlineData("coin_5", 0f, 0f)]
	public void PurchaseCallbackCreditsWhatTheSkuSells(string sku, float coins, float diamonds)
	{
		Engine.LoadScene(SceneSwitch.mainMenu);

		Platform.Instance.OnPurchaseSuccess(sku);

		Assert.Equal(coins, PlayerPrefs.GetFloat("myCoin"));
		Assert.Equal(diamonds, PlayingData.getMyDiamond());
	}
}
