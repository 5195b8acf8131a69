/*
 * Converts colours between RGB and hue, saturation and value, and blends them in HSV: the Color
 * constructor gives HSV, ToColor goes back, and the Color overload of Lerp converts both ends,
 * blends, and converts the result back.
 */
using UnityEngine;

// A colour as hue (degrees, 0 to 360), saturation, value and alpha.
[System.Serializable]
public class ColorHSV
{
	public float h;
	public float s;
	public float v;
	public float a;
	
	public ColorHSV(float h, float s, float v) : this(h, s, v, 1) {}
	
	public ColorHSV(float h, float s, float v, float a)
	{
		this.h = h;
		this.s = s;
		this.v = v;
		this.a = a;
	}
	
	public ColorHSV(Color color)
	{
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float delta = max - min;
		v = max;
		// Black gets saturation 0 rather than a division by zero.
		s = max > 0 ? delta / max : 0;
		a = color.a;
		if (delta <= 0) h = 0;
		else if (max == color.r) h = 60 * ((color.g - color.b) / delta);
		else if (max == color.g) h = 60 * ((color.b - color.r) / delta + 2);
		else h = 60 * ((color.r - color.g) / delta + 4);
		// Magenta (1, 0, 1) has red as its max, giving 60 * (0 - 1) = -60, which becomes 300 here.
		if (h < 0) h += 360;
	}
	
	public Color ToColor()
	{
		// Wraps any hue, including a negative one, into 0 to 360, then splits it into six
		// 60-degree sectors; 300 gives sector 5, the default case.
		float hue = ((h % 360) + 360) % 360 / 60;
		int sector = (int)hue;
		float f = hue - sector;
		float p = v * (1 - s);
		float q = v * (1 - s * f);
		float t = v * (1 - s * (1 - f));
		switch (sector) {
			case 0: return new Color(v, t, p, a);
			case 1: return new Color(q, v, p, a);
			case 2: return new Color(p, v, t, a);
			case 3: return new Color(p, q, v, a);
			case 4: return new Color(t, p, v, a);
			default: return new Color(v, p, q, a);
		}
	}
	
	// Blends in HSV; the hue takes the shorter way round.
	public static ColorHSV Lerp(ColorHSV from, ColorHSV to, float t)
	{
		t = Mathf.Clamp01(t);
		float dh = to.h - from.h;
		// From 350 to 10 the difference of -340 becomes +20, so halfway gives 0, not 180.
		if (dh > 180) dh -= 360;
		else if (dh < -180) dh += 360;
		float hue = (from.h + dh * t + 360) % 360;
		return new ColorHSV(hue, Mathf.Lerp(from.s, to.s, t), Mathf.Lerp(from.v, to.v, t), Mathf.Lerp(from.a, to.a, t));
	}
	
	public static Color Lerp(Color from, Color to, float t)
	{
		return Lerp(new ColorHSV(from), new ColorHSV(to), t).ToColor();
	}
}
