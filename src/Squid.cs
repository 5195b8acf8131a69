/*
 * Counts the squid's tentacles across its bases. When it enters a Collector-tagged trigger, it
 * refills each base up to ten tentacles.
 */
using UnityEngine;

[AddComponentMenu("Squid/Squid")]
[System.Serializable]
public class Squid : MonoBehaviour {

	public TentacleBase[] tentacleBases;
	public bool hasBeenDamaged = false;

	public int GetTentacleCount()
	{
		int count =0;
		foreach( TentacleBase tb in tentacleBases )
		{
			count += tb.tentaclesC.Length;
		}

		return count;
	}

	// if the squid reaches a collector
	public void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag("Collector"))
		{
			int num = 0;

			foreach( TentacleBase tb in tentacleBases )
			{
				// A base already at 10 or more adds none. num counts each added tentacle, so the
				// ticker shows only when at least one was restored.
				while(tb.tentacles.Count < 10)
				{
					num++;
					tb.AddTentacle();
				}
			}

			if( num > 0 )
				TextTicker.instance.Add(string.Format("Tentacles Restored!", num));
		}
	}	
}
