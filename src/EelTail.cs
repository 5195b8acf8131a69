using UnityEngine;
using System.Collections;

[System.Serializable]
public class EelTail : MonoBehaviour {

	public ArrayList children = new ArrayList();
	private int count;
	private bool another = true;
	private Transform thisChild;
	private Transform lastChild;

	/// <summary>
	/// Builds the chain one level per frame, stopping when no child remains.
	/// </summary>
	public IEnumerator Start() {
		// iterate through all the children recursively and add a rigidbody & joint
		thisChild = transform; // start with myself
		while (another) {
			lastChild = thisChild;
			another = FindChildRecursive(thisChild);
			
			yield return null; // lets other code catch up
		}
	}

	public Transform FindChildRecursive(Transform next) {
		// set the current item
		if (thisChild.transform.childCount > 0) {
			// Only the first child of each transform gets a body and joint; returning inside the
			// loop skips the rest.
			foreach(Transform child in thisChild.transform) {
				
				Rigidbody body = (Rigidbody) child.gameObject.AddComponent(typeof(Rigidbody));
				body.drag = 0.01f;
				body.angularDrag = 0.01f;
				
				ConfigurableJoint joint = (ConfigurableJoint) child.gameObject.AddComponent(typeof(ConfigurableJoint));
				ConfigurableJointMotion jointMotion = ConfigurableJointMotion.Locked;
				// lastChild is the previous level, so each segment hangs from the one above it;
				// the root must already have a Rigidbody.
				joint.connectedBody = lastChild.rigidbody;
				// Position is locked and rotation left free, making each joint a ball joint.
				joint.xMotion = jointMotion;
				joint.yMotion = jointMotion;
				joint.zMotion = jointMotion;
				joint.configuredInWorldSpace = true;
				
				
				thisChild = child;
				return thisChild; // next tier up
			}
		}
		
		return null;
   
   } 
}
