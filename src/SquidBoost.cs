/*
 * Handles the squid's boost ability. Update starts the Boost coroutine when the button is pressed
 * and the boost is ready. The coroutine sets isBoosting, which FixedUpdate reads to push the
 * parent rigidbody forward. It then runs the wake effects for the length of the wake animation and
 * sets readyAt. Once that time has passed, Update marks the boost ready again, plays the recharge
 * sound and posts a ticker line.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Squid/Squid Boost")]
[System.Serializable]
public class SquidBoost : MonoBehaviour
{

	public float		boostStrength,
						rechargeTime;
	
	public Renderer		wakeRenderer;
	public Animation	wakeAnimation;
	public ParticleEmitter particles;
	public ParticleEmitter wakeBubbleEmitterPrefab;
	ParticleEmitter 	bEmitter;
	public ParticleEmitter wakeDistortEmitterPrefab;
	ParticleEmitter		dEmitter;

	public bool			isBoosting;
	bool				isBoostReady;
	float				readyAt;

	Transform			transformC, parentC, cameraC;
	Rigidbody			rigidbodyC;
		
	public SquidBoost()
	{
		boostStrength = 40.0f;
		rechargeTime = 10.0f;
		isBoosting = false;
		isBoostReady = true;
		readyAt = 0.0f;
	}
	
	public void Awake()
	{
		transformC = transform;
		parentC = transform.parent;
		cameraC = Camera.main.transform;
		// The rigidbody and parentC come from the parent, so this component must sit on a child of
		// a rigidbody-bearing object.
		rigidbodyC = transform.parent.rigidbody;

		// create instance of emitter from prefab, store reference

		bEmitter = (ParticleEmitter) Instantiate(wakeBubbleEmitterPrefab);
		bEmitter.transform.parent = transformC;
		bEmitter.transform.localPosition = Vector3.zero;
		bEmitter.transform.localRotation = Quaternion.identity;
		// Emission is scaled by 100 once, on the instantiated copy, so the prefab keeps its own
		// values.
		bEmitter.minEmission = bEmitter.minEmission * 100;
		bEmitter.maxEmission = bEmitter.maxEmission * 100;
		
		dEmitter = (ParticleEmitter) Instantiate(wakeDistortEmitterPrefab);
		dEmitter.transform.parent = transformC;
		dEmitter.transform.localPosition = Vector3.zero;
		dEmitter.transform.rotation = transformC.parent.rotation;
	}

	public void FixedUpdate()
	{
		if( isBoosting )
		{
			// This caps speed: force applies only while velocity is below 60 (squared, 3600).
			if( rigidbodyC.velocity.sqrMagnitude < 60 * 60 )
			{
				// A positionTop of 0.25 gives 75% of boostStrength, and a value of 1 gives no
				// push.
				float headingForce = 1f - Gameplay.use.heightMonitor.positionTop;
				rigidbodyC.AddRelativeForce( Vector3.forward * boostStrength * headingForce, ForceMode.Acceleration );
			}
		}
	}

	public void Update()
	{
		if( isBoostReady && Input.GetButtonDown("Boost") )
			StartCoroutine( Boost() );
		// The !isBoosting check keeps the boost from becoming ready mid-boost. The recharge time
		// counts from the end of the boost, since readyAt is set there.
		if( !isBoostReady && !isBoosting && Time.time > readyAt )
		{
			isBoostReady = true;
			GameSounds.instance.BoostRecharge();
			TextTicker.instance.Add("Boost Ready!");
		}
		
		// ensure the boost stays facing downstream
		transformC.rotation = Quaternion.LookRotation( cameraC.position - transformC.position, parentC.forward );
	}

	IEnumerator Boost()
	{
		isBoostReady = false;
		isBoosting = true;
		wakeRenderer.enabled = true;
		wakeAnimation.Rewind();
		wakeAnimation.Play();
		particles.Emit();
		bEmitter.emit = true;
		dEmitter.Emit();
		GameSounds.instance.Boost();

		// The boost lasts exactly as long as the wake animation clip.
		float endsAt = Time.time + wakeAnimation.clip.length;

		while( Time.time < endsAt )
		{
			// Alpha falls linearly from 1 to 0; halfway through the clip it is 0.5.
			float alpha = (endsAt - Time.time) / wakeAnimation.clip.length;

			Color col = wakeRenderer.material.color;
			col.a = alpha;
			wakeRenderer.material.color = col;
			yield return null;
		}

		wakeRenderer.enabled = false;
		bEmitter.emit = false;
		isBoosting = false;
		readyAt = Time.time + rechargeTime;
	}
}
