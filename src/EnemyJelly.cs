/*
 * Drives a jelly that collects orbs, attacks only in a group, flees from a nearby player, or
 * idles. Entering Attack starts AttackPattern, which sets isAttacking so NewAction makes no
 * decisions until the pattern and its cooldown end. Movement uses the base MoveTo plus a short
 * bubble-jet burst on each call.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EnemyJelly : BaseEnemy {
	public int minFriendsToAttack = 1;
	private bool isAttacking = false;
	
	public override void NewAction() {
		// Blocks new decisions mid-attack, so the pattern's own state changes cannot restart it.
		if (isAttacking) return;
		FindEnemies();
		FindOrbs();
		actionTimer = 0;
		if (nearbyOrbs.Count > 0) aiState = EnemyAIState.CollectOrb;
		else if (nearbyEnemies.Count > minFriendsToAttack) aiState = EnemyAIState.Attack;
		else if (PlayerIsNear()) aiState = EnemyAIState.Flee;
		else aiState = EnemyAIState.Idle;
	}
	
	public override void OnStateChange(EnemyAIState newState, EnemyAIState oldState) {
		if (newState == EnemyAIState.Attack) StartCoroutine(AttackPattern());
		else {
			isTakingDamage = true;
			isDealingDamage = false;
		}
		base.OnStateChange(newState, oldState);
	}
	
	public IEnumerator AttackPattern() {
		// Guards against a second copy starting while one is running.
		if(isAttacking) yield break;
		isAttacking = true;
		visuals.damageOnEffect.emit = true;
		StartCoroutine(AttackColors());
		StartCoroutine("AttackTurn");
		// Turning is three times faster while aiming; dividing by the same factor below restores
		// it.
		turnTorque = turnTorque * 3;
		yield return new WaitForSeconds(Random.Range(0.8f, 1.2f));
		StopCoroutine("AttackTurn");
		turnTorque = turnTorque / 3;
		// The lunge forward happens after the aiming phase of 0.8 to 1.2 s.
		rigidbodyC.AddRelativeForce(Vector3.forward * 3000, ForceMode.Acceleration);
		StartCoroutine(FireJets(1));
		new MessageEnemyAttack(this);
		yield return new WaitForSeconds(1.0f);
		visuals.SpecialColorOff();
		aiState = EnemyAIState.Idle;
		tag = "ReceivesDamage";
		visuals.damageOnEffect.emit = false;
		// The cooldown keeps isAttacking set, so NewAction stays blocked for another 1.3 to 2 s.
		yield return new WaitForSeconds(Random.Range(1.3f, 2f));
		isAttacking = false;
	}
	
	public IEnumerator AttackColors() {
		visuals.FlashWarningParticles();
		// The damage tag is set only after the warning flashes finish, and they run alongside the
		// aiming wait.
		yield return visuals.StartCoroutine(visuals.FlashSpecialColor(visuals.attackColor, numberOfFlashes, preattackFlashTime));
		visuals.SpecialColorOn(visuals.attackColor);
		tag = "DoesDamage";
	}
	
	public IEnumerator AttackTurn() {
		while (true) {
			TurnTowards(Gameplay.use.activeSquid.transform.position);
			yield return new WaitForFixedUpdate();
		}
	}
	
	public override void MoveTo(Vector3 pos) {
		// Each MoveTo call starts a burst that lasts about one frame.
		StartCoroutine(FireJets(Time.deltaTime));
		base.MoveTo(pos);
	}
	
	public IEnumerator FireJets (float t) {
		float timeToDie = t;
		while (timeToDie > 0) {
			timeToDie -= Time.deltaTime;
			ParticleEmitter bubbleEmitter = SpecialEffectsManager.use.bubbleEmitter;
			int spawnRate = Random.Range(0, 4);
			spawnRate = 1;
			for (int i = 0; i < spawnRate; i++) {
				// Bubbles appear behind the body. Their size and lifetime scale with
				// Helpers.PercentInRange of squared speed between 1 and 5.
				bubbleEmitter.Emit(transformC.position + transformC.forward * -1.0f * transformC.localScale.z,
									Random.insideUnitSphere * 1.0f * transformC.localScale.z,
									Random.Range(bubbleEmitter.minSize, bubbleEmitter.maxSize) * Helpers.PercentInRange(rigidbodyC.velocity.sqrMagnitude, 1.0f, 5.0f),
									Random.Range(bubbleEmitter.minEnergy, bubbleEmitter.maxEnergy) * Helpers.PercentInRange(rigidbodyC.velocity.sqrMagnitude, 1.0f, 5.0f),
									Color.white);
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Attacks happen through AttackPattern, which starts on the state change.
	/// </summary>
	public override void Attack() {}

	public void OnEnemyDie() {
		rigidbody.drag = 2;
		animation.Stop();
	}
}
