using System;
using UnityEngine;

[System.Serializable]
public class CopyTest : MonoBehaviour
{

	public BallTest source;

	public void Start ()
	{
		// Ten by ten grid, one hundred copies five units apart on x and y.
		for (int i = 0; i < 10; i = checked(i + 1)) {
			for (int j = 0; j < 10; j = checked(j + 1)) {
				BallTest ballTest = (BallTest)(GameObject.Instantiate(source, source.transform.position + checked(new Vector3((float)(i * 5), (float)(j * 5), (float)0)), source.transform.rotation));
				ballTest.type = PolarityManager.use.GetRandomType();
			}
		}
	}
}
