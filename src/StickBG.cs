/*
 * Forwards drag start, drag and drag end to the StickBar; onPress, Start and Update do nothing.
 */
using UnityEngine;

public class StickBG : MonoBehaviour
{
	public StickBar bar;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void onPress()
	{
	}

	public void OnDragStart()
	{
		bar.dragStart();
	}

	public void OnDrag(Vector2 delta)
	{
		bar.dragging(delta);
	}

	public void OnDragEnd()
	{
		bar.dragEnd();
	}
}
