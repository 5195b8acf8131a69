/*
 * Announces a spawned object one frame after Start. It tells its spawn point and the messenger
 * when it goes away, and destroys itself when a PlayerExit-tagged collider leaves its trigger.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Gameplay/Spawnable")]
public class Spawnable : MonoBehaviour {
	public float intensity = 1;
	
	public bool free = false;
	
	[HideInInspector] public SpawnPoint spawnedFrom;
	
	public IEnumerator Start() {
		yield return null;
		new MessageSpawnableSpawned(this);
		
		yield break;
	}
	
	public void OnDisable() {
		// Inside OnDisable, enabled remains true when the object is destroyed or deactivated, so
		// disabling only this component skips the notifications.
		if(enabled) {
			if(spawnedFrom) spawnedFrom.StartCoroutine_Auto(spawnedFrom.SpawnedObjectDestroyed());
			
			new MessageSpawnableRemoved(this);
		}
	}
	
	public void OnTriggerExit(Collider col) {
		if(col.gameObject.CompareTag("PlayerExit")) Object.Destroy(gameObject);
	}
}
