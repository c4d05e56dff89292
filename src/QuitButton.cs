/*
 * Quitting loads the loading scene, with the main menu as the next scene for levels above 24 and
 * the level choice menu otherwise.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour 
{
	public SceneSwitch sceneSwitch;
	public void quitPressed()
	{
		Platform.HideFeatureView();
		if(Audio.instance)
		Audio.instance.playSound(Audio.STATE_AUDIO_NAME.BUTTON);
		if(PlayingData.levelNumber > 24)
		{
			PlayingData.toScene = SceneSwitch.mainMenu;
		}
		else
		{
			PlayingData.toScene = SceneSwitch.chooseMenu;
		}
		sceneSwitch.switchToScene(PlayingData.loadingScene);
	}
}
