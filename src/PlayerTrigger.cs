/*
 * Keeps this object on the active squid. Each physics step copies the squid's position, starting
 * once a gameplay squid-spawned message supplies the target.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Gameplay/Player Trigger")]
public class PlayerTrigger : MonoBehaviour {
	private Transform target;
	private Transform transformC;
	
	public void Start() {
		transformC = transform;
		
		Messenger.use.Listen("gameplay", this);
	}
	
	public void _SquidSpawned(MessageSquidSpawned msg) {
		target = msg.squid.transform;
	}
	
	public void FixedUpdate() {
		// Unity's null check skips the step before any squid spawns and after it is destroyed.
		if(!target) return;
		transformC.position = target.position;
	}
}
