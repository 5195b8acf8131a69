/*
 * Plays music that persists across scene loads. The first instance survives loads, and any later
 * copy destroys its own GameObject, so every song change and fade goes through one AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MusicManager : MonoBehaviour 
{
	public static MusicManager instance;
	public AudioSource audioC;
	private AudioClip currentSong;
	public AudioClip[] song;
	
	public void Awake()
	{
		if(instance)
			Destroy(gameObject);
		else
		{
			instance = this;
			DontDestroyOnLoad(this);
		}
		
	}
	
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(6);
		// PlayMenuMusic reads song[1], so the array needs at least two clips.
		PlaySong(song[0]);
	}
	
	public void PlaySong(AudioClip songToPlay)
	{
		audioC.clip = songToPlay;
		audioC.Play();
		currentSong = songToPlay;
	}
	
	public IEnumerator StopSong()
	{
		float initialVolume = audioC.volume;
		float volume=1;
		while(volume > 0)
		{
			audioC.volume = initialVolume * volume;
			yield return null;
			// The volume falls from its starting level to zero over about 0.75 seconds. Afterwards
			// it is reset to 1, whatever the starting level was.
			volume -= Time.deltaTime/0.75f;
		}
		
		audioC.Stop();
		audioC.volume = 1;
		
		yield break;
	}
	
	public IEnumerator PlayMenuMusic()
	{
		yield return new WaitForSeconds(6);
		PlaySong(song[1]);
		yield break;
	}
}
