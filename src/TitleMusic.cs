/*
 * Plays the intro clip, then switches the attached AudioSource to the loop clip. Update applies
 * the volume field every frame unless music is muted, which is how FadeOut takes effect.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class TitleMusic : MonoBehaviour
{
	public AudioClip intro;
	public AudioClip loop;
	public float	volume	= 0.8f;

	public IEnumerator Start()
	{
		// let the game sounds and settings load first
		yield return new WaitForSeconds( 1.5f );

		audio.clip = intro;
		audio.Play();
		yield return new WaitForSeconds( audio.clip.length );

		audio.clip = loop;
		audio.Play();

		yield break;

	}

	public void Update()
	{
		audio.volume = !Global.instance.muteMusic ? volume : 0;
	}

	// fade out music
	public IEnumerator FadeOut()
	{
		if( !Global.instance.muteMusic )
		{
			// The fade starts at 0.8 rather than the current volume and reaches zero in about 0.96
			// seconds (0.8 × 1.2). When music is muted, it ends at once.
			float vol = 0.8f;

			while( vol > 0 )
			{
				volume = vol;
				yield return null;
				vol -= Time.deltaTime / 1.2f;
			}
		}

		yield break;
	}
}
