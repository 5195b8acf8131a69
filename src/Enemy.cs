/*
 * Declares an empty Enemy component with no behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class Enemy : MonoBehaviour {
	
	
}
