/*
 * Stacks short text lines as a singleton. NewTextEvent spawns a line at startPosition, inserts it
 * first, and UpdateEvents recomputes every line's slot and alpha cap. EventDied removes and
 * destroys a faded line.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class TextTicker : MonoBehaviour {
	public TextEvent textEventPrefab;
	public TextTickerAnchor tickerAnchor;
	public float scrollSpeed = 5;
	public float fadeSpeed = 5;
	public float fadeDelay = 5;
	public float alphaSeekSpeed = 5;
	public int maximumEvents = 5;
	public int eventsBeforeFade = 3;
	public float verticalOffset = 1;
	public Vector3 startPosition = new Vector3(0,0,0);
	
	private ArrayList events = new ArrayList();
	
	
	public static TextTicker instance;
	
	public void Awake() {
		// A second ticker disables itself and keeps the first as the instance.
		if(instance) {
			Debug.Log("TextTicker already exits!", gameObject);
			enabled = false;
			return;
		}
		
		instance = this;
	}
	
	public void UpdateEvents() {
		// With maximumEvents 5 and eventsBeforeFade 3, the multiplier is 1/3, so indices 3, 4 and
		// 5 are capped at 2/3, 1/3 and 0. Later lines get negative caps and fade out on their own.
		float multiplier = 1/(float)(maximumEvents-eventsBeforeFade+1);
		
		for(int i = 0; i < events.Count; i++) {
			TextEvent textEvent = (TextEvent)events[i];
			
			if(i < eventsBeforeFade)
				textEvent.maximumAlpha = 1;
			else
				textEvent.maximumAlpha = multiplier*(maximumEvents-i);
			
			// BottomCenter stacks lines upward by verticalOffset per index and TopCenter stacks
			// them downward. Other anchors only log an error and leave targets unchanged.
			if(tickerAnchor == TextTickerAnchor.BottomCenter) textEvent.targetPosition = startPosition+Vector3.up*verticalOffset*i;
			else if(tickerAnchor == TextTickerAnchor.TopCenter) textEvent.targetPosition = startPosition+Vector3.down*verticalOffset*i;
			else
				Debug.LogError( tickerAnchor+" not supported yet. :(" );
		}
	}
	
	public void Add(string text) {
		NewTextEvent(text);
	}
	
	public void NewTextEvent(string text) {
		TextEvent textEvent = (TextEvent)Instantiate(textEventPrefab,startPosition,Quaternion.identity);
		textEvent.textMesh.text = text;
		
		// Inserting at the front gives the newest line index 0, full alpha and the start position,
		// and pushes older lines along.
		events.Insert(0,textEvent);
		UpdateEvents();
	}
	
	public void EventDied(TextEvent @event) {
		events.Remove(@event);
		Destroy(@event.gameObject);
	}
}
