/*
 * Resume controls: playSound plays the button click, and pauseGroupHide hides the feature view and
 * the pause panel, then resumes the stage through the delay queue after 0.4 s.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour {

	public GameObject pausePanel;
	public PauseButton pauseButton;
	public Stage stage;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void playSound()
	{
		if(Audio.instance)
		Audio.instance.playSound(Audio.STATE_AUDIO_NAME.BUTTON);
	}
	
	public void pauseGroupHide()
	{
		Platform.HideFeatureView();
		
		if(pausePanel != null)
		{
			pausePanel.SetActiveRecursively(false);
		}
		
		float delay = 0.4f;
		
		Match.addDelayTask(
			delegate (System.Object o)
			{
				stage.resumeGame();
			},
			delay,
			true
		);
	}
}
