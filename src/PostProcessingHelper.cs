using UnityEngine;
using System.Collections.Generic;

// Materials and blurs for the post processing effects.
public class PostProcessingHelper
{
	static Dictionary<Shader, Material> materials = new Dictionary<Shader, Material>();
	
	// One shared material per shader.
	public static Material GetMaterial(Shader shader)
	{
		Material material;
		if (!materials.TryGetValue(shader, out material) || !material)
			materials[shader] = material = new Material(shader);
		return material;
	}
	
	// Blurs the texture in place, each pass spreading a little further.
	public static void BlurRenderTexture(RenderTexture texture, int iterations, float spread)
	{
		Material material = GetMaterial(Shader.Find("Hidden/Blur"));
		RenderTexture temp = RenderTexture.GetTemporary(texture.width, texture.height, 0);
		for (int i = 0; i < iterations; i++) {
			float offset = spread * (i + 1);
			material.SetVector("_Offset", new Vector4(offset / texture.width, offset / texture.height, 0, 0));
			Graphics.Blit(texture, temp, material);
			Graphics.Blit(temp, texture);
		}
		RenderTexture.ReleaseTemporary(temp);
	}
}
