using System;
using UnityEngine;
using System.Runtime.CompilerServices;

[System.Serializable]
public class GravityTest : MonoBehaviour
{

	public float lowHeight = 500;
	public float highHeight = 700;

	public float minGravity = 0;
	public float maxGravity = -200;

	private Transform transformC;
	private Rigidbody rigidbodyC;

	public void Awake ()
	{
		// Cached once so FixedUpdate does not look them up every physics step.
		transformC = transform;
		rigidbodyC = rigidbody;
	}

	public void FixedUpdate ()
	{
		// Below lowHeight or above highHeight the remap may extrapolate, depending on
		// Helpers.RemapRange; between them it goes from minGravity to maxGravity.
		rigidbodyC.AddForce(new Vector3(0f, Helpers.RemapRange(transformC.position.y, lowHeight, highHeight, minGravity, maxGravity), 0f), ForceMode.Acceleration);
	}
}
