/*
 * Shows, in the editor only, the enemy's name, points, and totals over its child egg spawns. Start
 * destroys the component once the game is playing.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class EnemyDebug : MonoBehaviour {
	
	public void Start() {
		if(Application.isPlaying) Destroy(this);
	}
	
	public void OnGUI() {
		BaseEnemy enemy = GetComponent(typeof(BaseEnemy)) as BaseEnemy;
		GUILayout.Label("Enemy: " + enemy.enemyName);
		GUILayout.Label("Points: " + enemy.points);
		Component[] eggSpawn = enemy.GetComponentsInChildren(typeof(EnemyEggSpawn));
		int automaticSpawnCount = 0;
		float chanceCount = 0;
		
		foreach (Component item in eggSpawn) {
			EnemyEggSpawn spawn = item as EnemyEggSpawn;
			chanceCount += spawn.spawnChance;
			// Only a chance of exactly 1 counts as automatic; the chance total adds every spawn's
			// value.
			if (spawn.spawnChance == 1) automaticSpawnCount++;
		}
		
		GUILayout.Label("Spawn Automatic: " + automaticSpawnCount);
		GUILayout.Label("Spawn Chance: " + chanceCount);
		GUILayout.Label("Spawn Count: " + eggSpawn.Length);
	}
}
