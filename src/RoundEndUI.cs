using UnityEngine;

/// <summary>
/// Shows both teams' flags and the rounds won between rounds, for showTime seconds.
/// </summary>
public class RoundEndUI : MonoBehaviour {
	public static RoundEndUI instance;

	public UISprite myTeamFlag;
	public UISprite oppoTeamFlag;
	public UILabel myRoundLabel;
	public UILabel oppoRoundLabel;
	public GameObject panel;
	public float showTime = 2f;

	void Awake () {
		instance = this;
	}

	public void RoundShow (int myRound, int oppoRound) {
		myRoundLabel.text = myRound.ToString();
		oppoRoundLabel.text = oppoRound.ToString();
		panel.SetActive(true);
		Invoke("hide", showTime);
	}

	void hide () {
		panel.SetActive(false);
	}
}
