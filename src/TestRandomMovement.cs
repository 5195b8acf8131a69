/*
 * Wanders an object: each second NewTarget shifts the goal up to 10 units in x and y, and each
 * frame SeekTarget moves toward it at speed, turning at most turnSpeed degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class TestRandomMovement : MonoBehaviour {
	public float speed = 7;
	public float turnSpeed = 130; //per second
	public float avoidDistance = 1;
	private Vector3 newPos;
	
	public void Start() {
		newPos = transform.position;
		InvokeRepeating("NewTarget", Random.Range(0f,1f), 1f);
	}
	
	public void Update() {
		SeekTarget();
	}
	
	public void SeekTarget() {
		Vector3 toGoal = newPos - transform.position;
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(transform.position, toGoal, out hit, avoidDistance)) {
			// A hit within avoidDistance nudges the goal one unit along the normal in x and y.
			newPos += new Vector3(hit.normal.x, hit.normal.y, 0);
			toGoal = newPos - transform.position;
		}
		
		transform.position = transform.position + toGoal.normalized * speed * Time.deltaTime;
		transform.rotation = Quaternion.FromToRotation(Vector3.forward, Vector3.RotateTowards(transform.forward, toGoal, turnSpeed * Mathf.Deg2Rad * Time.deltaTime, 0));
	}
	
	public void NewTarget() {
			newPos += (Vector3)(Random.insideUnitCircle * 10);
	}
}
