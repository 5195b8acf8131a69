/*
 * Gives each egg a random power that sets its size and starting energy, and turns off its
 * collisions for its first second while a random push scatters it. Throw and OnCollisionEnter
 * track whether a throw stays clean. While the egg sits in a collector's trigger its energy
 * drains, its colors fade toward white and it swells. Once energy drops below zero, Collect
 * detaches it from its tentacle, updates records, achievements and the collector's count,
 * announces the collection and destroys the egg.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("Gathering/Egg")]
public class Egg : MonoBehaviour
{
	//---- Parameters
	[HideInInspector] public Color color = Color.white;
	/// <summary>
	/// Start draws power from this range; it scales both the egg's size and its starting energy.
	/// </summary>
	public float powerLow = 0.9f, powerHigh = 1.3f;

	
	//---- Control transforms
	[HideInInspector] public float power = 1.0f;
	
	//---- Sub-components
	public TrailRenderer trail;
	
	
	float initialTrailLength;
	
	
	//---- State
	[HideInInspector] public Sticky sticky;
	public bool hasEverAttached = false;
	
	float energy = 1.0f;	// start with full energy!
	bool isCollected = false; //check to make sure we only collect once
	
	// throw control
	[HideInInspector] public bool isCleanThrow = false;
	float timeThrowGraceUntil = 0;
	[HideInInspector] public Vector3 throwOrigin;

	//---- InitialSetup
	public IEnumerator Start()
	{
		sticky = (Sticky)GetComponent(typeof(Sticky));
		initialTrailLength = trail.time;
		
		// procedural parameters
		power = UnityEngine.Random.Range(powerLow, powerHigh);
		energy = power;
		transform.localScale = transform.localScale * power;
		SetColor(color);


		// initial throw
		rigidbody.detectCollisions = false;
		rigidbody.AddForce(UnityEngine.Random.insideUnitSphere * 1200, ForceMode.Acceleration);
		yield return new WaitForSeconds(1.0f);
		rigidbody.detectCollisions = true;
	}

  public IEnumerator Throw()
	{
		// For a quarter second after a throw, OnCollisionEnter ignores hits, so contacts at
		// release do not clear isCleanThrow.
		timeThrowGraceUntil = Time.time + 0.25f;
		isCleanThrow = true;
		throwOrigin = transform.position;
		trail.time += 2;
		// Shrinking by deltaTime/2.2 per frame, the extra two seconds of trail take about 4.4
		// seconds to fade back.
		while(trail.time > initialTrailLength)
		{
			trail.time -= Time.deltaTime/2.2f;
			yield return null;
		}
		trail.time = initialTrailLength;
	}
	
	
	//---- helpers
	
	//---- set the color :)
	public void SetColor(Color color)
	{
		this.color = color;
  	renderer.material.SetColor("_Color", color);
		
		renderer.material.SetColor("_Glow_Color", Color.Lerp(color, Color.white, 0.5f) );
		trail.material.SetColor("_Glow_Color", Color.Lerp(color, Color.white, 0.2f) );
	}

	//---- events
	
	//---- collector
	public void OnTriggerStay(Collider col)
	{
		if(col.gameObject.CompareTag("Collector"))
		{
			Collector collector = (Collector)col.GetComponent(typeof(Collector));
			// Energy starts at power, so with strength 1 an egg of power 1.3 needs about 1.3
			// seconds in a collector before it is collected.
			energy -= Time.deltaTime * collector.strength;
			trail.material.SetColor("_Glow_Color", Color.Lerp(color, Color.white, Helpers.PercentInRange(energy, 1.0f, 0.0f)) );
			
			  renderer.material.SetColor("_Color", Color.Lerp(color, Color.white, Helpers.RemapRange(energy, 1.0f, 0.0f, 0.0f, 0.7f)) );
			// As energy falls from 1 to 0, the egg grows from its power-scaled size toward three
			// times that.
			transform.localScale = Vector3.one * power * Helpers.RemapRange(energy, 1.0f, 0.0f, 1.0f, 3.0f);
			if(energy < 0) Collect(collector);
		}
	}

	//---- clean throws
	public void OnCollisionEnter(Collision col)
	{
		if(Time.time < timeThrowGraceUntil) return;
		
		if(col.gameObject.CompareTag("SquidHead") || col.gameObject.CompareTag("Tentacle")) isCleanThrow = false;
		else if(col.gameObject.CompareTag("Egg")) {
			Egg e = (Egg)col.gameObject.GetComponent(typeof(Egg));
			if(e.sticky.connectedTentacle) isCleanThrow = false;
		}
	}
	
	
	//---- methods

	//---- OK, collect me
	public void Collect(Collector collector)
	{
		// Destroy only takes effect at the end of the frame, so later trigger calls can reach here
		// again; this flag keeps stats and the message to one per egg.
		if(isCollected) return;
		isCollected = true;

		// disconnect
		sticky.StartCoroutine(sticky.Disconnect());
		
		DataRecord record = RecordKeeper.instance.AddTo("Eggs Collected");
		if(record.GetGame() >= 100)
			EvvivanAchievements.instance.StartCoroutine( EvvivanAchievements.instance.Did(101) );
		if(record.GetGlobal() >= 1000)
			EvvivanAchievements.instance.StartCoroutine( EvvivanAchievements.instance.Did(102) );
		
		// count collections by collectors
		collector.eggsCollected++;
		
		// announce
		new MessageEggCollected(this, collector);
		
		// trail let go
		trail.transform.parent = null;
		// Unparenting the trail lets it outlive the destroyed egg and remove itself once it fades.
		trail.autodestruct = true;
		
		// bye
		Destroy(gameObject);
	}
}
