using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Runtime.CompilerServices;

[System.Serializable]
public class StickyTest : MonoBehaviour
{

	private bool isAttached = false;

	public void OnCollisionEnter (Collision col)
	{
		Tentacle component = (Tentacle)(UnityRuntimeServices.Invoke(col.gameObject, "GetComponent", new object[] { typeof(Tentacle) }, typeof(MonoBehaviour)));
		if (!component) {
			return;
		}
		if (isAttached) {
			return;
		}
		// Only attaches while the tentacle's stickyCount is below 1.
		if (component.stickyCount < 1) {
			object obj = UnityRuntimeServices.Invoke(col.gameObject, "AddComponent", new object[] { "FixedJoint" }, typeof(MonoBehaviour));
			RuntimeServices.SetProperty(obj, "connectedBody", rigidbody);
			isAttached = true;
			// Removes this object's own ConfigurableJoint so only the new FixedJoint holds it.
			Destroy(GetComponent(typeof(ConfigurableJoint)));
			rigidbody.mass = 0.01f;
		}
	}
}
