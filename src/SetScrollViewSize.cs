using UnityEngine;

public class SetScrollViewSize : MonoBehaviour {

	public GameObject parentGameObject ;
	public static Vector4 clipArea=new Vector4();
	// Use this for initialization
	void Start () {
		UIWidget widget = parentGameObject.GetComponent<UIWidget>() ;
		UIPanel panel = GetComponent<UIPanel>();
		// Keeps the panel's clip offset and height. Only z, the clip width, takes the parent
		// widget's width.
		clipArea = panel.baseClipRegion;
		clipArea.z = widget.width;
		panel.baseClipRegion = clipArea ;
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
