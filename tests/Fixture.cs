using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, a new saved game in its own folder and the game's
/// cross-scene statics as a fresh run has them; what the game prints is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string dataFolder = Path.Combine(Path.GetTempPath(), "volleyball-tests", Guid.NewGuid().ToString());
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataFolder);
		Engine.Reset();
		EnergyCT.currentEnergyNum = -1;
		Platform.offLineTimeEnergy = 0;
		Platform.setVideoNone = false;
		PlayingData.levelNumber = 0;
		PlayingData.quickNumber = 0;
		PlayingData.toScene = SceneSwitch.mainMenu;
		Console.SetOut(output);
	}

	protected string Output
	{
		get { return output.ToString(); }
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(dataFolder))
			Directory.Delete(dataFolder, true);
	}
}
