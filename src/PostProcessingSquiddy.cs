/*
 * Serializable option groups for a second post-processing setup. Glow adds a replacement shader
 * slot and debug textures taken before and after blurring. Screen blur mirrors the plain version.
 * Distortion bundles speed, bump strengths for geometry and particles, bump tiling, a bump texture
 * and three shader slots. Texture blend keeps the tint, texture and blend mode.
 */
using System;
using UnityEngine;

[Serializable]
public class GlowOptionsSquiddy
{
	public Color color = Color.white;
	public int iterations = 3;
	public float spread = 0.4f;
	public Shader xrayGlowReplaceShader = null;
	public RenderTexture debugOutputPreBlur = null;
	public RenderTexture debugOutputPostBlur = null;
}

[Serializable]
public class ScreenBlurOptionsSquiddy
{
	public float amount = 1.0f;
	public int iterations = 3;
	public float spread = 0.6f;
}

[Serializable]
public class DistortionOptionsSquiddy
{
	/// <summary>
	/// HideInInspector keeps this flag out of the inspector, but it is still serialized.
	/// </summary>
	[HideInInspector]    	public bool enabled = true;
	public float speed = 1.0f;
	public float bumpAmount = 15.0f;
	/// <summary>
	/// Held separately from bumpAmount, so particles can distort at a different strength.
	/// </summary>
	public float bumpAmountParticles = 40.0f;
	public Vector2 bumpScale = new Vector2(1.0f, 1.0f);
	public Texture2D bumpTexture = null;
	public Shader replaceOccludeShader = null;
	public Shader replaceShader = null;
	public Shader compositeShader = null;
	public RenderTexture debugOutputDistort = null;
}

[Serializable]
public class TextureBlendOptionsSquiddy
{
	public Color textureTint = Color.white;
	public Texture2D texture = null;
	public BlendModes blendMode = BlendModes.Normal;
}
