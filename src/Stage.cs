/*
 * Links GameUI and Match for a scene: Start plays two sounds when PhoneLevel is above 0 and sets
 * the time scale to 1, and pauseGame sets it to 0. Restart runs in two steps: the tween begin
 * zeroes score and round, and the tween end hides myFail.
 */
using UnityEngine;

public class Stage : MonoBehaviour
{
	public GameUI gameUI;

	public Match match;

	private void Awake()
	{
	}

	private void Start()
	{
		if (Audio.instance && GlobalDefine.PhoneLevel > 0)
		{
			Audio.instance.playSound(Audio.STATE_AUDIO_NAME.PLAY_GAME_BACK);
			Audio.instance.playSound(Audio.STATE_AUDIO_NAME.BACKGROUND);
		}
		Time.timeScale = 1f;
	}

	private void Update()
	{
	}

	public void pauseGame()
	{
		Time.timeScale = 0f;
	}

	public void restartGameTweenBegin()
	{
		Debug.Log("restartTimeBegin:" + Time.time + " rTime:" + Time.realtimeSinceStartup);
		match.restartMatchTweenBegin();
		gameUI.updateScore(0, 0);
		gameUI.updateRound(0, 0);
	}

	public void restartGameTweenEnd()
	{
		match.restartMatchTweenEnd();
		gameUI.myFail.gameObject.SetActive(false);
	}

	public void resumeGame()
	{
		match.resumeMatch();
	}
}
