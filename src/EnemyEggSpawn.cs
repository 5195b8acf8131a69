/*
 * Marks an egg spawn point with a gizmo whose brightness scales with spawnChance, always drawn
 * fully opaque.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Enemies/Egg Spawn Location")]
public class EnemyEggSpawn : MonoBehaviour {
	public float spawnChance = 1.0f;
	
	public void OnDrawGizmos() {
		Gizmos.color = Color.white * spawnChance;
		Color color = Gizmos.color;
		color.a = 1.0f;
		Gizmos.color = color;
		Gizmos.DrawWireSphere(transform.position, 0.3f);
	}
}
