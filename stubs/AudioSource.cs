// Stand-in for UnityEngine's AudioClip and AudioSource: playing prints the clip's name.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + (clip != null ? clip.name : null));
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + (clip != null ? clip.name : null));
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
