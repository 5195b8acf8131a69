/*
 * Plain serializable option groups configure a camera image-effect component. Each frame,
 * OnPreCull renders replacement-shader passes for depth, normals, glow and depth of field through
 * a hidden copy of the camera into temporary textures. OnRenderImage then applies edge detection,
 * glow, depth of field, screen blur and texture blend to source in that fixed order, copies source
 * to destination, and releases the pre-cull textures. Those textures live only from OnPreCull to
 * the end of the same frame's OnRenderImage.
 */
using System;
using UnityEngine;

[Serializable]
public class EdgeDetectionOptions
{
	public Color color = Color.black;
	public float depthMultiplier = 20.0f;
	public float minDepthThreshold = 0.005f;
	public float maxDepthThreshold = 0.01f;
	public float minNormalsThreshold = 0.0f;
	public float maxNormalsThreshold = 0.8f;
}

[Serializable]
public class GlowOptions
{
	public Color color = Color.white;
	public int iterations = 3;
	public float spread = 0.6f;
	/// <summary>
	/// If assigned, Start resizes this texture to the screen, and it receives a copy of the blurred
	/// glow buffer each frame.
	/// </summary>
	public RenderTexture testRenderTexture = null;
}

[Serializable]
public class DepthOfFieldOptions
{
	public float focalDistance = 5.0f;
	public float focalRange = 10.0f;
	/// <summary>
	/// A count of zero skips blurring that copy, leaving it sharp.
	/// </summary>
	public int iterationsNear = 1;
	public int iterationsFar = 2;
	public float spread = 0.6f;
}

[Serializable]
public class ScreenBlurOptions
{
	public float amount = 1.0f;
	public int iterations = 3;
	public float spread = 0.6f;
}

[Serializable]
public class TextureBlendOptions
{
	public Color textureTint = Color.white;
	public Texture2D texture = null;
	/// <summary>
	/// Used for the final blend of the tinted layer onto the scene, weighted by the tint's alpha.
	/// </summary>
	public BlendModes blendMode = BlendModes.Normal;
}

/// <summary>
/// Post processing v2 - Provides information on depth, normals, applies an edge detect filter, applies glow, blur, texture blending, etc.
/// </summary>
[ExecuteInEditMode]
[Serializable]
public class PostProcessing : MonoBehaviour
{
	public bool renderDepthMap = false; // Will return a greyscale depth map texture
	public bool edgeDetectionEffect = false; // Will make an edge detect filter on the scene
	public EdgeDetectionOptions edgeDetectionOptions;
	public bool glowEffect = false; // Will apply a glow
	public GlowOptions glowOptions;
	public bool depthOfFieldEffect = false; // Will apply focus blur depending on depth
	public DepthOfFieldOptions depthOfFieldOptions;
	public bool screenBlurEffect = false; // Will blur the screen as a whole
	public ScreenBlurOptions screenBlurOptions;
	public bool textureBlendEffect = false; // Will overlay a texture or color on the scene
	public TextureBlendOptions textureBlendOptions;
	/// <summary>
	/// Temporary textures acquired in OnPreCull. CleanRenderTextures releases and nulls them, so a
	/// null value means nothing is held.
	/// </summary>
	private RenderTexture depthRenderTexture = null;
	private RenderTexture dofRenderTexture = null;
	private RenderTexture normalsRenderTexture = null;
	private RenderTexture glowRenderTexture = null;
	/// <summary>
	/// Created on demand and disabled, so it renders only through the explicit RenderWithShader
	/// calls. HideAndDontSave keeps it out of the hierarchy and out of saved scenes.
	/// </summary>
	private GameObject shaderCamera;

	/// <summary>
	/// Validates all render textures and shader support when enabling the script instance.
	/// </summary>
	public void Start()
	{
		// Without image-effect or render-texture support, the component switches itself off for
		// good.
		if(!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures) {
			enabled = false;
			return;
		}

		// Only the depth map pass is dropped when the Depth format is unsupported. The other
		// effects still run.
		if(!SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth))
			renderDepthMap = false;

