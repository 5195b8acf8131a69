/*
 * Plays the shared generic hit sound at this object's position when a collider not tagged Tentacle
 * hits it faster than minImpactVelocity.
 */
using UnityEngine;
using System;

[AddComponentMenu("Sounds/Generic Collision Sound")]
[System.Serializable]
public class GenericCollisionSound : MonoBehaviour
{
	public float minImpactVelocity = 2.0f;
	
	public void OnCollisionEnter( Collision col )
	{
		// don't apply to tentacles, they have their own method
		if( col.gameObject.tag != "Tentacle" )
			if( col.relativeVelocity.sqrMagnitude > (minImpactVelocity * minImpactVelocity) )
				GameSounds.instance.GenericHit( transform.position );
	}
}
