using UnityEngine;

/// <summary>
/// The country choice's root: what the menu's scripts reach through instance.
/// </summary>
public class ChooseMenuRoot : MonoBehaviour {
	public static ChooseMenuRoot instance;

	public ConfirmBuyCT myConfirmBuyCT;
	public SkinnedMeshRenderer manClothObj;
	public SkinnedMeshRenderer womanClothObj;

	void Awake () {
		instance = this;
	}
}
