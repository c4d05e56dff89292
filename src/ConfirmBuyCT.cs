using UnityEngine;

/// <summary>
/// The confirm-buy dialog: yes runs the registered callback and closes it, no only closes it.
/// </summary>
public class ConfirmBuyCT : MonoBehaviour {
	public delegate void ConfirmBuyCallBack();

	public GameObject yesButton;
	public GameObject noButton;

	ConfirmBuyCallBack confirmBuy;

	void Awake () {
		UIEventListener.Get(yesButton).onClick = yesButtonClick;
		UIEventListener.Get(noButton).onClick = noButtonClick;
	}

	public void RegisterConfirmBuy (ConfirmBuyCallBack callBack) {
		confirmBuy = callBack;
	}

	void yesButtonClick (GameObject button) {
		confirmBuy();
		gameObject.SetActive(false);
	}

	void noButtonClick (GameObject button) {
		gameObject.SetActive(false);
	}
}
