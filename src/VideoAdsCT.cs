/*
 * Shows a video-ad button. A click asks SDKManager to play a video, and the finish callback opens
 * a reward panel. Closing that panel grants diamonds, coins and energy and starts two diamond fly
 * effects. The button deactivates itself whenever Platform.setVideoNone is set.
 */
using UnityEngine;

public class VideoAdsCT :MonoBehaviour
{

	public static VideoAdsCT instance;

	private BoxCollider myBoxCollider;
	private UISprite mySprite;
	
	public TweenScale myTween;
	
	public GameObject rewardShowUI;
	public GameObject diamondUI;
	public DiamondFlyAction[] diaFLyAction;
	
	private string noneBack="2_ad_2";
	private string showBack="2_ad_2";

	// Use this for initialization
	void Awake ()
	{
		

	}
	
	void Start ()
	{
		if (Platform.setVideoNone) {
		
			this.gameObject.SetActiveRecursively(false);
		}
		// Assigning onClick replaces any handler already on this object.
		UIEventListener.Get(this.gameObject).onClick =showVideoButtonClick;
		myBoxCollider=GetComponent<BoxCollider>();
		mySprite=GetComponent<UISprite>();
		mySprite.spriteName=showBack;
		myBoxCollider.enabled=true;
		myTween.enabled=true;

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
  public void setNoneBack()
	{		
		
  }
  public void setShowBack()
	{
		mySprite.spriteName=showBack;
		myBoxCollider.enabled=true;
		myTween.enabled=true;
  }
  
  void showVideoButtonClick(GameObject button)
  {
  Debug.Log("==showvideobuttonclick");
  // The reward panel opens only if the SDK later invokes OnVideoFinish.
  SDKManager.instance.ShowVedio(OnVideoFinish);
  
  }
  
  void OnVideoFinish()
  {
  	showRewardUI();
  }
  
  public void showRewardUI()
  {
   rewardShowUI.SetActiveRecursively(true);
   setNoneBack();
  }
  public void closeRewardUI()
  {
    // Each call grants the full reward again: 2 diamonds, 200 coins and 2 energy.
    PlayingData.addMyDiamond(2);
    PlayingData.addMyCoin(200);
    EnergyCT.AddEneray(2);
    diaFLyAction[0].addAction(diamondUI.transform.position,50 ); 
    diaFLyAction[1].addAction(diamondUI.transform.position,50 ); 
    rewardShowUI.SetActiveRecursively(false);
  }
  void OnEnable()
  {
	// This repeats the check from Start so that re-enabling the button still hides it.
	if (Platform.setVideoNone)
		this.gameObject.SetActiveRecursively(false);
  }
  
  
}