		if(glowOptions.testRenderTexture) {
			glowOptions.testRenderTexture.width = Screen.width;
			glowOptions.testRenderTexture.height = Screen.height;
			glowOptions.testRenderTexture.isPowerOfTwo = false;
		}
	}

	/// <summary>
	/// Sets up different shaders to be called depending on effects test rendered depth/normals/etc.
	/// </summary>
	public void OnPreCull()
	{
		if(!enabled)
			return;

		// Releases any textures still held from an earlier frame before acquiring new ones.
		CleanRenderTextures();

		// Screen blur and texture blend need no pre-render pass, so they alone do not require the
		// hidden camera.
		if(!depthOfFieldEffect && !edgeDetectionEffect && !glowEffect && !renderDepthMap)
			return;

		if(!shaderCamera) {
			shaderCamera = new GameObject("ShaderCamera", typeof(Camera));
			shaderCamera.camera.enabled = false;
			shaderCamera.hideFlags = HideFlags.HideAndDontSave;
		}

		Camera cam = shaderCamera.camera;
		// Copying every frame keeps the hidden camera's position and projection matched to this
		// camera. Each pass below then overrides the clear color and target, because all passes
		// share that one camera.
		cam.CopyFrom(camera);

		if(renderDepthMap) {
			depthRenderTexture = RenderTexture.GetTemporary(
				  (int)camera.pixelWidth
				, (int)camera.pixelHeight 
				, 24
				, RenderTextureFormat.Depth
			);

			cam.backgroundColor = new Color(1, 1, 1, 1);
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.targetTexture = depthRenderTexture;
			// Publishes the depth texture and its pixel size globally, so any shader can sample it
			// without a per-material assignment.
			Shader.SetGlobalTexture("_GlobalDepthTexture", depthRenderTexture);
			Shader.SetGlobalVector("_GlobalDepthTextureSize", new Vector4(depthRenderTexture.width, depthRenderTexture.height, 0.0f, 0.0f));
			cam.RenderWithShader(Shader.Find("Hidden/Depth Replace"), "RenderType");
		}

		if(edgeDetectionEffect) {
			normalsRenderTexture = RenderTexture.GetTemporary(
				  (int)camera.pixelWidth
				, (int)camera.pixelHeight
				, 16
			);

			cam.backgroundColor = new Color(1, 1, 1, 1);
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.targetTexture = normalsRenderTexture;
			Shader.SetGlobalFloat("_Depth_Multiplier", edgeDetectionOptions.depthMultiplier);
			// With the "RenderType" tag, only objects whose shaders have a matching subshader in
			// the replacement shader are drawn into this pass.
			cam.RenderWithShader(Shader.Find("Hidden/Edge Detection Replace"), "RenderType");
		}

		if(glowEffect) {
			glowRenderTexture = RenderTexture.GetTemporary(
				  (int)camera.pixelWidth
				, (int)camera.pixelHeight
				, 0
			);

			// Glow renders only objects matching the "RenderEffect" tag. The clear to transparent
			// black means non-glowing areas add nothing in the later Add blend.
			cam.backgroundColor = new Color(0, 0, 0, 0);
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.targetTexture = glowRenderTexture;
			Shader.SetGlobalColor("_Glow_Color", glowOptions.color);
			cam.RenderWithShader(Shader.Find("Hidden/Glow Replace"), "RenderEffect");
		}

		if(depthOfFieldEffect) {
			dofRenderTexture = RenderTexture.GetTemporary(
				  (int)camera.pixelWidth
				, (int)camera.pixelHeight
				, 16
			);

			cam.backgroundColor = new Color(1, 1, 1, 1);
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.targetTexture = dofRenderTexture;
			// Packs the distance, its reciprocal, the range and its reciprocal. For example,
			// distance 5 and range 10 give (5, 0.2, 10, 0.1). A value of zero makes its reciprocal
			// infinite.
			Shader.SetGlobalVector("_FocalParams", new Vector4(
				  depthOfFieldOptions.focalDistance
				, 1.0f / depthOfFieldOptions.focalDistance
				, depthOfFieldOptions.focalRange
				, 1.0f / depthOfFieldOptions.focalRange)
			);
			cam.RenderWithShader(Shader.Find("Hidden/DOF Replace"), "RenderType");
		}
	}

	public void Update()
	{
		if(Application.isPlaying) {
		}
	}

	/// <summary>
	/// After everything's rendered and ready, collate all information passed to the shaders into a nice pretty picture!
	/// </summary>
	public void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if(!enabled)
			return;

		Material material = null;

		// Each effect below hands source to the blend helpers as the target. Because source is
		// copied to destination at the end, later effects build on the earlier ones.
		if(edgeDetectionEffect) {
			material = PostProcessingHelper.GetMaterial(Shader.Find("Hidden/Edge Detection Composite"));
			material.SetColor("_Edge_Color", edgeDetectionOptions.color);
			material.SetVector("_Edge_Settings", new Vector4(
				  edgeDetectionOptions.minDepthThreshold
				, edgeDetectionOptions.maxDepthThreshold
				, edgeDetectionOptions.minNormalsThreshold
				, edgeDetectionOptions.maxNormalsThreshold
			));
			material.SetTexture("_NormalsTexture", normalsRenderTexture);
			TextureProcessing.BlendTexturesWithMaterial(material, source, source);
		}

		if(glowEffect) {
			// Blurs the glow-only render, then adds it over the scene at full strength.
			PostProcessingHelper.BlurRenderTexture(
				glowRenderTexture
				, glowOptions.iterations
				, glowOptions.spread
			);

			if(glowOptions.testRenderTexture) {
				TextureProcessing.CopyTexture(glowRenderTexture, glowOptions.testRenderTexture);
			}

			TextureProcessing.BlendTextures(glowRenderTexture, source, BlendModes.Add, 1.0f);
		}

		if(depthOfFieldEffect) {
			// rt1 and rt2 are two copies of the frame, blurred iterationsNear and iterationsFar
			// times. The composite receives both, plus the depth-of-field pass output.
			RenderTexture rt1 = RenderTexture.GetTemporary(source.width, source.height, 0);
			RenderTexture rt2 = RenderTexture.GetTemporary(source.width, source.height, 0);

			TextureProcessing.CopyTexture(source, rt1);

			if(depthOfFieldOptions.iterationsNear > 0)
				PostProcessingHelper.BlurRenderTexture(
					rt1
					, depthOfFieldOptions.iterationsNear
					, depthOfFieldOptions.spread
				);

			TextureProcessing.CopyTexture(source, rt2);

			if(depthOfFieldOptions.iterationsFar > 0)
				PostProcessingHelper.BlurRenderTexture(
					rt2
					, depthOfFieldOptions.iterationsFar
					, depthOfFieldOptions.spread
				);

			material = PostProcessingHelper.GetMaterial(Shader.Find("Hidden/DOF Composite"));
			material.SetTexture("_BlurTex1", rt1);
			material.SetTexture("_BlurTex2", rt2);
			material.SetTexture("_DepthTex", dofRenderTexture);
			TextureProcessing.BlendTexturesWithMaterial(material, source, source);

			// Unlike the pre-cull textures, these are acquired and released within this call.
			RenderTexture.ReleaseTemporary(rt1);
			RenderTexture.ReleaseTemporary(rt2);
		}

		// Zero iterations skip screen blur entirely. amount is the weight used when the blurred
		// copy is blended back.
		if(screenBlurEffect && screenBlurOptions.iterations > 0) {
			RenderTexture rt = RenderTexture.GetTemporary(source.width, source.height, 0);

			TextureProcessing.CopyTexture(source, rt);
			PostProcessingHelper.BlurRenderTexture(rt, screenBlurOptions.iterations, screenBlurOptions.spread);
			TextureProcessing.BlendTextures(rt, source, BlendModes.Normal, screenBlurOptions.amount);

			RenderTexture.ReleaseTemporary(rt);
		}

		if(textureBlendEffect) {
			RenderTexture blendTexture = RenderTexture.GetTemporary(
				  (int)camera.pixelWidth
				, (int)camera.pixelHeight
				, 0
			);

			RenderTexture.active = blendTexture;
			// GL.Clear fills the active texture with the tint color. The optional texture is then
			// multiplied over it.
			GL.Clear(true, true, textureBlendOptions.textureTint);

			if(textureBlendOptions.texture)
				TextureProcessing.BlendTextures(textureBlendOptions.texture, blendTexture, BlendModes.Multiply, 1.0f);

			// The tint's alpha is the blend weight, so an alpha of 0.5 applies the layer at half
			// strength.
			TextureProcessing.BlendTextures(blendTexture, source, textureBlendOptions.blendMode, textureBlendOptions.textureTint.a);
			RenderTexture.ReleaseTemporary(blendTexture);
		}

		// The final copy must come after every effect. The pre-cull textures are released only
		// after their last use here.
		TextureProcessing.CopyTexture(source, destination);
		CleanRenderTextures();
	}

	/// <summary>
	/// Cleans up resources
	/// </summary>
	public void OnDisable()
	{
		// DestroyImmediate is used because this component also runs in edit mode. The hidden
		// camera and any held textures are freed whenever the component is disabled.
		CleanResources();
	}

	private void CleanResources()
	{
		if(shaderCamera)
			DestroyImmediate(shaderCamera);

		CleanRenderTextures();
	}

	private void CleanRenderTextures()
	{
		if(depthRenderTexture != null) {
			RenderTexture.ReleaseTemporary(depthRenderTexture);
			depthRenderTexture = null;
		}

		if(dofRenderTexture != null) {
			RenderTexture.ReleaseTemporary(dofRenderTexture);
			dofRenderTexture = null;
		}

		if(normalsRenderTexture != null) {
			RenderTexture.ReleaseTemporary(normalsRenderTexture);
			normalsRenderTexture = null;
		}

		if(glowRenderTexture != null) {
			RenderTexture.ReleaseTemporary(glowRenderTexture);
			glowRenderTexture = null;
		}
	}
}
