using UnityEngine;

// Plays the clips of its list by name, each on a short-lived source; silent while sound is muted.
[AddComponentMenu("Sounds/Sound Player")]
public class SoundPlayer : MonoBehaviour
{
	public AudioClip[] sounds = new AudioClip[0];
	
	public void Play(string name)
	{
		Play(name, 1);
	}
	
	public void Play(string name, float pitch)
	{
		Play(name, transform.position, pitch);
	}
	
	public void Play(string name, Vector3 position, float pitch)
	{
		if (Global.instance && Global.instance.muteSound) return;
		foreach (AudioClip clip in sounds) {
			if (!clip || clip.name != name) continue;
			GameObject go = new GameObject("Sound " + name);
			go.transform.position = position;
			AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
			source.clip = clip;
			source.pitch = pitch;
			source.Play();
			// Removed once the clip has played at that pitch.
			Destroy(go, clip.length / Mathf.Max(pitch, 0.01f));
			return;
		}
	}
}
