/*
 * Drives the defeat panel. Start picks the player's flag from the chosen country and the
 * opponent's flag from the level order, then copies both onto RoundEndUI. show activates the panel
 * and fills in the scores and the reward. It credits the reward and plays the panel's tween. After
 * 1.2 s it plays the button area's tween as well, if that area is inactive.
 */
using UnityEngine;

public class FailPanel : MonoBehaviour {
	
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
	void Start () {
		// The sprite name is the text before GlobalDefine.Data_Little_Symbol in the chosen
		// country's entry.
		myTeamFlag.spriteName = PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0];
		
		RoundEndUI.instance.myTeamFlag.spriteName = myTeamFlag.spriteName;
		
		//计算出OppoTeam
		if(PlayingData.levelNumber>=25){
			if(PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[0].Equals(PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0])){
				oppoTeamFlag.spriteName=PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0];
			}else{
				oppoTeamFlag.spriteName=PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[0];
			}
		}else{
			if(PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[0].Equals(PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0])){
				oppoTeamFlag.spriteName=PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0];
			}else{
				oppoTeamFlag.spriteName=PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[0];
			}
		}
		
		RoundEndUI.instance.oppoTeamFlag.spriteName = oppoTeamFlag.spriteName;
	}
	
	void finishGame(int myScoreNum,int oppoScoreNum,int rewardNumberText,bool isCoin){
		
		// The interstitial is requested before the labels are filled and the reward is credited.
		SDKManager.instance.ShowInterstitial();
		
		myScore.text=myScoreNum.ToString();
		oppoScore.text=oppoScoreNum.ToString();
		rewardNumber.text="x"+rewardNumberText.ToString();
		//分产生奖励的实现
		if(isCoin){
			diamondReward.GetComponent<UISprite>().enabled=false;	
			//实际计算奖励
			PlayingData.addMyCoin(rewardNumberText);
			
		}else{
			coinReward.GetComponent<UISprite>().enabled=false;
			//实际计算奖励
			PlayingData.addMyDiamond(rewardNumberText);
		}
		
		Platform.ShowFeatureView();
	}
	
	public void show(int myScoreNum,int oppoScoreNum,int rewardNumberText,bool isCoin){
		
		gameObject.SetActive(true);
		// The tween is fetched before finishGame runs but is played only after it.
		UIPlayTween tween = gameObject.GetComponent<UIPlayTween>();
		finishGame(myScoreNum,oppoScoreNum,rewardNumberText,isCoin);
		
		tween.Play(true);
		
		// Invoke finds the method by its name string, so renaming checkButtonPos would silently
		// stop this delayed call.
		Invoke("checkButtonPos",1.2f);
	}
	
	void checkButtonPos(){
		// The button tween plays only when buttonArea is not active.
		if(!buttonArea.active){
			UIPlayTween buttontween = buttonArea.GetComponent<UIPlayTween>();
			buttontween.Play(true);
	}
}
}
