/*
 * Runs the match HUD. Start zeroes the score and round labels, wires the panel buttons, fills both
 * sides' flag and country name from delimited strings in PlayingData, and reads the energy cost of
 * a retry. The menu and continue handlers pick a target scene and then switch to the loading
 * scene. Retry spends energy and then starts the Stage restart tweens. The Escape key and
 * application pause both go through pauseButtonClick, and both are blocked once the match is over.
 * The public methods update the labels, show the result panels and drive the drag hint.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {
	/*各种需要显示的UI文字*/
	public Stage stage;
	public UILabel myScoreLabel,oppoScoreLabel;//双方的得分
	public UILabel myRoundLabel,oppoRoundLabel;//双方的局数

    public DragDetector dragDetector;
    public DragHint dragHint;
	public VectoryPanel myVector;/*游戏胜利面板*/
    public FailPanel myFail;/*游戏失败面板*/
    public SceneSwitch sceneSwitch;
    public PauseButton pauseButton;/*右上角暂停按钮*/
    public TipToChoose tipToChoose;/*屏幕中间“请选择发球机器”按钮*/
    public GameObject failRetryButton, failMenuButton;/*游戏失败面板上两个按钮，分别为“再来一次”、“菜单”*/
    public GameObject vectoryMenuButton, vectoryContinueButton;/*比赛胜利面板上的两个按钮，分别为“菜单”、“继续”*/
    public UIPlayTween pauseTweenPlay, pauseHideTween;
    public GameObject pausePanelUI;/*暂停面板*/
    public TipToServe tipToServe;/*"滑动屏幕发球"这一提示*/
    public TouchToStart tipToStart;
    public UISprite myTeamFlag;
    public UISprite oppoTeamFlag;
    public UILabel myTeamCountryName;
    public UILabel oppoTeamCountryName;

    public UILabel retryEnergyCost;

    /// <summary>
    /// Parsed in Start from field 1 of the current level's player property entry. It is shown in
    /// retryEnergyCost and spent by failRetryButtonClick.
    /// </summary>
    float energyNumber;

    /// <summary>
    /// Loaded from PlayerPrefs under isRateKey, defaulting to 0 when the key is absent.
    /// saveRateShow sets it to 1 and stores it.
    /// </summary>
    int isRateShow;
    string isRateKey = "isRateShow";
	
	void Start () {
        Debug.Log("===GameUI_Start");
        SDKManager.instance.ShowInterstitial();
		myScoreLabel.text = "0";//设置双方初始分为0
		oppoScoreLabel.text = "0";
        myRoundLabel.text = "0";
        oppoRoundLabel.text = "0";

        // The touch-to-start hint begins visible and the serve hint begins hidden.
        tipToServe.gameObject.SetActive(false);
        tipToStart.gameObject.SetActive(true);

        initButton();

        // Entries are split on GlobalDefine.Data_Little_Symbol. Field 0 of the player's country
        // entry is the sprite name and field 7 is the displayed name.
        myTeamFlag.spriteName = PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0];
        myTeamCountryName.text = PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[7];
        // From levelNumber 19 upward the opponent comes from levelOrder[quickNumber], and below 19
        // from levelOrder[levelNumber]. In both branches, if the opponent's field 0 equals the
        // player's field 0, levelOrder[19] is used instead. For example, at levelNumber 5, if
        // levelOrder[5] matches the player's country, the flag and name come from levelOrder[19].
        // Opponent names use field 1, not field 7.
        if (PlayingData.levelNumber >= 19)
        {
            if (PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[0].Equals(PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0]))
            {

                oppoTeamFlag.spriteName = PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0]; oppoTeamCountryName.text = PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[1];
            }
            else
            { 
                oppoTeamFlag.spriteName = PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[0]; oppoTeamCountryName.text = PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[1];
    
            }}
            else
            {
                if (PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[0].Equals(PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0]))
                {

                    oppoTeamFlag.spriteName = PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0]; oppoTeamCountryName.text = PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[1];
                }
                else
                {

                    oppoTeamFlag.spriteName = PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[0]; oppoTeamCountryName.text = PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[1];
            }
        }


        // Indexed by levelNumber in both branches above. float.Parse throws if field 1 is not
        // numeric text.
        string[] playerData=PlayingData.playerPropertyData[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol);
        energyNumber = float.Parse(playerData[1]);

        retryEnergyCost.text = energyNumber.ToString();


        isRateShow = PlayerPrefs.GetInt(isRateKey, 0);
    }

	//初始化面板上各种各样的button
	void initButton()
	{
		// Each assignment replaces any onClick delegate already on that listener; it does not add
		// to it.
		if(pauseButton.gameObject!=null)//判断pauseButton对应的物体是否为null，下略
		{
			UIEventListener.Get(pauseButton.gameObject).onClick = this.pauseButtonClick;//添加暂停按钮的点击事件
		}
		if(failMenuButton.gameObject!=null)
		{
			UIEventListener.Get(failMenuButton.gameObject).onClick = this.failMenuButtonClick;//添加“菜单”按钮的点击事件
		}
		if(failRetryButton.gameObject!=null)
		{
			UIEventListener.Get(failRetryButton.gameObject).onClick = this.failRetryButtonClick;//添加“再来一次”按钮的点击事件
		}
		if(vectoryMenuButton.gameObject!=null)
		{
			UIEventListener.Get(vectoryMenuButton.gameObject).onClick = this.vectoryMenuButtonClick;//添加“菜单”按钮的点击事件
		}
		if(vectoryContinueButton.gameObject!=null)
		{
			UIEventListener.Get(vectoryContinueButton.gameObject).onClick = this.vectoryContinueButtonClick;//添加“继续”按钮的点击事件
		}
	}
	
	//失败界面菜单按键的点击事件
	private void failMenuButtonClick(GameObject button)
	{
        // The same rule appears in all three menu and continue handlers: above level 24 the target
        // is the main menu, otherwise the level chooser.
        if (PlayingData.levelNumber > 24)
        {
            PlayingData.toScene = SceneSwitch.mainMenu;
        }
        else
        {
            PlayingData.toScene = SceneSwitch.chooseMenu;
        }
        // toScene is written before the switch, and the switch always goes through
        // PlayingData.loadingScene.
        sceneSwitch.switchToScene(PlayingData.loadingScene);
        Platform.HideFeatureView();
    }

	//失败界面再来一次按键的点击事件
	private void failRetryButtonClick(GameObject button)
    {
        // When useEnergy returns false, nothing restarts and only the no-energy UI opens.
        if (EnergyCT.useEnergy(energyNumber))
        {
            /*播放再来一次时再来一次界面的动画*/
            stage.restartGameTweenBegin();

            /*播放再来一次时当前界面的动画，Match中的相应事件都会等到切场景的动画播放完之后才会执行*/
            stage.restartGameTweenEnd();
            Platform.HideFeatureView();
        }
        else
        {
            NoEnergyUI.instance.showNoEnergyUI();
        }
    }

    //胜利界面菜单按键的点击事件
    private void vectoryMenuButtonClick(GameObject button)
    {
        if (PlayingData.levelNumber > 24)
        {
            PlayingData.toScene = SceneSwitch.mainMenu;
        }
        else
        {
            PlayingData.toScene = SceneSwitch.chooseMenu;
        }
        sceneSwitch.switchToScene(PlayingData.loadingScene);
        Platform.HideFeatureView();
    }
	
	//胜利界面继续按键的点击事件
	public void vectoryContinueButtonClick(GameObject button)
	{
		/*判断是否进入下一关*/
		if(PlayingData.levelNumber>24)
		{
            PlayingData.toScene = SceneSwitch.mainMenu;
		}
		else//需要进入下一关
		{
            PlayingData.toScene = SceneSwitch.chooseMenu;
            // Cleared only on the continue path to the chooser; the menu handlers leave it
            // unchanged.
            PlayingData.isChooseLevel = false;
        }
        sceneSwitch.switchToScene(PlayingData.loadingScene);
        Platform.HideFeatureView();
    }
	
	//暂停按紐的点击事件
	private void pauseButtonClick(GameObject button)
	{
		stage.pauseGame();			/*处理暂停的相关逻辑*/
        // The feature view is shown on pause. The menu, continue and retry handlers hide it.
        Platform.ShowFeatureView();
    }

	/*更新比赛得分接口*/
	public void updateScore(int scoreLeft,int scoreRight)
	{
		// Concatenating with string.Empty turns the int into its decimal text.
		myScoreLabel.text = string.Empty + scoreLeft;
		oppoScoreLabel.text = string.Empty + scoreRight;
	}

	/*更新比赛局数的接口*/
	public void updateRound(int roundLeft,int roundRight)
	{
		myRoundLabel.text = string.Empty + roundLeft;
		oppoRoundLabel.text = string.Empty + roundRight;
	}

	void Update () {

		// Escape toggles the pause panel. If the panel is inactive, it pauses and plays the show
		// tween. If the panel is active, it only plays the hide tween. The key is ignored once the
		// match state is MatchIsOver.
		if(Input.GetKeyUp(KeyCode.Escape)&& stage.match.getMatchState()!=Match.MatchState.MatchIsOver)
		{
            if(!pausePanelUI.active)
            {
                pauseButtonClick(gameObject);
                pauseTweenPlay.Play(true);
            }
            else
            {
                pauseHideTween.Play(true);
            }

		}
	}

    void OnApplicationPause()
    {
        // Follows the same open path as Escape but never closes the panel, so an already visible
        // pause panel is left alone.
        if (stage.match.getMatchState() != Match.MatchState.MatchIsOver && !pausePanelUI.active)
        {
            pauseButtonClick(gameObject);
            pauseTweenPlay.Play(true);
        }
    }

    /*获得拖动动画检测器*/
    public DragDetector getDragDetector() {
		return dragDetector;
	}

    /*开始拖动动画*/
    public void startDragHint(float halfTime)
    {
        // halfTime is forwarded unchanged to DragHint.startHint.
        dragHint.startHint(halfTime);
    }

    /*进度条走动动画*/
    public float timeDragHint(float pressTime)
    {
        // Returns DragHint's slider value for the given press time.
        return dragHint.getSliderValue(pressTime);
    }

    /*游戏失败面板显示的函数*/
    public void failShow(int myScoreNum,int oppoScoreNum,int rewardNumberText, bool isCoin)
    {
        myFail.show(myScoreNum,oppoScoreNum,rewardNumberText,isCoin);
        // The lose sound is skipped when no Audio instance exists. vectorShow plays no sound here.
        if (Audio.instance)
        {
            Audio.instance.playSound(Audio.STATE_AUDIO_NAME.LOSE);
        }
    }

    /*游戏胜利面板显示的函数*/
    public void vectorShow(int myScoreNum, int oppoScoreNum,int rewardNumberText, bool isCoin)
    {
        myVector.show(myScoreNum, oppoScoreNum,rewardNumberText,isCoin);
    }

    public void testShow()
    {
        // Shows the victory panel with fixed values 1, 1, 1 and coin reward true.
        myVector.show(1, 1, 1, true);
    }

    /// <summary>
    /// The body is empty, so calling it has no effect.
    /// </summary>
    public void showRate()
    {
    }


    /// <summary>
    /// The body is empty as well.
    /// </summary>
    public void showAdSmall()
    {
    }

    void saveRateShow()
    {
        // Persisting 1 means the next Start reads isRateShow as 1.
        isRateShow = 1;
        PlayerPrefs.SetInt(isRateKey, isRateShow);
    }
}
