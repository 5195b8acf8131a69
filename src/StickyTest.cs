/*
 * Sticks to a Tentacle on collision only while its stickyCount is below 1, swapping its own
 * ConfigurableJoint for a FixedJoint on the tentacle; once set, isAttached is never cleared here.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StickyTest : MonoBehaviour
{

	private bool isAttached = false;

	public void OnCollisionEnter (Collision col)
	{
		Tentacle component = (Tentacle)col.gameObject.GetComponent(typeof(Tentacle));
		if (!component) {
			return;
		}
		if (isAttached) {
			return;
		}
		if (component.stickyCount < 1) {
			FixedJoint joint = (FixedJoint)col.gameObject.AddComponent("FixedJoint");
			joint.connectedBody = rigidbody;
			isAttached = true;
			Destroy(GetComponent(typeof(ConfigurableJoint)));
			rigidbody.mass = 0.01f;
		}
	}
}
