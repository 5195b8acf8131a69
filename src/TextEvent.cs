/*
 * Drives one ticker line. It eases toward the targetPosition set by TextTicker and fades. It
 * removes itself through TextTicker once its eased alpha drops below zero.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TextEvent : MonoBehaviour {
	[HideInInspector] public TextMesh textMesh;
	
	private Renderer rendererC;
	private Transform transformC;
	
	[HideInInspector] public Vector3 targetPosition;
	
	private float startTime = 0;
	
	private float desiredAlpha = 1;
	[HideInInspector] public float maximumAlpha = 1;
	
	public void Awake() {
		textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		transformC = (Transform)GetComponent(typeof(Transform));
		rendererC = (Renderer)GetComponent(typeof(Renderer));
		
		// Taken at instantiation, so the fadeDelay countdown starts when the line is created.
		startTime = Time.time;
		
	}
	
	public void Update() {
		// After fadeDelay, desiredAlpha drops by fadeSpeed per second, so with fadeSpeed 5 it goes
		// from 1 to 0 in 0.2 seconds.
		if(startTime+TextTicker.instance.fadeDelay < Time.time)
			desiredAlpha -= TextTicker.instance.fadeSpeed*Time.deltaTime;
		
		// Because the target, the lower of desiredAlpha and maximumAlpha, keeps falling below
		// zero, the eased alpha can cross zero and trigger the removal below.
		float alpha = Mathf.Lerp(rendererC.material.color.a, Mathf.Min(desiredAlpha, maximumAlpha), TextTicker.instance.alphaSeekSpeed*Time.deltaTime);
		rendererC.material.color = new Color(rendererC.material.color.r, rendererC.material.color.g, rendererC.material.color.b, alpha);
		
		transformC.position = Vector3.Lerp(transformC.position,targetPosition,TextTicker.instance.scrollSpeed*Time.deltaTime);
		
		if(alpha < 0)
			TextTicker.instance.EventDied(this);
	}
	
	
}
