using UnityEngine;
using System.Collections;

// Small shared helpers.
public class Helpers
{
	// Where value lies between low and high, 0 to 1 (clamped); low may be above high.
	public static float PercentInRange(float value, float low, float high)
	{
		if (low == high) return value < low ? 0 : 1;
		return Mathf.Clamp01((value - low) / (high - low));
	}
	
	// Maps value from the input range onto the output range, clamped to the output range.
	public static float RemapRange(float value, float inLow, float inHigh, float outLow, float outHigh)
	{
		return Mathf.Lerp(outLow, outHigh, PercentInRange(value, inLow, inHigh));
	}
	
	// Seconds as m:ss, never below 0:00.
	public static string FormatTime(float seconds)
	{
		int total = Mathf.Max(0, (int)seconds);
		return string.Format("{0}:{1:00}", total / 60, total % 60);
	}
	
	// A rect of that size in the middle of the screen.
	public static Rect RectCentered(float width, float height)
	{
		return new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
	}
	
	// Adds amount to the int counted under key, starting from 0.
	public static void HashtableAddTo(Hashtable table, object key, int amount)
	{
		table[key] = (table.ContainsKey(key) ? (int)table[key] : 0) + amount;
	}
	
	// Tints every colour of the animator, keeping each one's alpha.
	public static void SetParticleAnimatorColor(ParticleAnimator animator, Color color)
	{
		Color[] colors = animator.colorAnimation;
		for (int i = 0; i < colors.Length; i++)
			colors[i] = new Color(color.r, color.g, color.b, colors[i].a);
		animator.colorAnimation = colors;
	}
}

public class Mathfx
{
	// Smooth step: eases 0..1 in and out.
	public static float Hermite(float value)
	{
		return value * value * (3 - 2 * value);
	}
}
