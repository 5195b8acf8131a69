/*
 * Singleton holding the tentacle prefab; a second instance logs an error and destroys its own
 * GameObject, keeping the first.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Project/Prefabs")]
public class Prefabs : MonoBehaviour
{

	public Tentacle tentacle;

	// Static singleton property
	public static Prefabs instance;

	public void Awake ()
	{
		if (instance != null) {
			Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
			GameObject.Destroy(gameObject);
		} else {
			instance = this;
		}
	}
}
