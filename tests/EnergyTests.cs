/*
 * Drives EnergyCT through its static energy value, the saved PlayerPrefs value under
 * "energyNumber" and Platform's offline seconds, then loads the menu scenes and reads the energy
 * bar's labels. Each test sets these statics before loading a scene, because the energy is read
 * when the scene starts. The fixture's -1 in currentEnergyNum marks energy that has not been
 * loaded yet.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// EnergyCT: spending and the cap on adding, the stored value and offline time at start, the
/// refill while playing, the refill offer in both menus and saving on pause and quit.
/// </summary>
public class EnergyTests : GameTest
{
	[Theory]
	[InlineData(5f, 5f, true, 0f)]
	[InlineData(3f, 5f, false, 3f)]
	[InlineData(5f, 0f, false, 5f)]
	public void UseEnergySpendsOnlyWhatIsHeld(float held, float cost, bool spent, float left)
	{
		// The cases: 5 held against a cost of 5 is spent and leaves 0, a cost of 5 with 3 held is
		// refused and keeps 3, and a cost of 0 reports false and keeps 5.
		EnergyCT.currentEnergyNum = held;

		Assert.Equal(spent, EnergyCT.useEnergy(cost));
		Assert.Equal(left, EnergyCT.currentEnergyNum);
	}

	[Fact]
	public void AddedEnergyIsCappedAtMax()
	{
		EnergyCT.currentEnergyNum = 14;

		// 14 plus 2 would make 16, and the result is cut to the cap of 15.
		EnergyCT.AddEneray(2);

		Assert.Equal(15f, EnergyCT.currentEnergyNum);
	}

	[Theory]
	[InlineData(-1f, 0L, 15f)]
	[InlineData(10f, 900L, 13f)]
	[InlineData(14f, 900L, 15f)]
	public void StartLoadsTheStoredEnergyAndAddsOfflineTime(float stored, long offlineSeconds, float expected)
	{
		// A stored value of -1 saves nothing, so the start finds no saved energy and fills to 15.
		// With 900 offline seconds at a point per 300, 10 becomes 13, and 14 would become 17,
		// which is capped at 15. The offline seconds are then used up to 0, and the label shows
		// the whole part over 15.
		if (stored >= 0)
			PlayerPrefs.SetFloat("energyNumber", stored);
		Platform.offLineTimeEnergy = offlineSeconds;
		Engine.LoadScene(SceneSwitch.mainMenu);

		Engine.Frame();

		Assert.Equal(expected, EnergyCT.currentEnergyNum, 3);
		Assert.Equal(0L, Platform.offLineTimeEnergy);
		Assert.Equal((int)expected + "/15", Text("EnergyBar/EnergyNum"));
	}

	[Fact]
	public void EnergyInMemoryOutlivesTheSceneAndIsNotReadAgain()
	{
		PlayerPrefs.SetFloat("energyNumber", 10);
		Engine.LoadScene(SceneSwitch.mainMenu);
		Engine.Frame();
		EnergyCT.useEnergy(4);

		// The saved value is still 10, so reading 6 after the scene change shows the energy stayed
		// in memory and was not read again. Two decimal places leave room for the refill during
		// the frames.
		Engine.LoadScene(SceneSwitch.chooseMenu);
		Engine.Frame();

		Assert.Equal(6f, EnergyCT.currentEnergyNum, 2);
		Assert.Equal("6/15", Text("EnergyBar/EnergyNum"));
	}

	[Fact]
	public void PlayRefillsAPointEveryFiveMinutesAndStopsAtFull()
	{
		EnergyCT.currentEnergyNum = 14.8f;
		PlayingData.saveMyDiamond(10);
		Engine.LoadScene(SceneSwitch.mainMenu);

		// At a point per 300 seconds, 15.5 seconds add about 0.05, giving 14.85. The missing 0.15
		// point is about 44.5 seconds, which the timer shows as 00:44.
		Engine.Run(15.5f);
		Assert.Equal(14.85f, EnergyCT.currentEnergyNum, 2);
		Assert.Equal("00:44", Text("EnergyBar/EnergyTime"));

		// Fifty more seconds pass the cap: the timer label empties and the count reads 15/15. The
		// value itself is only checked to within 0.001 of the cap.
		Engine.Run(50);
		Assert.Equal("", Text("EnergyBar/EnergyTime"));
		Assert.Equal("15/15", Text("EnergyBar/EnergyNum"));
		Assert.InRange(EnergyCT.currentEnergyNum, 14.999f, EnergyCT.maxEnergy);
		// Full energy is not for sale.
		Type("click EnergyPlus");
		Assert.False(Shown("MainButtonClick/ConfirmBuy"));
	}

	[Theory]
	[InlineData("MainMenu", 2f, "MainButtonClick/ConfirmBuy", false)]
	[InlineData("ChooseMenu", 10f, "ChooseMenuRoot/ConfirmBuy", true)]
	public void ARefillIsOfferedInEitherMenuToWhoeverHasTheDiamonds(string scene, float diamonds, string offer, bool offered)
	{
		EnergyCT.currentEnergyNum = 12.4f;
		// The same 12.4 energy gets a refill offer in the choose menu with 10 diamonds, but not in
		// the main menu with 2.
		PlayingData.saveMyDiamond(diamonds);
		Engine.LoadScene(scene);

		Type("click EnergyPlus");

		Assert.Equal(offered, Shown(offer));
	}

	[Fact]
	public void PauseAndQuitSaveTheEnergyInMemoryButNeverTheUnloadedMark()
	{
		PlayerPrefs.SetFloat("energyNumber", 7);
		Engine.LoadScene(SceneSwitch.mainMenu);

		// Pause writes the value held in memory, the 7 loaded at start, and not the fixture's -1.
		// Spending afterwards leaves the saved 7 alone until quit writes 5.
		Engine.Broadcast("OnApplicationPause", true);
		Assert.Equal(7f, PlayerPrefs.GetFloat("energyNumber"));

		EnergyCT.useEnergy(2);
		Assert.Equal(7f, PlayerPrefs.GetFloat("energyNumber"));
		Type("quit");
		Assert.Equal(5f, PlayerPrefs.GetFloat("energyNumber"), 2);
	}
}
