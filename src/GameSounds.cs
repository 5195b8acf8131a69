/*
 * Routes gameplay events to sounds played through one shared SoundPlayer. Awake publishes the
 * component as the static instance, and Start subscribes it to the enemy, gameplay and squid
 * channels. Each handler reads a position from the message or caller and picks a clip name and a
 * third argument, sometimes by the enemy's runtime type or its enemyName string. Other components
 * call the public methods directly through the instance. Update keeps the underwater loop's volume
 * at 1 or 0 from the global mute flag.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("Sounds/Game Sound Manager")]
[System.Serializable]
public class GameSounds : MonoBehaviour
{

	public SoundPlayer player;
	public bool		debugSoundTriggers = true;

	public AudioSource underwaterLoop;
	
	/// <summary>
	/// Set in Awake, so a GameSounds that wakes later replaces an earlier one, and callers reading
	/// it before any Awake get null.
	/// </summary>
	public static GameSounds instance;

	public void Awake()
	{
		instance = this;
	}

	public void Start()
	{
		// Subscribes to three channels; the underscore-prefixed handlers below are called by
		// message type.
		Messenger.instance.Listen( "enemy", this );
		Messenger.instance.Listen( "gameplay", this );
		Messenger.instance.Listen( "squidy", this );
	}

	public void Update( )
	{
		// This runs every frame, so changing the mute flag takes effect on the next frame with no
		// fade.
		underwaterLoop.volume = !Global.instance.muteSound ? 1 : 0;
	}

	// TENTACLES

	public void _TentacleSegmentAdded( MessageTentacleSegmentAdded msg )
	{
		Vector3 pos = msg.tentacle.transform.position;
	}

	public void _TentacleSegmentBroken( MessageTentacleSegmentBroken msg )
	{
		Vector3 pos = msg.tentacle.transform.position;

		player.Play("breakTentacle", pos, 2.0f );
	}

	// ENEMIES

	public void _EnemyDamaged( MessageEnemyDamaged msg )
	{
		Vector3 pos = msg.enemy.transform.position;
		player.Play("enemyHit", pos, 0.9f );
	}

	public void _EnemyDied( MessageEnemyDied msg )
	{
		Vector3 pos = msg.enemy.transform.position;
		player.Play("enemyDied", pos, 1 );

		// The check compares exact runtime types, so a subclass of EnemyJelly, EnemyAngler or
		// EnemyCrab falls through to the final branch.
		Type type = msg.enemy.GetType();

		if( type == typeof( EnemyJelly ) )
			player.Play( "jellyDied", pos, 0.7f );
		else if( type == typeof( EnemyAngler ) )
			player.Play( "enemyDied", pos, 1 );
		else if( type == typeof( EnemyCrab ) )
			player.Play( "enemyDied", pos, 1 );
		else
			player.Play( "enemyDied", pos, 1 );
	}

	public void _EnemyAttack( MessageEnemyAttack msg )
	{
		Vector3 pos = msg.enemy.transform.position;
		Type type = msg.enemy.GetType();

		if( type == typeof( EnemyJelly ) )
			player.Play( "jellyAttack", pos, 1 );
		else if( type == typeof( EnemyAngler ) )
			player.Play( "anglerAttack", pos, 1 );
		else if( type == typeof( EnemyCrab ) )
			player.Play( "crabAttack", pos, 6 );
		else if( type == typeof( EnemyClam ) )
			player.Play( "clamAttack", pos, 3 );
		else
			player.Play( "jellyAttack", pos, 1 );
	}

	public void EnemyMoan( BaseEnemy enemy )
	{
		Vector3 pos = enemy.transform.position;
		string type = enemy.enemyName;

		// The names are matched exactly. Any name other than "Eel" still gets seaDragonMoan, at 1f
		// rather than 1.5f.
		if( type == "Eel" )
			player.Play("eelMoan", pos, 1.5f);
		else if( type == "Sea Dragon" )
			player.Play("seaDragonMoan", pos, 1.5f );
		else
			player.Play("seaDragonMoan", pos, 1f );
	}
	
	public void EnemyFlap( BaseEnemy enemy )
	{
		// localPosition matches the world position only when the enemy has no parent. A name other
		// than the two below plays nothing.
		Vector3 pos = enemy.transform.localPosition;
		string type = enemy.enemyName;

		if( type == "Eel" )
			player.Play("eelFlap", pos, 1.8f );
		else if( type == "Sea Dragon" )
			player.Play("seaDragonFlap", pos - new Vector3(0,0,10), 4f );
	}

	// EGGS

	public void _EggAttached( MessageEggAttached msg )
	{
		Vector3 pos = msg.egg.transform.position;
		player.Play("grabEgg", pos, 1.5f );
	}

	public IEnumerator _EggCollected( MessageEggCollected msg )
	{
		// get world position of the egg
		Vector3 pos = msg.egg.transform.position;
		player.Play("pop", pos, 1 );
		// The second clip plays 0.1 seconds later at the position copied before the wait, so it
		// still plays at that spot if the egg moves or is destroyed.
		yield return new WaitForSeconds(0.1f);
		player.Play("collectEgg", pos, 3 );
		
		yield break;
	}
	
	public void _EggsDetached()
	{
	}

	// SQUID

	public void GenericHit( Vector3 pos )
	{
		player.Play("genericHit", pos, 3);
	}

	public void Swish( float vel )
	{
		// Speeds between 90 and 120 are mapped onto 0.8 to 1.2, given these arguments. The clip
		// plays at the active squid, so Gameplay.use.activeSquid must be set.
		float pitchMul = Helpers.RemapRange( vel, 90, 120, 0.8f, 1.2f );
		player.Play( "swish", Gameplay.use.activeSquid.transform.position, pitchMul );
	}

	public void HighSwish( float vel )
	{
		// Scaling first means a vel of 70 is remapped as 105, the same value a plain Swish gets at
		// 105.
		vel = vel * 1.5f;
		float pitchMul = Helpers.RemapRange( vel, 90, 120, 0.8f, 1.2f );
		player.Play( "swish", Gameplay.use.activeSquid.transform.position, pitchMul );
	}
	
	// EXTERNAL
	public void PlayTrack( string b )
	{
		// Plays by name alone, with no position or third argument.
		player.Play(b);
	}

	public void Boost()
	{
		player.Play("boost", Gameplay.use.activeSquid.transform.position, 0.7f);
	}

	public void BoostRecharge()
	{
		player.Play("boostRecharge", Gameplay.use.activeSquid.transform.position, 0.7f);
	}
}
