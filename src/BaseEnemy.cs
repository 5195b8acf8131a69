using System.Collections;
using UnityEngine;

/// <summary>
/// Common enemy AI: a state machine run each physics step, senses for eggs, enemies and the squid,
/// damage to and from tentacles, and death.
/// </summary>
[System.Serializable]
public class BaseEnemy : Enemy {
	public string enemyName = "Enemy";
	public string enemyNamePlural = "Enemies";
	public int points = 100;
	public float health = 3;
	public float damage = 0.5f; // dealt to a tentacle segment per hit
	public float moveForce = 10;
	public float turnTorque = 5;
	public float senseDistance = 20; // range for orbs, enemies and the squid
	public float timeToNextAction = 3;
	public float preattackFlashTime = 1;
	public int numberOfFlashes = 4;
	public bool isTakingDamage = true;
	public bool isDealingDamage = false;
	
	[HideInInspector] public float actionTimer;
	[HideInInspector] public Vector3 trackPoint;
	[HideInInspector] public int deathHandlers = 0;
	[HideInInspector] public ArrayList nearbyOrbs = new ArrayList();
	[HideInInspector] public ArrayList nearbyEnemies = new ArrayList();
	[HideInInspector] public Transform transformC;
	[HideInInspector] public Rigidbody rigidbodyC;
	[HideInInspector] public EnemyVisuals visuals;
	
	EnemyAIState state = EnemyAIState.Idle;
	bool isDead = false;
	
	public EnemyAIState aiState {
		get { return state; }
		set {
			EnemyAIState old = state;
			state = value;
			if (old != value) OnStateChange(value, old);
		}
	}
	
	public void Awake() {
		transformC = transform;
		rigidbodyC = rigidbody;
		visuals = GetComponent(typeof(EnemyVisuals)) as EnemyVisuals;
		// The first physics step picks an action.
		actionTimer = timeToNextAction;
		Initialize();
	}
	
	public virtual void Initialize() {}
	
	public virtual void FixedUpdate() {
		if (isDead || !Gameplay.use || !Gameplay.use.activeSquid) return;
		actionTimer += Time.deltaTime;
		if (actionTimer > timeToNextAction) NewAction();
		switch (aiState) {
			case EnemyAIState.Attack: Attack(); break;
			case EnemyAIState.Move: MoveTo(trackPoint); break;
			case EnemyAIState.CollectOrb: CollectOrb(); break;
			case EnemyAIState.Flee: MoveTo(transformC.position * 2 - Gameplay.use.activeSquid.transform.position); break;
		}
	}
	
	/// <summary>
	/// Default choice: go for the nearest orb, else attack a squid in range, else idle.
	/// </summary>
	public virtual void NewAction() {
		FindOrbs();
		actionTimer = 0;
		if (nearbyOrbs.Count > 0) aiState = EnemyAIState.CollectOrb;
		else if (PlayerIsNear()) {
			aiState = EnemyAIState.Attack;
			new MessageEnemyAttack(this);
		}
		else aiState = EnemyAIState.Idle;
	}
	
	public virtual void OnStateChange(EnemyAIState newState, EnemyAIState oldState) {}
	
	public virtual void Attack() {
		MoveTo(Gameplay.use.activeSquid.transform.position);
	}
	
	public virtual void MoveTo(Vector3 pos) {
		TurnTowards(pos);
		rigidbodyC.AddForce(transformC.forward * moveForce);
	}
	
	public virtual void CollectOrb() {
		if (nearbyOrbs.Count <= 0 || !(nearbyOrbs[0] as GameObject)) NewAction();
		else MoveTo((nearbyOrbs[0] as GameObject).transform.position);
	}
	
	public void TurnTowards(Vector3 pos) {
		// The torque axis is forward x direction, strongest when the target is side-on.
		rigidbodyC.AddTorque(Vector3.Cross(transformC.forward, (pos - transformC.position).normalized) * turnTorque);
	}
	
	public bool PlayerIsNear() {
		return Distance(Gameplay.use.activeSquid.gameObject) < senseDistance * senseDistance;
	}
	
	public void FindOrbs() {
		FindNear(nearbyOrbs, EggManager.use.eggsActive);
	}
	
	public void FindEnemies() {
		FindNear(nearbyEnemies, FindObjectsOfType(typeof(BaseEnemy)));
	}
	
	// Fills the list with the GameObjects in range, nearest first, leaving this one out.
	void FindNear(ArrayList list, IEnumerable items) {
		list.Clear();
		foreach (Component item in items) {
			if (!item || item.gameObject == gameObject) continue;
			float d = Distance(item.gameObject);
			if (d > senseDistance * senseDistance) continue;
			int i = 0;
			while (i < list.Count && Distance(list[i] as GameObject) < d) i++;
			list.Insert(i, item.gameObject);
		}
	}
	
	// Squared distance.
	float Distance(GameObject other) {
		return (other.transform.position - transformC.position).sqrMagnitude;
	}
	
	public void OnCollisionEnter(Collision col) {
		if (isDead) return;
		Tentacle tentacle = col.gameObject.GetComponent(typeof(Tentacle)) as Tentacle;
		Egg egg = col.gameObject.GetComponent(typeof(Egg)) as Egg;
		// The part of this enemy that was hit, e.g. a crab's claw.
		Collider part = col.contacts.Length > 0 ? col.contacts[0].thisCollider : collider;
		if (tentacle && (isDealingDamage || CompareTag("DoesDamage") || part.CompareTag("DoesDamage"))) tentacle.Damage(damage);
		else if (tentacle && (isTakingDamage || CompareTag("ReceivesDamage") || part.CompareTag("ReceivesDamage"))) Damage(1, col, "tentacle", col.gameObject);
		// Collecting an orb eats it.
		if (egg && aiState == EnemyAIState.CollectOrb) {
			new MessageEggDestroyed(egg);
			Destroy(egg.gameObject);
		}
	}
	
	// Pushed into a collector: killed outright.
	public void OnTriggerEnter(Collider col) {
		if (col.gameObject.CompareTag("Collector")) Damage(health, null, "collector", col.gameObject);
	}
	
	public virtual void Damage(float amount, Collision col, string type, GameObject source) {
		if (isDead) return;
		health -= amount;
		new MessageEnemyDamaged(this, amount, type, source);
		if (visuals) visuals.StartCoroutine(visuals.FlashSpecialColor(visuals.damageColor, 1, 0.2f));
		if (health > 0) return;
		isDead = true;
		new MessageEnemyDied(this, type, source);
		StartCoroutine(Die());
	}
	
	// Components' OnEnemyDie handlers raise deathHandlers while they run; the enemy goes once all are done.
	IEnumerator Die() {
		gameObject.SendMessage("OnEnemyDie", this, SendMessageOptions.DontRequireReceiver);
		yield return null;
		while (deathHandlers > 0) yield return null;
		Destroy(gameObject);
	}
}
