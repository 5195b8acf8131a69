/*
 * Drives an eel that steers a moveDir vector at a limited turn rate and pushes its rigidbody along
 * it. The force fades as speed along moveDir nears maxSpeed. The force is applied at a point that
 * wobbles along the body, which makes it sway. NewAction attacks when the squid is in the vision
 * cone or near, follows a visible orb, or wanders. A coroutine loop moans every few seconds, and
 * Chomp works the mouth while attacking.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EnemyEel : BaseEnemy {
	public float attackConeDistance = 60;
	public float attackConeAngle = 60;
	public float forceSineFrequency = 1;
	public float forceSineAmplitude = 1;
	
	public float maxSpeed = 50;
	public float turnSpeed = 70;
	
	public LayerMask moveRayMask;
	
	public Transform mouth;
	
	private GameObject followOrb;
	private Vector3 moveDir;
	
	public override void Initialize() {
		StartCoroutine(MoanDelay());
		moveDir = transformC.forward;
	}
	
	public override void Attack() {
		MoveTo(Gameplay.use.activeSquid.transform.position);
	}
	
	public IEnumerator MoanDelay() {
		// The integer Range waits 1 to 4 whole seconds. MoanSound restarts this coroutine, so the
		// loop never ends.
		yield return new WaitForSeconds(Random.Range(1, 5));
		MoanSound();
	}
	
	public void MoanSound() {
		GameSounds.instance.EnemyMoan(this);
		StartCoroutine(MoanDelay());
	}
	
	public override void MoveTo(Vector3 pos) {
		//turn
		Vector3 normTargetDir = pos - transformC.position;
		// The direction turns at most turnSpeed degrees per second, and a zero magnitude change
		// keeps its length.
		moveDir = Vector3.RotateTowards(moveDir, normTargetDir, turnSpeed * Mathf.Deg2Rad * Time.deltaTime, 0);
		
		//force
		float force = Mathf.Lerp(moveForce, 0, Vector3.Project(rigidbodyC.velocity, moveDir).magnitude / maxSpeed);
		// Pushing behind the centre, offset by the sine term, adds torque; Acceleration mode
		// ignores mass.
		rigidbodyC.AddForceAtPosition(force * moveDir, transformC.position - moveDir + ModulatedForcePoint(), ForceMode.Acceleration);
		
		if (aiState == EnemyAIState.Move) {
			// While wandering, a new goal is picked when something blocks the line to it or the
			// eel is within 7 units (7 squared is 49).
			if (Physics.Raycast(transformC.position, normTargetDir, normTargetDir.magnitude, moveRayMask) || normTargetDir.sqrMagnitude < 49) {
				trackPoint = SelectMovePoint();
			}
		}
	}
	
	public override void CollectOrb() {
		if (!followOrb) NewAction();
		else MoveTo(followOrb.transform.position);
	}
	
	public override void NewAction() {
		FindOrbs();
		followOrb = null;
		actionTimer = 0;
		aiState = EnemyAIState.Idle;

		if (PointInVisionCone(Gameplay.use.activeSquid.transform.position) || PlayerIsNear()) aiState = EnemyAIState.Attack;

		// Each visible orb overrides the previous one and any attack, so the last matching orb
		// wins.
		foreach (object item in nearbyOrbs) {
			GameObject orb = item as GameObject;
			if (PointInVisionCone(orb.transform.position)) {
				followOrb = orb;
				aiState = EnemyAIState.CollectOrb;
			}
		}
		
		if(aiState == EnemyAIState.Idle) aiState = EnemyAIState.Move;
	}
	
	public bool PointInVisionCone(Vector3 p) {
		Vector3 normTargetDir = p - transformC.position;
		return (normTargetDir.sqrMagnitude <= attackConeDistance * attackConeDistance && 
			Vector3.Angle(normTargetDir, moveDir) <= attackConeAngle);
	}
	
	public Vector3 SelectMovePoint() {
		// Rotates moveDir about z by a random angle within the cone and scales it to the cone
		// distance.
		Vector3 movePoint = Quaternion.Euler(0, 0, Random.Range(-attackConeAngle, attackConeAngle)) * moveDir * attackConeDistance;
		RaycastHit hit;
		// A hit pushes the goal back out along the surface normal by twice the cone distance.
		if (Physics.Raycast(transformC.position, movePoint, out hit, attackConeDistance, moveRayMask)) movePoint += 2 * hit.normal * attackConeDistance;
		movePoint.z = 0;
		return movePoint + transformC.position;
	}
	
	public Vector3 ModulatedForcePoint() {
		return forceSineAmplitude * Mathf.Sin(2 * Mathf.PI * forceSineFrequency * Time.time) * transformC.forward;
	}
	
	public override void OnStateChange(EnemyAIState newState, EnemyAIState oldState) {
		if (newState == EnemyAIState.Move) trackPoint = SelectMovePoint();
		// The string forms let StopCoroutine halt the Chomp loop whenever the state leaves Attack.
		if (newState == EnemyAIState.Attack) StartCoroutine("Chomp");
		else StopCoroutine("Chomp");
	}
	
	public override void Damage(float amount, Collision col, string type, GameObject source) {
		base.Damage(amount, col, type, source);
		aiState = EnemyAIState.Attack;
		// Being hit forces an attack and leaves only 2 seconds before timeToNextAction.
		actionTimer = timeToNextAction - 2;
	}
	
	public IEnumerator Chomp() {
		while (mouth) {
			yield return StartCoroutine(AnimateMouth());
		}
	}
	
	public IEnumerator AnimateMouth() {
		float t = 0;
		while (t < 1) {
			// One sine cycle over about a second swings the jaw up to 35 degrees each way, and the
			// jaw is reset afterward.
			mouth.localRotation = Quaternion.Euler(35 * Mathf.Sin(2 * Mathf.PI * t), 0, 0);
			t += Time.deltaTime;
			yield return null;
		}
		mouth.localRotation = Quaternion.identity;
	}
	
	public void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawRay(transform.position, moveDir * 20);
		Gizmos.DrawWireSphere(trackPoint, 7);
	}
}
