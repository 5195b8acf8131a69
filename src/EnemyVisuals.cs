/*
 * Drives an enemy's material colours and particle effects. Start builds one death particle object
 * per prefab under the matching parent, picks a random, fully saturated egg colour, and writes it
 * into the egg and skin materials and the particle animators. It also stores the skin's own colour
 * so later effects can restore it. A flash sets isFlashing, which stops any running fade. On death
 * the particles are detached and start emitting while all the tinted colours fade to black.
 */
using UnityEngine;
using IEn = System.Collections.IEnumerator;
using WFS = UnityEngine.WaitForSeconds;

[AddComponentMenu("Enemies/Enemy Visuals")]
[System.Serializable]
public class EnemyVisuals : MonoBehaviour {
	public float fadeOutTime = 1;
	public SkinnedMeshRenderer skinnedMeshRenderer;
	public ParticleEmitter[] hitEffectPrefabs;
	public EnemyDeathParticles[] particleEmitterPrefabs;
	public Transform[] particleEmitterParents;
	/// <summary>
	/// Filled in Start with one entry per particleEmitterPrefabs item; particleEmitterParents must
	/// be at least as long.
	/// </summary>
	EnemyDeathParticles[] deathParticles;
	public int eggMaterialIndex;
	public int skinMaterialIndex;
	
	public Color attackColor = new Color(1,1,1,1);
	public Color damageColor = new Color(1,0,0,1);	
	[HideInInspector] public Color skinColor;
	[HideInInspector] public Color eggColor;
	
	public	bool	isFlashing = false;
	
	public ParticleEmitter attackWarningPrefab;
	public Vector3 attackWarningOffset;
	
	public ParticleEmitter damageOnPrefab;
	[HideInInspector] public ParticleEmitter damageOnEffect;
	public Vector3 damageEffectOffset;
	
	public void Start() {		
		deathParticles = new EnemyDeathParticles[particleEmitterPrefabs.Length];
		for(int i=0; i<particleEmitterPrefabs.Length; i++) {
			EnemyDeathParticles p = (EnemyDeathParticles)Instantiate(particleEmitterPrefabs[i]);
			p.transformC.parent = particleEmitterParents[i];
			// The prefab's own position and rotation are reused as the offset from the assigned
			// parent.
			p.transformC.localPosition = particleEmitterPrefabs[i].transformC.position;
			p.transformC.localRotation = particleEmitterPrefabs[i].transformC.rotation;
			deathParticles[i] = p;
		}
		// A random hue with saturation 1 and value 0.91 gives each enemy a vivid egg colour.
		eggColor = (new ColorHSV(Random.Range(0f,360f),1f,0.91f)).ToColor();
		
		skinnedMeshRenderer.materials[eggMaterialIndex].SetColor("_Color", eggColor);
		skinnedMeshRenderer.materials[eggMaterialIndex].SetColor("_Glow_Color", eggColor);
		skinnedMeshRenderer.materials[skinMaterialIndex].SetColor("_TexColor", eggColor);
		skinColor = skinnedMeshRenderer.materials[skinMaterialIndex].GetColor("_Color");
		
		foreach(EnemyDeathParticles p in deathParticles ) {
			if (p.floatyAnimator) Helpers.SetParticleAnimatorColor(p.floatyAnimator, eggColor);
			if (p.heavyAnimator) Helpers.SetParticleAnimatorColor(p.heavyAnimator, skinColor);
		}
		
		
		if (damageOnPrefab) {
			damageOnEffect = (ParticleEmitter)Instantiate(damageOnPrefab);
			damageOnEffect.transform.parent = transform;
			damageOnEffect.transform.localPosition = damageEffectOffset;
		}
	}
	
	public void SpecialColorOn(Color color) {
		skinnedMeshRenderer.materials[skinMaterialIndex].color = color;
	}
	
