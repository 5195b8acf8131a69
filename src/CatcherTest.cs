/*
 * Collects balls that touch its trigger while attached to a tentacle, tinting itself toward each
 * ball's type color. Each catch re-enables Update and restarts the countdown, so collection ends
 * timeToCollect seconds after the last ball. Complete then names the hue band, shows the count,
 * blocks catches and fades the material to translucent white over about two seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class CatcherTest : MonoBehaviour
{

	// Before Collection Message Starts
	public float timeToCollect = 2;
	public TextMesh debugDisplay;

	//Public updated values during play
	[HideInInspector] public float hue = 0;
	public Color color;

	[HideInInspector] public int balls = 0;

	private bool isActive = true;

	private float timeLeft = 0;

	public void Start ()
	{
		enabled = false;
	}

	public void Update ()
	{
		timeLeft -= Time.deltaTime;
		debugDisplay.text = string.Format("Collecting: {0:0.0}s", timeLeft);
		if (timeLeft < 0) {
			// StartCoroutine runs Complete up to its first yield at once, so the text shows the
			// count before balls is reset below.
			StartCoroutine(Complete());
			timeLeft = 0;
			enabled = false;
			balls = 0;
		}
	}

	public IEnumerator Complete ()
	{
		float colorHue = new ColorHSV(color).h;
		string colorName = "Unknown";
		// Bands by hue: 260 to 335 Purple, 180 to 260 Blue, 75 to 180 Green, 60 to 75 Yellow,
		// anything else Red; a hue of 200 gives Blue.
		if (colorHue < 335 && !(colorHue < 260)) {
			colorName = "Purple";
		} else if (colorHue < 260 && !(colorHue < 180)) {
			colorName = "Blue";
		} else if (colorHue < 180 && !(colorHue < 75)) {
			colorName = "Green";
		} else if (colorHue < 75 && !(colorHue < 60)) {
			colorName = "Yellow";
		} else {
			colorName = "Red";
		}

		debugDisplay.text = colorName + "!\n" + balls + " Balls";
		isActive = false;
		yield return new WaitForSeconds(1f);

		Color currentColor = color;
		Color targetColor = new Color(1f, 1f, 1f, 0.3f);
		float t = 0;
		while (t < 1f) {
			renderer.material.color = ColorHSV.Lerp(currentColor, targetColor, t);
			yield return null;
			t += Time.deltaTime / 2f;
		}

		color = targetColor;
		debugDisplay.text = "Collector";
		isActive = true;
	}

	public void OnTriggerEnter (Collider col)
	{
		if (!isActive) {
			return;
		}
		BallTest component = (BallTest)col.GetComponent(typeof(BallTest));
		if (!component) {
			return;
		}
		if (!component.connectedTentacle) {
			return;
		}
		if (component.isScored) {
			return;
		}
		// Marking it before Destroy stops a second count, since Destroy only takes effect at the
		// end of the frame.
		component.isScored = true;
		hue += PolarityManager.use.types[component.type].hue;
		balls++;

		color = ColorHSV.Lerp(color, PolarityManager.use.types[component.type].color, 0.15f);
		color.a = 0.3f;
		renderer.material.color = color;

		Destroy(component.gameObject);
		this.enabled = true;
		timeLeft = timeToCollect;
	}
}
