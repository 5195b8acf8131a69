/*
 * Draws a white label telling players to press Q for medium quality.
 */
using UnityEngine;

[System.Serializable]
public class HitQText : MonoBehaviour {


	public void OnGUI()
	{
		GUI.color = Color.white;
		GUILayout.Label("Can't see anything? We're fixing it! For now PRESS Q to play on Medium quality.");
	}
}
