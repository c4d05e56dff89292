/*
 * Eases this transform's x and y toward the target each frame with SmoothDamp over about
 * smoothTime seconds. Its own z stays unchanged.
 */
using UnityEngine;

public class SmoothFollow2D:MonoBehaviour {

	public Transform target;
	public float smoothTime=0.3f;
	private Transform thisTransform;
	/// <summary>
	/// Per-axis SmoothDamp velocity, carried between frames so the motion stays smooth.
	/// </summary>
	private Vector2 velocity;

	public virtual void Start() {
		thisTransform=transform;
	}

	public virtual void Update() {
		var newPosX=Mathf.SmoothDamp(thisTransform.position.x,target.position.x,ref velocity.x,smoothTime);
		var newPosY=Mathf.SmoothDamp(thisTransform.position.y,target.position.y,ref velocity.y,smoothTime);
		thisTransform.position=new Vector3(newPosX,newPosY,thisTransform.position.z);
	}
}
