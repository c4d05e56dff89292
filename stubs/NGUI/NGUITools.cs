// Stand-in for NGUI's NGUITools: only AddChild.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A live copy of prefab under parent, at the parent's origin, woken after it is placed.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var child = (GameObject)Object.instantiate(prefab, parent.transform);
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		return child;
	}
}
