// Stand-in for UnityEngine's legacy Animation: named states that the host adds as blank clips; Play and CrossFade record what plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float length;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled;
		public float weight;
		public float time;
		public AnimationClip clip;

		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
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

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = clip, length = clip.length, wrapMode = wrapMode };
		}

		/// <summary>For the host: a blank clip of the given length under that name.</summary>
		public void AddState(string name, float length)
		{
			AddClip(new AnimationClip { name = name, length = length }, name);
		}

		/// <summary>Records the state as playing from its start; false when there is no such state.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			playing = animation;
			state.time = 0;
			state.enabled = true;
			state.weight = 1;
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			Play(animation);
		}

		public bool isPlaying
		{
			get { return playing != null; }
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		public void Stop()
		{
			playing = null;
		}
	}
}
