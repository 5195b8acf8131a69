/*
 * Number keys 1 to 9 spawn the matching prefabSpawns entry, if there is one, at a random point up
 * to seven units from the active squid in its plane.
 */
using UnityEngine;


[AddComponentMenu("Gameplay/Debug Spawner")]
[System.Serializable]
public class DebugSpawner : MonoBehaviour {
    public Spawnable[] prefabSpawns;

	public void Update ()
	{
		for(int i = 1; i < 10; i++) if (Input.GetKeyDown("" + i)) Spawn(i - 1);
	}

	public void Spawn (int i)
	{
		if (i <= prefabSpawns.Length - 1) {
			Spawnable spawnable = prefabSpawns[i];
			Vector3 p = Gameplay.use.activeSquid.transform.position;
			Vector3 p2 = Random.onUnitSphere * 7;
			p2.z = 0;
			Instantiate(spawnable, p + p2, Gameplay.use.activeSquid.transform.rotation);
		}
	}
}
