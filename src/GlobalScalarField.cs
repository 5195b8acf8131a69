using UnityEngine;

// A value from 0 to 1 that changes smoothly through space.
public class GlobalScalarField
{
	public static float GetValue(Vector3 position)
	{
		float wave = Mathf.Sin(position.x * 0.1f) + Mathf.Sin(position.y * 0.13f + 1) + Mathf.Sin(position.z * 0.07f + 2);
		return (wave + 3) / 6;
	}
}