	public void SpecialColorOff() {
		skinnedMeshRenderer.materials[skinMaterialIndex].color = skinColor;
	}
	
	/// <summary>
	/// Interpolates in HSV from the skin material's current colour to color over t seconds. At t=2
	/// with 1.5 seconds left, progress is 0.25. It stops early, without the final snap, as soon as
	/// a flash is running.
	/// </summary>
	public IEn FadeSpecialColor(Color color, float t) {
		ColorHSV start = new ColorHSV(skinnedMeshRenderer.materials[skinMaterialIndex].color);
		ColorHSV target = new ColorHSV(color);
		float time = t;
		ColorHSV current;
		while(time > 0) {
			if (isFlashing) yield break;
			current = ColorHSV.Lerp(start,target, 1 - time / t);
			skinnedMeshRenderer.materials[skinMaterialIndex].color = current.ToColor();
			time -= Time.deltaTime;
			yield return null;
		}
		skinnedMeshRenderer.materials[skinMaterialIndex].color = color;	
		yield return null;
	}
	
	/// <summary>
	/// Each of the n flashes spends half of its t/n share on color and half on the stored skin
	/// colour, so t=1 and n=4 give 0.125 seconds per phase.
	/// </summary>
	public IEn FlashSpecialColor(Color color, int n, float t) {
		isFlashing = true;
		Color sc = skinColor;
		float tl = (t / n) * 0.5f;
		for(int i = 0; i < n; i++) {
			skinnedMeshRenderer.materials[skinMaterialIndex].color = color;
			yield return new WFS(tl);
			skinnedMeshRenderer.materials[skinMaterialIndex].color = sc;
			yield return new WFS(tl);
		}
		
		isFlashing = false;
		yield return null;
	}
	
	public IEn OnEnemyDie(BaseEnemy enemy) {
		// deathHandlers stays raised for the whole fade and drops only after it ends.
		enemy.deathHandlers++;
		ActivateDeathParticles(deathParticles);
		yield return StartCoroutine(FadeOutMaterials(fadeOutTime));
		enemy.deathHandlers--;
		yield return null;
	}
	
	private void ActivateDeathParticles(EnemyDeathParticles[] particles) {
		foreach(EnemyDeathParticles p in particles) {				
			// Unparenting keeps the particles in the world while the enemy fades.
			p.transform.parent = null;
			if (p.distortEmitter) p.distortEmitter.emit = true;
			if (p.floatyEmitter) p.floatyEmitter.emit = true;
			if (p.heavyEmitter) p.heavyEmitter.emit = true;
		}
	}

	public IEn	FadeOutMaterials(float time) {
		float c = 0;
		float t = time;
		
		// Each frame c rises by that frame's share of time, so with time=2 at 60 frames per second
		// it grows by about 0.0083; the final call pins the fade at full black.
		while(c < 1) {
			SetMaterialsFade(c);
			yield return null;
			c += Time.deltaTime / t;
		}
		SetMaterialsFade(1);
		yield return null;				
	}
	
	private void SetMaterialsFade(float amount) {
		// An amount of 0 keeps the stored colours, and 1 turns the skin, texture tint, egg and
		// glow fully black.
		skinnedMeshRenderer.materials[skinMaterialIndex].SetColor("_Color",Color.Lerp(skinColor, Color.black, amount));
		skinnedMeshRenderer.materials[skinMaterialIndex].SetColor("_TexColor",Color.Lerp(eggColor, Color.black, amount));
		skinnedMeshRenderer.materials[eggMaterialIndex].SetColor("_Color", Color.Lerp(eggColor, Color.black, amount));
		skinnedMeshRenderer.materials[eggMaterialIndex].SetColor("_Glow_Color", Color.Lerp(eggColor, Color.black, amount));
	}
	
	public void FlashWarningParticles() {
		if (attackWarningPrefab) Instantiate(attackWarningPrefab, transform.position + attackWarningOffset, transform.rotation);
	}
}
