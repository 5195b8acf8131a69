/*
 * Start spawns a 10 by 10 grid of copies of source, spaced 5 units in x and y, each with a random
 * ball type.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CopyTest : MonoBehaviour
{

	public BallTest source;

	public void Start ()
	{
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j++) {
				BallTest ballTest = (BallTest)GameObject.Instantiate(source, source.transform.position + new Vector3(i * 5, j * 5, 0), source.transform.rotation);
				ballTest.type = PolarityManager.use.GetRandomType();
			}
		}
	}
}
