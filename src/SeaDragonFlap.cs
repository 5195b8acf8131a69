using UnityEngine;

[System.Serializable]
public class SeaDragonFlap : MonoBehaviour
{
	public BaseEnemy enemy;

	public void Start()
	{
		// Adds the flap event at 2.5 seconds into the clip, once per clip: every instance shares it.
		AnimationEvent animEvent = new AnimationEvent();
		animEvent.time = 2.5f;
		animEvent.functionName = "PlayFlapSound";
		
		// Needs an animation state named "Take 001" on this object.
		AnimationClip clip = animation["Take 001"].clip;
		if (!System.Array.Exists(clip.events, e => e.functionName == animEvent.functionName)) clip.AddEvent(animEvent);
	}

	public void PlayFlapSound()
	{
		GameSounds.instance.EnemyFlap( enemy );
	}
}
