// Stand-in for the Unity engine (UnityEngine): sounds and animations; no speaker or screen exists,
// so each prints one line.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void Play ()
		{
			Console.WriteLine ("music playing: " + gameObject.name);
		}

		public void Stop ()
		{
			Console.WriteLine ("music stopped: " + gameObject.name);
		}

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("sound: " + clip.name + " on " + gameObject.name);
		}
	}

	public class Animation : Component
	{
		public void Play ()
		{
			Console.WriteLine ("animation played: " + gameObject.name);
		}
	}
}
