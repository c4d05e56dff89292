using UnityEngine;

public class EnglishWomanCloth : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	
		// Asset path relative to a Resources folder. Reading renderer.material gives this renderer
		// its own material instance.
		renderer.material.mainTexture=(Texture)Resources.Load("womenCloth/yingguo");
	}
		
	// Update is called once per frame
	void Update () {
		
	}
	
	
}
