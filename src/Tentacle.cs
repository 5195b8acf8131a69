/*
 * A tentacle segment linked to its neighbours and to a TentacleBase, with health and a list of
 * attached Sticky objects. ConnectSticky and DisconnectSticky update the sticky list, this
 * segment's count and the base's count together. They also switch collision ignoring between the
 * sticky and every tentacle of the base, then have the base refresh. Damage lowers health,
 * recolours the skin and can ask the base to break this segment off.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("Squid/Tentacle")]

[Serializable]
public class Tentacle : MonoBehaviour {
	/// <summary>
	/// Default values are set in the constructor: length 1.5, radius 0.25, health 1, and no
	/// connections.
	/// </summary>
	public Tentacle() {	
		length = 1.5f;
		radius = 0.25f;
		health = 1;
		connectedToBase = false;
		connected = false;
		stickyCount = 0;
		stickies = new System.Collections.ArrayList();
		position = 0;
		positionCount = 0;
		dragBase = 1;
	} 
	
	
	//properties
	public float length;
	public float radius;
	public float health;
	
	public Vector3 nextPosition;
	
	public Tentacle next;
	
	public Tentacle previous;
	
	public bool connectedToBase;
	public bool connected;
	
	public TentacleBase @base;
	
	public TentacleSkinPart tentacleSkin;
	
	public int stickyCount;
	public System.Collections.ArrayList stickies;
	
	public float position;
	public int positionCount;
	
	
	[HideInInspector]
	public float dragBase;
	[HideInInspector]
	public Rigidbody rigidbodyC;
	[HideInInspector]
	public Transform transformC;
	[HideInInspector]
	public Collider colliderC;
	
	
	/// <summary>
	/// The components are cached once so the per-step code can reuse them.
	/// </summary>
	public void Awake() {
		rigidbodyC = rigidbody;
		transformC = transform;
		colliderC = collider;
	} 
	
	
	public bool ConnectSticky(Sticky sticky) {
		// Without a base the sticky is not attached, and false tells the caller so.
		if (!@base)
			return false;
		sticky.connectedTentacle = this;
		stickies.Add(sticky);
		stickyCount = stickyCount + 1;
		@base.stickyCount = @base.stickyCount + 1;
		@base.UpdateTentacles();
		Collider stickyCollider = sticky.collider;
		// The sticky ignores collisions with every tentacle on this base, not only this segment.
		foreach (Tentacle tentacle in @base.tentacles)
			Physics.IgnoreCollision(stickyCollider,tentacle.colliderC);
		return true;
	} 
	
	
	public void DisconnectSticky(Sticky sticky) {
		sticky.connectedTentacle = null;
		stickies.Remove(sticky);
		stickyCount = stickyCount - 1;
		if (@base)
		{
			@base.stickyCount = @base.stickyCount - 1;
			Collider stickyCollider = sticky.collider;
			foreach (Tentacle tentacle in @base.tentacles)
				Physics.IgnoreCollision(stickyCollider,tentacle.colliderC,false);
			@base.UpdateTentacles();
		}
	} 
	
	
	public void Damage(float amount) {
		// Only positive amounts mark the squid as damaged, while a negative amount raises health.
		if (@base && amount > 0)
			@base.squid.hasBeenDamaged = true;
		health -= amount;
		//update skin
		tentacleSkin.UpdateColor();
		// A segment breaks only when its health falls below zero, so exactly 0 survives, and
		// segments flagged connectedToBase never break this way.
		if (!connectedToBase && @base && health < 0)
			@base.BreakTentacle(this);
	} 
} 
