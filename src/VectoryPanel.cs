/*
 * Drives the victory panel for a finished match. Start sets the player's flag and picks an
 * opponent flag from the level order. show activates the panel, plays the win sound, fills in both
 * scores and the reward, credits that reward and starts the panel tween. Four and a half seconds
 * after show, checkButtonPos plays the button area's tween if that area is still inactive. The
 * reward is credited inside finishGame, so each call to show adds to the stored coins or diamonds
 * once.
 */
using UnityEngine;

public class VectoryPanel : MonoBehaviour {

	public UISprite myTeamFlag;
	public UISprite oppoTeamFlag;
	public GameObject buttonArea;
	public UILabel myScore;
	public UILabel oppoScore;
	public UILabel rewardNumber;
	public GameObject coinReward;
	public GameObject diamondReward;
	public GameObject root;

	// Use this for initialization
	void Start () 
	{
		// Every flag name is the first field of a list entry split on
		// GlobalDefine.Data_Little_Symbol, and the player's flag comes from the chosen country's
		// entry.
		myTeamFlag.spriteName = PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0];
		// From level 25 up the opponent entry is read at quickNumber, and below that at
		// levelNumber. In both branches, if that entry's first field equals the player's own
		// country, the entry at index 19 is used instead.
		if(PlayingData.levelNumber >= 25){
			if(PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[0].Equals(PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0])){
				oppoTeamFlag.spriteName = PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0];
			}else{
				oppoTeamFlag.spriteName = PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[0];
			}
		}else{
			
		
			if(PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[0].Equals(PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0])){
				oppoTeamFlag.spriteName = PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0];
			}else{
				oppoTeamFlag.spriteName = PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[0];
			}
		}

		
	}


	/// <summary>
	/// Writes the scores and the reward count with an x prefix, so 3 shows as x3. It then enables
	/// only the matching reward icon and adds the amount to PlayingData. The interstitial ad
	/// request is made before any of this.
	/// </summary>
	void finishGame(int myScoreNum, int oppoScoreNum, int rewardNumberText,bool isCoin)
	{
		SDKManager.instance.ShowInterstitial ();
		myScore.text = myScoreNum.ToString ();
		oppoScore.text = oppoScoreNum.ToString ();
		rewardNumber.text = "x" + rewardNumberText.ToString ();
		if(isCoin){
			coinReward.GetComponent<UISprite>().enabled = true;
			diamondReward.GetComponent<UISprite>().enabled = false;
			PlayingData.addMyCoin(rewardNumberText);
		}else{
			diamondReward.GetComponent<UISprite>().enabled = true;
			coinReward.GetComponent<UISprite>().enabled = false;
			PlayingData.addMyDiamond(rewardNumberText);
		}
	}

	public void show(int myScoreNum, int oppoScoreNum, int rewardNumberText,bool isCoin)
	{
		gameObject.SetActive(true);
		UIPlayTween tweenPlayer = gameObject.GetComponent<UIPlayTween>();
		if(Audio.instance)
		{
			Audio.instance.playSound(Audio.STATE_AUDIO_NAME.WIN);
		}
		finishGame(myScoreNum, oppoScoreNum, rewardNumberText, isCoin);
		tweenPlayer.Play(true);
		// Invoke runs on scaled time, so a changed Time.timeScale stretches or shortens this 4.5
		// second wait.
		Invoke("checkButtonPos",4.5f);
	}

	public void showCallBack()
	{
		Debug.Log("show call back.....");
	}
	void checkButtonPos()
	{
		// The button area's tween plays only while that area is inactive.
		if(buttonArea.active == false){
			UIPlayTween tweenPlayer = buttonArea.GetComponent<UIPlayTween>();
			tweenPlayer.Play(true);
		}
	}

	public void hideCallBack()
	{
	}
}
