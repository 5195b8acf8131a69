/*
 * Holds ball types and publishes itself as use in Awake, caching each type's HSV and hue before
 * other Start methods read them.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PolarityManager : MonoBehaviour
{

	public DataBall[] types;

	public static PolarityManager use;

	public void Awake ()
	{
		use = this;
		for (int i = 0; i < types.Length; i++) {
			types[i].colorHSV = new ColorHSV(types[i].color);
			types[i].hue = types[i].colorHSV.h;
		}
	}

	public int GetRandomType ()
	{
		return UnityEngine.Random.Range(0, types.Length);
	}
}
