// Stand-in for NGUI's tweens: no animation; UIPlayTween only shows or hides its target.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	/// <summary>Forward activates the target (this object when none is set), backward deactivates it.</summary>
	public void Play(bool forward)
	{
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		target.SetActive(forward);
	}
}

public class UITweener : MonoBehaviour
{
}

public class TweenScale : UITweener
{
}
