/*
 * On Start, applies color to each listed particle animator, then schedules its own destruction
 * deleteTime seconds later.
 */
using UnityEngine;

[AddComponentMenu("Gathering/Egg Pop Particles")]
[System.Serializable]
public class EggPopParticles : MonoBehaviour {

	public ParticleAnimator[] animatorsToColor;
	public float deleteTime = 10f;
	/// <summary>
	/// Hidden in the inspector, so it must be set from code before Start to change the tint.
	/// </summary>
	[HideInInspector]
	public Color color = Color.white;
	
	public void Start()
	{
		for(int i=0; i<animatorsToColor.Length; i++)
			Helpers.SetParticleAnimatorColor(animatorsToColor[i], color);
		
		Invoke("Delete", deleteTime);
	}
	
	public void Delete()
	{
		Destroy(gameObject);
	}
}
