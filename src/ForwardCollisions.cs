/*
 * Relays each collision this object receives to forwardTo's OnCollisionEnter handlers, if it has
 * any.
 */
using UnityEngine;

[System.Serializable]
public class ForwardCollisions : MonoBehaviour {
	public GameObject forwardTo;

	public void OnCollisionEnter (Collision col)
	{
		forwardTo.SendMessage("OnCollisionEnter", col, SendMessageOptions.DontRequireReceiver);
	}
}
