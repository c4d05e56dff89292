/*
 * Touch debug display: each drag event rewrites uiLabel with the event name and, for every current
 * touch, its fingerId, position and phase.
 */
using UnityEngine;

public class StickBar : MonoBehaviour
{
	public UILabel uiLabel;

	public UISprite uiSprite;

	private void Start()
	{
		// Overwrites any assigned uiSprite with the one on this GameObject.
		uiSprite = base.gameObject.GetComponent<UISprite>();
	}

	private void Update()
	{
	}

	public void dragStart()
	{
		debugTouch("dragStart ");
	}

	public void dragEnd()
	{
		debugTouch("dragEnd ");
	}

	public void dragging(Vector2 delta)
	{
		debugTouch("dragging ");
	}

	private void debugTouch(string info)
	{
		// Resetting the text means only the latest event is shown.
		uiLabel.text = info + "\n";
		foreach (Touch touch in Input.touches)
		{
			int fingerId = touch.fingerId;
			Vector2 position = touch.position;
			uiLabel.text = uiLabel.text + "fingerId:" + fingerId + "  position:" + position + "  touch.phase:" + touch.phase + "\n";
		}
	}
}
