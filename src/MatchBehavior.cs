using UnityEngine;

/// <summary>
/// Base of the objects that take part in the match (players, referee, ball). Awake finds the
/// scene's Match, so subclasses that override Awake must call base.Awake() first.
/// </summary>
public class MatchBehavior : MonoBehaviour {
	protected Match match;

	protected virtual void Awake() {
		match = (Match)Object.FindObjectOfType(typeof(Match));
	}

	public Match getMatch() {
		return match;
	}

	/// <summary>
	/// A direct child of this object.
	/// </summary>
	public GameObject findChild(string name) {
		return transform.FindChild(name).gameObject;
	}

	/// <summary>
	/// Searches the whole tree below parent, depth first; null when no object has that name.
	/// </summary>
	public static GameObject findChild(GameObject parent, string name) {
		Transform parentTransform = parent.transform;
		for(int i = 0; i < parentTransform.childCount; i++) {
			Transform child = parentTransform.GetChild(i);
			if(child.name == name) {
				return child.gameObject;
			}
			GameObject found = findChild(child.gameObject, name);
			if(found != null) {
				return found;
			}
		}
		return null;
	}

	public float getDragScale() {
		return 1f;
	}
}
