/*
 * Declares a Gameplay menu component that holds no fields or behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Gameplay/Collection Trigger")]
public class CollectionTrigger : MonoBehaviour {
	
}
