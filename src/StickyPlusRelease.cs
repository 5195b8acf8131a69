using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Runtime.CompilerServices;

[System.Serializable]
public class StickyPlusRelease : MonoBehaviour
{

	private bool isAttached = false;
	private FixedJoint joint;

	public void Start ()
	{
		LorvezaHelper.Create2dLock(gameObject);
	}

	public void OnCollisionEnter (Collision col)
	{
		Tentacle component = (Tentacle)(UnityRuntimeServices.Invoke(col.gameObject, "GetComponent", new object[] { typeof(Tentacle) }, typeof(MonoBehaviour)));
		if (!component) {
			return;
		}
		if (isAttached) {
			return;
		}
		// The joint sits on the tentacle's object, not this one, so releasing must destroy this
		// stored reference.
		joint = (FixedJoint)(UnityRuntimeServices.Invoke(col.gameObject, "AddComponent", new object[] { typeof(FixedJoint) }, typeof(MonoBehaviour)));
		joint.connectedBody = rigidbody;
		isAttached = true;
		// Light mass and no collisions let the tentacle carry the ball without being dragged or
		// blocked.
		rigidbody.mass = 0.1f;
		rigidbody.detectCollisions = false;
		RuntimeServices.SetProperty(collider, "isTrigger", true);
	}

	public void Update ()
	{
		if (Input.GetButtonDown("Jump")) {
			rigidbody.detectCollisions = true;
			// Runs on every Jump press even when nothing is attached; isAttached stays true until
			// PreventReattach ends.
			Destroy(joint);
			StartCoroutine(PreventReattach());
			RuntimeServices.SetProperty(collider, "isTrigger", false);
		}
	}

	public IEnumerator PreventReattach ()
	{
		// The one second delay keeps the ball from sticking again straight after release.
		yield return new WaitForSeconds(1f);
		isAttached = false;
	}
}
