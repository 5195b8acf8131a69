/*
 * Start runs the pregame sequence: after 1.5 s it fades the partner logo's alpha from 0.5 to zero,
 * optionally does the same for the second logo and hides it, waits 1 s, then starts the login
 * flow. In the web build it first requires the page URL to contain one of validUrls and otherwise
 * stops there. OnGUI shows a hardware warning when show is 1.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Scenes/Pregame Logos")]
public class SceneLogos : MonoBehaviour
{

	public GUITexture logoPartner;
	public GUITexture logoEvnerix;

	public bool fadeEvnerixLogo = false;

	public int show = 0;

	public string[] validUrls;

	public IEnumerator Start ()
	{
		yield return new WaitForSeconds(1.5f);

		float opacity = 0.5f;
		while (opacity > 0) {
			// At 0.8 per second, 0.5 of opacity fades out in about 0.625 s.
			opacity -= Time.deltaTime * 0.80f;
			Color partnerColor = logoPartner.color;
			partnerColor.a = opacity;
			logoPartner.color = partnerColor;
			yield return null;
		}

		if (fadeEvnerixLogo) {
			yield return new WaitForSeconds(1.5f);

			opacity = 0.5f;
			while (opacity > 0) {
				opacity -= Time.deltaTime * 0.80f;
				Color evnerixColor = logoEvnerix.color;
				evnerixColor.a = opacity;
				logoEvnerix.color = evnerixColor;
				yield return null;
			}

			logoEvnerix.enabled = false;
		}

		yield return new WaitForSeconds(1f);

		//Check Webplayer for referral
		if (Evvivan.instance.isWebPlayer && Global.instance.build == EnumBuildTarget.EvvivanWeb) {
			bool isValidUrl = false;

			// Any substring match passes; an empty validUrls list never does.
			for (int i = 0; i < validUrls.Length; i++) {
				if (Application.absoluteURL.Contains(validUrls[i])) {
					isValidUrl = true;
				}
			}
			
			if (!isValidUrl)
				yield break;
			else
				Global.instance.FlowLogin(false);
		} else {
			Global.instance.FlowLogin(false);
		}
		yield break;
	}

	public void OnGUI ()
	{
		switch (show) {
		case 1:
			GUIHardware();
			break;
		}
	}

	public void GUIHardware ()
	{
		GUILayout.BeginArea(Helpers.RectCentered(250, 150), "System Requirements Not Met", "window");
		GUILayout.Label("Unfortunately, your computer isn't fast enough to play Jetpack Brontosaurus.  Why not try one of our other games?");
		GUILayout.Label("Specifically, your video card does not support pixel/fragment shaders.");
		GUILayout.EndArea();
	}
}
