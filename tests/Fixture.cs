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
		Scenes.Register();
		Commands.quit = false;
		UnityEngine.Random.InitState(1);
		EnergyCT.currentEnergyNum = -1;
		Platform.offLineTimeEnergy = 0;
		Platform.setVideoNone = false;
		GlobalDefine.PhoneLevel = 0;
		PlayingData.levelNumber = 0;
		PlayingData.quickNumber = 0;
		PlayingData.toScene = SceneSwitch.mainMenu;
		Console.SetOut(output);
	}

	protected string Output
	{
		get { return output.ToString(); }
	}

	/// <summary>
	/// Types the lines as a user does at the host's prompt.
	/// </summary>
	protected static void Type(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run(line);
	}

	/// <summary>
	/// A match of that level for a player who has chosen a country, as the level chooser opens it.
	/// </summary>
	protected static Match StartMatch(int level)
	{
		PlayingData.setChooseCountry(2);
		PlayingData.levelNumber = level;
		Engine.LoadScene("Match");
		return Get<Match>("Match");
	}

	/// <summary>
	/// Runs frames until the object at path shows, for at most seconds.
	/// </summary>
	protected static bool ShowsWithin(float seconds, string path)
	{
		for (int i = 0; i < seconds * 60 && !Shown(path); i++)
			Engine.Frame();
		return Shown(path);
	}

	/// <summary>
	/// The object at path: the first live object named by its first part, then children by name.
	/// </summary>
	protected static GameObject Obj(string path)
	{
		string[] names = path.Split('/');
		Transform found = Engine.Find(names[0]).transform;
		for (int i = 1; i < names.Length; i++)
			found = found.Find(names[i]);
		return found.gameObject;
	}

	protected static T Get<T>(string path)
	{
		return Obj(path).GetComponent<T>();
	}

	protected static bool Shown(string path)
	{
		return Obj(path).activeInHierarchy;
	}

	protected static string Text(string path)
	{
		return Get<UILabel>(path).text;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(dataFolder))
			Directory.Delete(dataFolder, true);
	}
}
