// Stand-in for UnityEngine's AudioClip and AudioSource: playing prints the clip's name.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + (clip != null ? clip.name : null));
		}
	}
}
