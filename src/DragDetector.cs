using UnityEngine;

/// <summary>
/// Watches the touches on its object (the drag area) and keeps the latest swipe. A press starts a
/// new DragLog, each drag moves its dragging point, the release sets its end time.
/// </summary>
public class DragDetector : MonoBehaviour {

	public class DragLog {
		public float dragStartTime;
		public float draggingTime;
		public float dragEndTime;
		public Vector2 dragStartPoint;
		public Vector2 draggingPoint;

		public bool hasDragDir() {
			return draggingPoint != dragStartPoint;
		}

		/// <summary>
		/// The swipe's direction on the screen, as a unit vector; y > 0 is upward.
		/// </summary>
		public Vector2 getDragDir() {
			return (draggingPoint - dragStartPoint).normalized;
		}
	}

	DragLog latestDragLog;

	void Awake () {
		UIEventListener.Get(gameObject).onPress += onPress;
		UIEventListener.Get(gameObject).onDrag += onDrag;
	}

	void onPress (GameObject go, bool isPressed) {
		if (isPressed) {
			latestDragLog = new DragLog();
			latestDragLog.dragStartTime = Time.time;
			latestDragLog.draggingTime = Time.time;
			latestDragLog.dragStartPoint = Input.mousePosition;
			latestDragLog.draggingPoint = latestDragLog.dragStartPoint;
		} else if (latestDragLog != null) {
			latestDragLog.dragEndTime = Time.time;
		}
	}

	/// <summary>
	/// Adds the drag's pixel delta to the dragging point; a swipe deleted while pressed is not revived.
	/// </summary>
	void onDrag (GameObject go, Vector2 delta) {
		if (latestDragLog != null) {
			latestDragLog.draggingPoint += delta;
			latestDragLog.draggingTime = Time.time;
		}
	}

	/// <summary>
	/// The latest swipe, or null when there is none (or it was deleted).
	/// </summary>
	public DragLog getLatestDragLog () {
		return latestDragLog;
	}

	public void deleteDrag () {
		latestDragLog = null;
	}

	/// <summary>
	/// Adds further press and drag handlers; they run after this detector has logged the touch.
	/// </summary>
	public void registe (UIEventListener.BoolDelegate onDown, UIEventListener.VectorDelegate onDragging) {
		UIEventListener.Get(gameObject).onPress += onDown;
		UIEventListener.Get(gameObject).onDrag += onDragging;
	}

	public void unRegiste (UIEventListener.BoolDelegate onDown, UIEventListener.VectorDelegate onDragging) {
		UIEventListener.Get(gameObject).onPress -= onDown;
		UIEventListener.Get(gameObject).onDrag -= onDragging;
	}
}
