using UnityEngine;

public class ExitUICT : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void moreGameButton(){
		
	}
	
	public void exitGameButton(){
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}
	
	public void noExitGameButton(){
		// Closes the small full-screen view, if showing, before hiding this dialog.
		if(Platform.IsFullScreenSmallShowing()){Platform.HideFullScreenSmall();}
		gameObject.SetActiveRecursively(false);
	}
}
