using UnityEngine;
using Xunit;

/// <summary>
/// EnergyCT: spending and adding, the stored value and offline time at start, the refill while
/// playing, the diamond price of a refill and saving on pause and quit.
/// </summary>
public class EnergyTests : GameTest
{
	[Theory]
	[InlineData(15f, 5f, true, 10f)]
	[InlineData(5f, 5f, true, 0f)]
	[InlineData(3f, 5f, false, 3f)]
	[InlineData(5f, 0f, false, 5f)]
	[InlineData(5f, -1f, false, 5f)]
	public void UseEnergySpendsOnlyWhatIsHeld(float held, float cost, bool spent, float left)
	{
		EnergyCT.currentEnergyNum = held;

		Assert.Equal(spent, EnergyCT.useEnergy(cost));
		Assert.Equal(left, EnergyCT.currentEnergyNum);
	}

	[Theory]
	[InlineData(14.5f, 1f, true, 15f)]
	[InlineData(10f, 1f, true, 11f)]
	[InlineData(14f, 2f, false, 14f)]
	[InlineData(10f, 0f, false, 10f)]
	public void AddOneEnergyTakesWhatStaysUnderOneAboveMaxAndCaps(float held, float added, bool taken, float after)
	{
		EnergyCT.currentEnergyNum = held;

		Assert.Equal(taken, EnergyCT.addOneEnergy(added));
		Assert.Equal(after, EnergyCT.currentEnergyNum);
	}

	[Theory]
	[InlineData(10f, 12f)]
	[InlineData(14f, 15f)]
	public void AddedEnergyIsCappedAtMax(float held, float after)
	{
		EnergyCT.currentEnergyNum = held;

		EnergyCT.AddEneray(2);

		Assert.Equal(after, EnergyCT.currentEnergyNum);
	}

	[Theory]
	[InlineData(-1f, 0L, 15f)]
	[InlineData(10f, 0L, 10f)]
	[InlineData(10f, 900L, 13f)]
	[InlineData(14f, 900L, 15f)]
	[InlineData(15f, 900L, 15f)]
	public void StartLoadsTheStoredEnergyAndAddsOfflineTime(float stored, long offlineSeconds, float expected)
	{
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

		Engine.Run(15.5f);
		Assert.Equal(14.85f, EnergyCT.currentEnergyNum, 2);
		Assert.Equal("00:44", Text("EnergyBar/EnergyTime"));

		Engine.Run(50);
		Assert.Equal("", Text("EnergyBar/EnergyTime"));
		Assert.Equal("15/15", Text("EnergyBar/EnergyNum"));
		Assert.InRange(EnergyCT.currentEnergyNum, 14.999f, EnergyCT.maxEnergy);
		// Full energy is not for sale.
		Type("click EnergyPlus");
		Assert.False(Shown("MainButtonClick/ConfirmBuy"));
	}

	[Theory]
	[InlineData(12.4f, 10f, true, 7f)]
	[InlineData(13.5f, 10f, true, 8f)]
	[InlineData(12.4f, 2f, false, 2f)]
	[InlineData(15f, 10f, false, 10f)]
	public void ARefillCostsADiamondPerMissingPointAndOneMore(float held, float diamonds, bool offered, float diamondsAfter)
	{
		EnergyCT.currentEnergyNum = held;
		PlayingData.saveMyDiamond(diamonds);
		Engine.LoadScene(SceneSwitch.mainMenu);

		Type("click EnergyPlus");
		Assert.Equal(offered, Shown("MainButtonClick/ConfirmBuy"));
		if (offered)
			Type("click YesButton");

		Assert.Equal(diamondsAfter, PlayingData.getMyDiamond());
		Assert.Equal(offered ? 15f : held, EnergyCT.currentEnergyNum, 2);
	}

	[Fact]
	public void NoClosesTheOfferWithoutBuying()
	{
		EnergyCT.currentEnergyNum = 10;
		PlayingData.saveMyDiamond(10);
		Engine.LoadScene(SceneSwitch.chooseMenu);

		Type("click EnergyPlus", "click NoButton");

		Assert.False(Shown("ChooseMenuRoot/ConfirmBuy"));
		Assert.Equal(10f, PlayingData.getMyDiamond());
	}

	[Fact]
	public void PauseAndQuitSaveTheEnergyInMemoryButNeverTheUnloadedMark()
	{
		PlayerPrefs.SetFloat("energyNumber", 7);
		Engine.LoadScene(SceneSwitch.mainMenu);

		Engine.Broadcast("OnApplicationPause", true);
		Assert.Equal(7f, PlayerPrefs.GetFloat("energyNumber"));

		EnergyCT.useEnergy(2);
		Assert.Equal(7f, PlayerPrefs.GetFloat("energyNumber"));
		Type("quit");
		Assert.Equal(5f, PlayerPrefs.GetFloat("energyNumber"), 2);
	}
}
