using UnityEngine;

[System.Serializable]
public class MessageEggAttached : Message {
	
	public Egg egg;
	public Tentacle tentacle;
	public Squid squid;
	
	/// <summary>
	/// Requires a tentacle whose base has a squid; the squid is taken from it here.
	/// </summary>
	public MessageEggAttached(Egg egg, Tentacle tentacle) : base("gameplay") {
		this.egg = egg;
		this.tentacle = tentacle;
		squid = tentacle.@base.squid;
		Send();
	}
}

[System.Serializable]
public class MessageEggCollected : Message {
	
	public Egg egg;
	public Collector collector; 
	public ScoreCombo combo;
	
	public MessageEggCollected(Egg egg, Collector collector) : base("gameplay") {
		this.egg = egg;
		this.collector = collector;
		// Looks up the "collect" combo when the message is built, so it reflects that moment.
		combo = (ScoreCombo) ScoreManager.use.keeper.GetCombo("collect");
		Send();
	}
}

// This event should be sent when an egg is destroyed.
[System.Serializable]
public class MessageEggDestroyed : Message {
	public Egg egg;
	
	public MessageEggDestroyed(Egg egg) : base("gameplay") {
		this.egg = egg;
		Send();
	}
}

// This event should be sent when attached eggs are detached.
[System.Serializable]
public class MessageEggsDetached : Message {
	
	public Egg[] eggs;
	
	public MessageEggsDetached(Egg[] eggs) : base("gameplay") {
		this.eggs = eggs;
		Send();
	}
}

// This event should be sent when an enemy attacks a squid.
[System.Serializable]
public class MessageEnemyAttack : Message {
	public BaseEnemy enemy;
	
	public MessageEnemyAttack(BaseEnemy enemy) : base("enemy") {
		this.enemy = enemy;
		Send();
	}
}

// This event should be sent when an enemy is damaged.
[System.Serializable]
public class MessageEnemyDamaged : Message {
	public BaseEnemy enemy;
	public float amount;
	public string type;
	public GameObject source;
	
	public MessageEnemyDamaged(BaseEnemy enemy, float amount, string type, GameObject source) : base("enemy") {
		this.enemy = enemy;
		this.amount = amount;
		this.type = type;
		this.source = source;
		Send();
	}
}

// This event should be sent when an enemy dies.
[System.Serializable]
public class MessageEnemyDied : Message {
	public BaseEnemy enemy;
	public string type;
	public GameObject source;
	public EnemyVisuals enemyVisuals;
	
	public MessageEnemyDied(BaseEnemy enemy, string type, GameObject source) : base("enemy") {
		this.enemy = enemy;
		this.type = type;
		this.source = source;
		// Null when the enemy has no EnemyVisuals component.
		enemyVisuals = (EnemyVisuals) enemy.GetComponent(typeof(EnemyVisuals));
		Send();
	}
}


// This event is sent when a spawnpoint removes a spawnable from its list.
[System.Serializable]
public class MessageSpawnableRemoved : Message {
	
	public Spawnable spawnable;
	public Egg egg;
	public BaseEnemy enemy;
	public SpawnPoint spawnedFrom;
	
	public MessageSpawnableRemoved(Spawnable spawnable) : base("gameplay") {
		this.spawnable = spawnable;
		egg = (Egg) spawnable.GetComponent(typeof(Egg));
		// Looks up the Enemy component and casts to BaseEnemy; each lookup here is null when the
		// component is absent.
		enemy = (BaseEnemy) spawnable.GetComponent(typeof(Enemy));
		spawnedFrom = (SpawnPoint) spawnable.GetComponent(typeof(SpawnPoint));
		Send();
	}
}

// This event is sent when a spawnpoint is spawned.
[System.Serializable]
public class MessageSpawnableSpawned : Message {
	
	public Spawnable spawnable;
	public Egg egg;
	public BaseEnemy enemy;
	public SpawnPoint spawnedFrom;
	
	public MessageSpawnableSpawned(Spawnable spawnable) : base("gameplay") {
		this.spawnable = spawnable;
		egg = (Egg) spawnable.GetComponent(typeof(Egg));
		// Same lookups as MessageSpawnableRemoved.
		enemy = (BaseEnemy) spawnable.GetComponent(typeof(Enemy));
		spawnedFrom = (SpawnPoint) spawnable.GetComponent(typeof(SpawnPoint));
		Send();
	}
}

// This event should be sent when a squid spawns.
[System.Serializable]
public class MessageSquidSpawned : Message {
	public Squid squid;
		
	public MessageSquidSpawned(Squid squid) : base("gameplay") {
		this.squid = squid;
		Send();
	}
}

// This event should be sent when a new segment gets attached.
[System.Serializable]
public class MessageTentacleSegmentAdded : Message {
	public Tentacle tentacle;
	
	public MessageTentacleSegmentAdded(Tentacle tentacle) : base("squidy") {
		this.tentacle = tentacle;
		Send();
	}
}

// This event should be sent on a tentacle segment break.
[System.Serializable]
public class MessageTentacleSegmentBroken : Message {
	
	public Tentacle tentacle;
	public Tentacle previousTentacle; // so we know which tentacle segment gets biten off
	public TentacleBase @base;

	public MessageTentacleSegmentBroken(Tentacle tentacle, Tentacle previousTentacle, TentacleBase @base) : base("squidy") {
		this.tentacle = tentacle;
		this.previousTentacle = previousTentacle;
		this.@base = @base;
		Send();
	}
}

// This event should be sent when a timer is finished.
[System.Serializable]
public class MessageTimerFinished : Message {
	public MessageTimerFinished() : base("gameplay") {
		Send();
	}
}

// This event is sent when a new game starts.
[System.Serializable]
public class MessageNewGame : Message {
	public MessageNewGame() : base("gameplay") {
		Send();
	}
}
