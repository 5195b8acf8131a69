/*
 * Start schedules Track0 to Track5 by name with InvokeRepeating, each after its Beat's delay and
 * then every 60 / BPM seconds, so 120 BPM repeats every 0.5 s. Each call plays a randomly chosen
 * clip of that Beat by passing the clip's name to GameSounds.instance.PlayTrack.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BeatManager : MonoBehaviour
{

	public Beat[] beats;
	private int currentBeat;

	public void Start ()
	{
		// beats needs at least six entries here, and a BPM of 0 makes the float interval infinite.
		InvokeRepeating("Track0", beats[0].delay, 60f / beats[0].BPM);
		InvokeRepeating("Track1", beats[1].delay, 60f / beats[1].BPM);
		InvokeRepeating("Track2", beats[2].delay, 60f / beats[2].BPM);
		InvokeRepeating("Track3", beats[3].delay, 60f / beats[3].BPM);
		InvokeRepeating("Track4", beats[4].delay, 60f / beats[4].BPM);
		InvokeRepeating("Track5", beats[5].delay, 60f / beats[5].BPM);
	}

	public void Track0 ()
	{
		// Integer Range excludes the upper bound, so the index always fits the array; an empty
		// sounds array leaves no valid index.
		int index = UnityEngine.Random.Range(0, beats[0].sounds.Length);
		GameSounds.instance.PlayTrack(beats[0].sounds[index].name);
	}

	public void Track1 ()
	{
		int index = UnityEngine.Random.Range(0, beats[1].sounds.Length);
		GameSounds.instance.PlayTrack(beats[1].sounds[index].name);
	}

	public void Track2 ()
	{
		int index = UnityEngine.Random.Range(0, beats[2].sounds.Length);
		GameSounds.instance.PlayTrack(beats[2].sounds[index].name);
	}

	public void Track3 ()
	{
		int index = UnityEngine.Random.Range(0, beats[3].sounds.Length);
		GameSounds.instance.PlayTrack(beats[3].sounds[index].name);
	}

	public void Track4 ()
	{
		int index = UnityEngine.Random.Range(0, beats[4].sounds.Length);
		GameSounds.instance.PlayTrack(beats[4].sounds[index].name);
	}

	public void Track5 ()
	{
		int index = UnityEngine.Random.Range(0, beats[5].sounds.Length);
		GameSounds.instance.PlayTrack(beats[5].sounds[index].name);
	}

	public void Track6 ()
	{
		int index = UnityEngine.Random.Range(0, beats[6].sounds.Length);
		GameSounds.instance.PlayTrack(beats[6].sounds[index].name);
	}

	public void Track7 ()
	{
		int index = UnityEngine.Random.Range(0, beats[7].sounds.Length);
		GameSounds.instance.PlayTrack(beats[7].sounds[index].name);
	}
}
