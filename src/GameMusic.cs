/*
 * Crossfades to intense music: tentacle breaks and exactly the tenth combo egg add time to a
 * countdown, and while it runs the angry track's volume eases toward 1, otherwise toward 0.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Sounds/Game Music")]
public class GameMusic : MonoBehaviour
{

	public AudioSource calm;
	public AudioSource angry;

	private float timeLeftIntense = 0;
	private bool isIntense = false;

	private float targetFade = 0;
	private float fade = 0f;

	public void Start ()
	{
		Messenger.use.Listen("squidy", this);
		Messenger.use.Listen("gameplay", this);
	}

	public void _EggCollected(MessageEggCollected msg)
	{
		if (msg.combo.currentCombo == 10) {
			AddTime(10f);
		}
	}

	public void _TentacleSegmentBroken(MessageTentacleSegmentBroken msg)
	{
		AddTime(8f);
	}

	public void AddTime(float time)
	{
		// The clamp keeps stacked events from banking more than 15 seconds, so 10 s plus 8 s gives
		// 15.
		timeLeftIntense = Mathf.Clamp(timeLeftIntense + time, 0f, 15f);
	}

	public void Update()
	{
		timeLeftIntense -= Time.deltaTime;
		if (timeLeftIntense < 0f) {
			timeLeftIntense = 0;
			targetFade = 0;
		} else {
			targetFade = 1f;
		}

		fade = Mathf.Lerp(fade, targetFade, (Time.deltaTime / 5.5f));
		angry.volume = fade;

		if (Global.instance.muteMusic) {
			calm.volume = 0;
			angry.volume = 0;
		} else {
			calm.volume = 1;
		}
	}
}
