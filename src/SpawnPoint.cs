/*
 * Spawns content once per visit and then rests. A PlayerEnter-tagged collider asks Gameplay for an
 * object, and the point disarms only if one came back. SpawnedObjectDestroyed, started by the
 * Spawnable, re-arms it fifteen seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Gameplay/Spawn Point")]
public class SpawnPoint : MonoBehaviour {
	public Spawnable[] prefabSpawns;
	
	private bool isActive = true;
	
	private Spawnable spawned;
	
	public void OnTriggerEnter(Collider col) {
		if(col.gameObject.CompareTag("PlayerEnter")) if(isActive) Spawn();
	}
	
	private void Spawn() {
		spawned = Gameplay.use.OnSpawnPointEnter(this);
		if(spawned) isActive = false;
	}
	
	public IEnumerator SpawnedObjectDestroyed() {
		spawned = null;
		yield return new WaitForSeconds(15);
		isActive = true;
		
		yield break;
	}
	
	public void OnDrawGizmos() {
		// Armed points draw white in the editor, and disarmed ones draw gray.
		Gizmos.color = isActive ? Color.white : Color.gray;
		Gizmos.DrawWireCube(transform.position, Vector3.one*1.2f);
	}
}
