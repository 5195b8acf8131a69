using System;
using UnityEngine;
using System.Runtime.CompilerServices;

[System.Serializable]
public class PolarityManager : MonoBehaviour
{

	public DataBall[] types;

	public static PolarityManager use;

	public void Awake ()
	{
		// Last one to wake wins; other scripts read types through this static.
		use = this;
		int i = 0;
		DataBall[] array = types;

		for (int length = array.Length; i < length; i = checked(i + 1)) {
			array[i].colorHSV = new ColorHSV(array[i].color);
			array[i].hue = array[i].colorHSV.h;
		}
	}

	public int GetRandomType ()
	{
		// Integer Range excludes the maximum, so the result is always a valid index into types.
		return UnityEngine.Random.Range(0, types.Length);
	}
}
