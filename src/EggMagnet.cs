/*
 * Pulls each egg inside its trigger toward this object, with acceleration growing with distance
 * times force.
 */
using UnityEngine;

[AddComponentMenu("Gathering/Egg Magnet")]
public class EggMagnet : MonoBehaviour
{
	public float force = 1.5f;
	
	Transform transformC; // internal
	public void Awake()
	{
		transformC = transform;
	}
	
	public void OnTriggerStay(Collider col)
	{
		if(col.gameObject.CompareTag("Egg"))
			col.rigidbody.AddForce(
				(transformC.position - col.transform.position) * force,
				ForceMode.Acceleration
			);
	}
}
