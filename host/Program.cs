using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene named on the command line, then plays it from the commands read
/// on standard input until the input ends or the game quits.
/// </summary>
static class Program {
	static int Main(string[] args) {
		if (args.Length == 0 || Array.IndexOf(Scenes.names, args[0]) < 0) {
			Console.WriteLine("usage: dotnet run --project host -- MainMenu|ChooseMenu|Loading|Match [level]");
			return 1;
		}
		if (args[0] == "Match") {
			// What the missing level chooser sets before it opens the match.
			PlayingData.levelNumber = args.Length > 1 ? int.Parse(args[1]) : 0;
			int levels = PlayingData.playerPropertyData.Count;
			if (PlayingData.levelNumber < 0 || PlayingData.levelNumber >= levels) {
				Console.WriteLine("No level " + PlayingData.levelNumber + ": the levels are 0 to " + (levels - 1) + ".");
				return 1;
			}
			if (PlayingData.getChooseCountry() < 0) {
				Console.WriteLine("No country chosen yet: start ChooseMenu and click a CountryItem_N first.");
				return 1;
			}
		}
		Scenes.Register();
		Engine.LoadScene(args[0]);
		string line;
		while (!Commands.quit && !Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			if (Console.IsInputRedirected) {
				Console.WriteLine("> " + line);
			}
			Commands.Run(line);
		}
		if (!Commands.quit) {
			Commands.Run("quit");
		}
		return 0;
	}
}
