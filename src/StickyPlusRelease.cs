/*
 * Sticks this body to the first Tentacle it hits by adding a FixedJoint on the tentacle, making it
 * light and non-colliding; the Jump button releases it.
 */
using System;
using System.Collections;
using UnityEngine;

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
		Tentacle component = (Tentacle)col.gameObject.GetComponent(typeof(Tentacle));
		if (!component) {
			return;
		}
		if (isAttached) {
			return;
		}
		joint = (FixedJoint)col.gameObject.AddComponent(typeof(FixedJoint));
		joint.connectedBody = rigidbody;
		isAttached = true;
		rigidbody.mass = 0.1f;
		rigidbody.detectCollisions = false;
		collider.isTrigger = true;
	}

	public void Update ()
	{
		if (Input.GetButtonDown("Jump")) {
			rigidbody.detectCollisions = true;
			Destroy(joint);
			StartCoroutine(PreventReattach());
			collider.isTrigger = false;
		}
	}

	public IEnumerator PreventReattach ()
	{
		// isAttached stays true for one second so the released body cannot stick again at once.
		yield return new WaitForSeconds(1f);
		isAttached = false;
	}
}
