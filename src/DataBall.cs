/*
 * One ball type set in the inspector; hue values are filled at startup.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DataBall
{

	public string name;
	public Color color;
	[HideInInspector] public float hue;
	[HideInInspector] public ColorHSV colorHSV;
}
