/*
 * Moves the object along a sine path and turns it to face its motion, counter-rotating the second
 * tail transform by the head's change in rotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SimpleSineMove : MonoBehaviour
{

	public Transform[] tailTransforms;
	
	public float turnSpeed = 180;

	// Private
	private Vector3[] lastPositions;

	public void Start ()
	{
		lastPositions = new Vector3[tailTransforms.Length];
		RecordLastPositions();
	}

	public void Update ()
	{
		// x advances 10 units per second; y adds the change in 5 sin(1.5 time) since the last
		// frame, so height traces that curve.
		Vector3 vector = new Vector3(10 * Time.deltaTime, 5 * (Mathf.Sin(1.5f * Time.time) - Mathf.Sin(1.5f * (Time.time - Time.deltaTime))), 0);
		transform.position = transform.position + vector;
		RecordLastPositions();

		Quaternion rotation = transform.rotation;
		transform.rotation = Quaternion.LookRotation(vector);
		tailTransforms[1].rotation = tailTransforms[1].rotation * (Quaternion.Inverse(transform.rotation) * rotation);
	}

	public void RecordLastPositions ()
	{
		for (int i = 0; i < lastPositions.Length; i++) {
			lastPositions[i] = tailTransforms[i].position;
		}
	}
}
