// Stand-in for the Unity engine: audio. Nothing is heard; each sound that starts audibly prints `[sound] <clip name>`.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		float len;
		public AudioClip(string name, float length) { this.name = name; len = length; }
		public float length { get { return len; } }
	}

	// Plays in game time: isPlaying turns false after the clip's length unless it loops
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		bool playing;
		float pos;
		public float time { get { return pos; } set { pos = value; } }
		public bool isPlaying { get { return playing; } }

		void Awake() { playing = false; pos = 0; if (playOnAwake && clip) Play(); }
		void Update()
		{
			float dt = Time.deltaTime * Mathf.Abs(pitch);
			if (!playing) return;
			pos += dt;
			if (clip == null || pos < clip.length) return;
			if (loop && clip.length > 0) pos = Mathf.Repeat(pos, clip.length);
			else { playing = false; pos = 0; }
		}
		// Prints the clip's name when it could be heard
		static void Heard(AudioClip c, float vol)
		{
			if (c != null && vol > 0 && EngineHost.Out != null)
				EngineHost.Out.WriteLine("[sound] " + c.name);
		}
		public void Play()
		{
			playing = true; pos = 0;
			Heard(clip, volume);
		}
		public void Stop() { playing = false; pos = 0; }
	}
}
