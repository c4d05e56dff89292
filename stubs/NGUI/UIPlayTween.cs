// Stand-in for NGUI's tweens: no animation; UIPlayTween only shows or hides its target.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	/// <summary>Called when Play ends, as NGUI's list of finish delegates.</summary>
	public System.Action onFinished;

	/// <summary>Forward activates the target (this object when none is set), with all its children when none of them is active, as after SetActiveRecursively(false); backward deactivates it.</summary>
	public void Play(bool forward)
	{
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		Transform t = target.transform;
		bool childrenHidden = t.childCount > 0;
		for (int i = 0; i < t.childCount; i++)
			childrenHidden = childrenHidden && !t.GetChild(i).gameObject.activeSelf;
		if (forward && childrenHidden)
			target.SetActiveRecursively(true);
		else
			target.SetActive(forward);
		if (onFinished != null)
			onFinished();
	}

	/// <summary>A click on its object plays it forward, NGUI's default trigger.</summary>
	void OnClick()
	{
		Play(true);
	}
}

public class UITweener : MonoBehaviour
{
}

public class TweenScale : UITweener
{
}
