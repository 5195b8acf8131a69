/*
 * Settings for one repeating sound track: clip pool, tempo, start delay.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Beat
{
	// Public
	public AudioClip[] sounds;
	public int BPM;
	public float delay;
	
	// Private
	private AudioClip currentClip;
}
