using System;
using UnityEngine;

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
		// Between lowHeight and highHeight the force goes from minGravity to maxGravity; below and
		// above it stays at those ends.
		rigidbodyC.AddForce(new Vector3(0f, Helpers.RemapRange(transformC.position.y, lowHeight, highHeight, minGravity, maxGravity), 0f), ForceMode.Acceleration);
	}
}
