using UnityEngine;

/// <summary>
/// The scene builder that the engine calls when a scene loads, by the game's scene names.
/// </summary>
public static class Scenes {
	public static readonly string[] names = { "MainMenu", "ChooseMenu", "Loading", "Match" };

	public static void Register() {
		Engine.SceneBuilder = build;
	}

	static void build(string name) {
		switch (name) {
		case "MainMenu":
			MainMenuScene.build();
			break;
		case "ChooseMenu":
			ChooseMenuScene.build();
			break;
		case "Loading":
			// Its SceneSwitch opens PlayingData.toScene as it starts.
			Make.add<SceneSwitch>(null, "SceneSwitch");
			break;
		case "Match":
			MatchScene.build();
			break;
		}
	}
}
