/*
 * Holds menu sounds behind a static instance set in Awake. A button click plays two clips back to
 * back, and game start plays one.
 */
using UnityEngine;
using System;

[AddComponentMenu("Sounds/Menu Sound Manager")]
[System.Serializable]
public class MenuSounds : MonoBehaviour
{
	public SoundPlayer player;
	public bool		debugSoundTriggers = true;

	public static MenuSounds instance;
	
	public void Awake()
	{
		instance = this;
	}

	public void MenuGameStart()
	{
		player.Play("gameStart", 1		);
	}

	public void MenuButtonClicked()
	{
		player.Play("menuClicked", 0.1f );
		player.Play("menuSwish", 2.5f );
	}
	
}
