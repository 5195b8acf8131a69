using UnityEngine;

/// <summary>
/// The strength value is read by eggs inside this trigger; it drains their energy per second.
/// </summary>
[AddComponentMenu("Gathering/Collector")]
public class Collector : MonoBehaviour
{
	//---- parameters
	public float strength = 1.0f; // how quickly eggs go away
	public string id;
	
	//---- stats
	public int eggsCollected = 0;
}
