using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes. In the loading scene it opens PlayingData.toScene as it starts. The first one
/// awake in a run rates the device (GlobalDefine.property).
/// </summary>
public class SceneSwitch : MonoBehaviour {
	public static string mainMenu = "MainMenu";
	public static string chooseMenu = "ChooseMenu";

	static bool deviceRated;

	void Awake () {
		if (!deviceRated) {
			GlobalDefine.property();
			deviceRated = true;
		}
	}

	void Start () {
		if (SceneManager.GetActiveScene().name == PlayingData.loadingScene) {
			// A match left while paused (Stage.pauseGame) does not freeze the next scene.
			Time.timeScale = 1;
			switchToScene(PlayingData.toScene);
		}
	}

	public void switchToScene (string name) {
		SceneManager.LoadScene(name);
	}
}
