using UnityEngine;

public class EventTest : MonoBehaviour {
	
	UIEventListener listener;

	// Use this for initialization
	void Start () {
		
		// Get adds the listener component if missing. += keeps any handlers already attached.
		listener=UIEventListener.Get(gameObject);
		listener.onPress+=onPress;
		listener.onDrag+=onDrag;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void onPress(GameObject go,bool pressState){
		
		Debug.Log(go.name+" onPress happened  pressState:"+pressState);
		
	}
	
	void onDrag(GameObject go,Vector2 delta){
		
		Debug.Log("onDrag: delta "+delta);
		
	}
}
