// Stand-in for NGUI's UIProgressBar and UISlider: a value from 0 to 1 and a change hook for the host.
using System;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose change is being announced.</summary>
	public static UIProgressBar current;

	/// <summary>What the editor's On Value Change list would call; the host sets it.</summary>
	public Action onValueChange;
	float barValue;

	public float value
	{
		get { return barValue; }
		set
		{
			float clamped = Math.Clamp(value, 0f, 1f);
			if (clamped == barValue)
				return;
			barValue = clamped;
			if (onValueChange == null)
				return;
			UIProgressBar before = current;
			current = this;
			onValueChange();
			current = before;
		}
	}
}

public class UISlider : UIProgressBar
{
}
