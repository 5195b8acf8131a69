/*
 * Serializable per-combo display state: a new flag, alpha, and scale and pulse values for the name
 * and multiplier.
 */
using UnityEngine;
using System;

[Serializable]
public class ComboDisplayData
{
	//---- live data
	public bool isNew = true;
	
	//---- live display
	public float alpha = 0;
	public Vector2 nameScale = new Vector2(1,1);
	public float namePulseIntesity = 0;
	public Vector2 multiplierScale = new Vector2(1,1);
	public float multiplierPulseIntesity = 0;
	public int lastComboMultiplier = 0;
}
