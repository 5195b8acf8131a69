using UnityEngine;

// Copies and blends of textures through blits.
public class TextureProcessing
{
	public static void CopyTexture(Texture source, RenderTexture destination)
	{
		Graphics.Blit(source, destination);
	}
	
	// Blends source over destination by the mode's shader ("Hidden/Blend Add"...), by amount 0 to 1.
	public static void BlendTextures(Texture source, RenderTexture destination, BlendModes mode, float amount)
	{
		Material material = PostProcessingHelper.GetMaterial(Shader.Find("Hidden/Blend " + mode));
		material.SetFloat("_Amount", amount);
		Graphics.Blit(source, destination, material);
	}
	
	// Source and destination may be the same texture, so this goes through a temporary one.
	public static void BlendTexturesWithMaterial(Material material, Texture source, RenderTexture destination)
	{
		RenderTexture temp = RenderTexture.GetTemporary(destination.width, destination.height, 0);
		Graphics.Blit(source, temp, material);
		Graphics.Blit(temp, destination);
		RenderTexture.ReleaseTemporary(temp);
	}
}
