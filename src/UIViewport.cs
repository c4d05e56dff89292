using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it act like it was parented to the specified object.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera whose viewing rectangle will be used as the viewport.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// The top left corner of the viewport.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// The bottom-right corner of the viewport.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// The size of the root widget.
	/// </summary>

	public float fullSize = 1f;

	private Camera mCam;

	// Use this for initialization
	void Start ()
	{
		// Cached once here; LateUpdate assumes Start has run, so mCam is never looked up per
		// frame.
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	// Update is called once per frame
	void LateUpdate ()
	{
		// Both corners are needed to form a rect; with either missing the camera keeps whatever
		// rect and size it already has.
		if (topLeft != null && bottomRight != null)
		{
			// Find out where the corners of the camera are on the screen
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			// Screen y grows upward, so the top-left corner has the larger y and br.y is the
			// rect's bottom edge.
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Calculate the viewport rect
			Rect vp = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Orthographic size scales with the rect's height fraction, e.g. fullSize 1 and a rect
			// half the screen tall gives 0.5.
			float viewSize = fullSize * vp.height;

			// Update the camera's viewport
			if (vp != mCam.rect) mCam.rect = vp;
			// Assigned only on change, which avoids writing the camera properties every frame.
			if (mCam.orthographicSize != viewSize) mCam.orthographicSize = viewSize;
		}
	}
}
