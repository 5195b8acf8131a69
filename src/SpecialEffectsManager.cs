using UnityEngine;

// Shared effect emitters of the level.
[AddComponentMenu("Gameplay/Special Effects Manager")]
public class SpecialEffectsManager : MonoBehaviour
{
	public static SpecialEffectsManager use;
	
	public ParticleEmitter bubbleEmitter;
	
	public void Awake()
	{
		use = this;
	}
}
