/*
 * Drives a crab enemy that walks with a CharacterController and snips with its claws. Each
 * NewAction call picks the next state: a snip if the squid or the first listed orb is within
 * snipDistance, otherwise orb collection, attack, idle or wander. The claw tags switch between
 * "ReceivesDamage" and "DoesDamage" only inside the Snip coroutine. FixedUpdate tilts
 * crabHidingPlace toward the terrain below before running the base update.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EnemyCrab : BaseEnemy {

	public float snipDistance = 1;
	public float moveSpeed = 5;
	public GameObject[] claws;
	private CharacterController controllerC;
	private Animation animationC;
	
	public LayerMask terrainMask;
	public Transform crabHidingPlace;
	
	public override void Initialize() {
		controllerC = GetComponent(typeof(CharacterController)) as CharacterController;
		animationC = GetComponentInChildren(typeof(Animation)) as Animation;
		SetClawsTag("ReceivesDamage");
	}
	
	public override void FixedUpdate() {
		RaycastHit hit;
		
		if(Physics.Raycast(transformC.position, Vector3.down, out hit, 20, terrainMask)) {
			// Each physics step closes 5% of the remaining angle toward facing back with its up
			// along the terrain normal. If the 20-unit ray down misses, the rotation is left as it
			// is.
			crabHidingPlace.rotation = Quaternion.Slerp(crabHidingPlace.rotation, Quaternion.LookRotation(Vector3.back, hit.normal), 0.05f);
		}
		
		base.FixedUpdate();
	}
	
	public override void Attack() {
		MoveTo(Gameplay.use.activeSquid.transform.position);
	}
	
	public override void MoveTo (Vector3 pos) {	
		// Pinning z keeps the crab in the 2D play plane.
		pos.z = 0;
		Vector3 vectorToPoint = pos - transform.position;
		// Within 0.1 units (squared 0.01) counts as arrived, so the crab decides again.
		if (vectorToPoint.sqrMagnitude < 0.01f) {
			NewAction();
		} else {
			vectorToPoint.y = 0;
			// Offsets longer than one unit become full moveSpeed; for example, (3,0) turns into
			// (5,0). Shorter offsets are used as they are, so the crab slows near its goal.
			if (vectorToPoint.sqrMagnitude > 1)
				vectorToPoint = vectorToPoint.normalized * moveSpeed;
			// y was zeroed above, so an airborne crab only falls at moveSpeed.
			if (!controllerC.isGrounded)
				vectorToPoint.y = -moveSpeed;
			controllerC.Move(vectorToPoint * Time.deltaTime);
		}
	}
	
	public override void CollectOrb () {
		// An empty list, or a first entry that is destroyed or not a GameObject, sends the crab
		// back to NewAction.
		if(nearbyOrbs.Count <= 0 || !(nearbyOrbs[0] as GameObject)) NewAction();
		else {
			GameObject closestOrb = nearbyOrbs[0] as GameObject;
			MoveTo(closestOrb.transform.position);
		}
	}
	
	public override void NewAction() {
		FindOrbs();
		FindEnemies();
		actionTimer = 0;
		
		Vector3 distanceToTarget = Gameplay.use.activeSquid.transform.position - transform.position;
		GameObject closestOrb = nearbyOrbs.Count > 0 ? nearbyOrbs[0] as GameObject : null;
		
		// Squared distances are compared with snipDistance squared; with snipDistance 1, anything
		// closer than 1 unit triggers a snip.
		if (distanceToTarget.sqrMagnitude < (snipDistance * snipDistance) || (closestOrb && (closestOrb.transform.position - transform.position).sqrMagnitude < (snipDistance * snipDistance))) {
			aiState = EnemyAIState.Idle;
			// Moves the timer forward so the time left before timeToNextAction equals the snap
			// length plus the flash time that Snip spends.
			actionTimer = timeToNextAction - animationC["snap"].length - preattackFlashTime;
			StartCoroutine(Snip());
		} else if (nearbyOrbs.Count > 0) {
			aiState = EnemyAIState.CollectOrb;
			animationC.CrossFade("walk");
		} else if (PlayerIsNear()) {
			aiState = EnemyAIState.Attack;
			animationC.CrossFade("walk");
		} else if (Random.Range(0, 2) == 0) {
			aiState = EnemyAIState.Idle;
			animationC.CrossFade("idle");
		} else {
			aiState = EnemyAIState.Move;
			animationC.CrossFade("walk");
		}
	}
	
	public override void OnStateChange(EnemyAIState newState, EnemyAIState oldState) {
		if (newState == EnemyAIState.Move) {
			// The wander goal is up to 40 units left or right, then pushed away from each
			// neighbour. A neighbour 3 units to the right shifts the goal 3 units left.
			trackPoint = transform.position + new Vector3(Random.Range(-40f, 40f), 0, 0);
			foreach (object item in nearbyEnemies) {
				GameObject enemy = item as GameObject;
				trackPoint += new Vector3(transformC.position.x - enemy.transform.position.x, 0, 0);
			}
		}
	}
	
	/// <summary>
	/// The sequence is warning flashes for preattackFlashTime, claws dealing damage for 90% of the
	/// snap clip, and claws back to receiving damage, followed by a 0.5 s tail.
	/// </summary>
	public IEnumerator Snip () {
		visuals.FlashWarningParticles();
		visuals.StartCoroutine(visuals.FlashSpecialColor(visuals.attackColor, numberOfFlashes, preattackFlashTime));
		yield return new WaitForSeconds(preattackFlashTime);
		visuals.SpecialColorOn(visuals.attackColor);
		animationC.CrossFade("snap");
		new MessageEnemyAttack(this);
		SetClawsTag("DoesDamage");
		visuals.damageOnEffect.emit = true;
		yield return new WaitForSeconds(animationC["snap"].length * 0.9f);
		visuals.SpecialColorOff();
		SetClawsTag("ReceivesDamage");
		visuals.damageOnEffect.emit = false;
		yield return new WaitForSeconds(0.5f);
	}
	
	public void SetClawsTag(string tag) {
		for (int i = 0; i < claws.Length; i++) claws[i].tag = tag;
	}
	
	public void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, snipDistance);
		Gizmos.DrawWireSphere(trackPoint, 10);
	}
}
