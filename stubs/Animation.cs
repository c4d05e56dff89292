// Stand-in for UnityEngine's legacy Animation: named states that the host adds as blank clips; Play and CrossFade restart a state.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		ClampForever = 8
	}

	public class AnimationState
	{
		public float speed = 1;
		public float length;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled;
		public float weight;
		public float normalizedTime;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;

		/// <summary>The state of that name, or null when there is none, as Unity.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return states.TryGetValue(name, out state) ? state : null;
			}
		}

		/// <summary>For the host: a blank clip of the given length under that name.</summary>
		public void AddState(string name, float length)
		{
			states[name] = new AnimationState { length = length, wrapMode = wrapMode };
		}

		/// <summary>Plays the state from its start, enabled with full weight; false when there is no such state.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			state.normalizedTime = 0;
			state.enabled = true;
			state.weight = 1;
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			Play(animation);
		}
	}
}
