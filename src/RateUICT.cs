using UnityEngine;

public class RateUICT : MonoBehaviour 
{
	public GameUI myGameUI;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void yesButtonClick()
	{
		// Both buttons continue through the same victory handler. Only yes opens rating and logs
		// the Flurry event.
		Platform.Rating();
		FlurryMap.flurrySwitch(FlurryMap.flurryState.Land_rate, 0);
		myGameUI.vectoryContinueButtonClick(gameObject);
	}
	
	public void noButtonClick()
	{
		myGameUI.vectoryContinueButtonClick(gameObject);
	}
}
