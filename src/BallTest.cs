/*
 * Tints the ball's material with the color PolarityManager lists for its type index.
 */
using UnityEngine;

[System.Serializable]
public class BallTest : MonoBehaviour {

	public int type = 0;

	public Tentacle connectedTentacle;

	[HideInInspector]
	public bool isScored = false;

	public void Start()
	{
		//Set color
		renderer.material.color = PolarityManager.use.types[type].color;
	}
	
}
