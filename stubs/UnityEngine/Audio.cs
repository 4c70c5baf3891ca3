// Stand-in of the Unity engine API (not Unity): AudioClip, AudioSource (state only, no sound).
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioClip : Object
	{
		internal float m_Length = 1f;
		internal AudioClip() { }
		public float length { get { return m_Length; } }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public int priority = 128;
		public float dopplerLevel = 1f;
		public AudioRolloffMode rolloffMode;
		float m_Start = -1f;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; m_Start = -1f; } }

		public void Play() { m_Start = m_Clip != null ? Time.time : -1f; }

		public bool isPlaying
		{
			get
			{
				if (m_Start < 0f || m_Clip == null) return false;
				if (loop) return true;
				float speed = Math.Abs(pitch);
				return speed > 0f && Time.time - m_Start < m_Clip.length / speed;
			}
		}
	}
}
