using UnityEngine;

// One quality choice and what the machine needs for it.
[System.Serializable]
public class QualitySetting
{
	public string name;
	public int qualityLevelIndex = 0; // 0 (lowest) to 100
	public ShaderModels shaderModel = ShaderModels.ShaderModel2;
	public int videoMemory = 0; // MB
	public bool needsPostProcessing = false;
	public bool needsDepthRenderTextures = false;
	public bool needsShadows = false;
	[System.NonSerialized]
	public GraphicsTestResults testResults = GraphicsTestResults.PassedAll;
	
	// Tests the needs against the machine; each failure sets its flag.
	public GraphicsTestResults Test()
	{
		testResults = GraphicsTestResults.PassedAll;
		if (SystemInfo.graphicsShaderLevel / 10 < (int)shaderModel) testResults |= GraphicsTestResults.FailedShaderModel;
		if (SystemInfo.graphicsMemorySize < videoMemory) testResults |= GraphicsTestResults.FailedVideoMemory;
		if (needsPostProcessing && !SystemInfo.supportsImageEffects) testResults |= GraphicsTestResults.FailedPostProcessing;
		if (needsDepthRenderTextures && !SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth)) testResults |= GraphicsTestResults.FailedDepthRenderTextures;
		if (needsShadows && !SystemInfo.supportsShadows) testResults |= GraphicsTestResults.FailedShadows;
		return testResults;
	}
}

// Tests the quality settings and keeps the current one: the saved choice, else the best that
// passed. Q picks Medium. Lives on across level loads.
[AddComponentMenu("Global/Quality Manager")]
public class QualityManager : MonoBehaviour
{
	public static QualityManager instance;
	
	public QualitySetting[] qualitySettings = new QualitySetting[0];
	[System.NonSerialized]
	public QualitySetting currentSetting;
	
	public void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public void Start()
	{
		QualitySetting best = null;
		foreach (QualitySetting setting in qualitySettings)
			if (setting.Test() == GraphicsTestResults.PassedAll && (best == null || setting.qualityLevelIndex > best.qualityLevelIndex))
				best = setting;
		if (!PlayerPrefs.HasKey("QualitySetting") || !SetQualitySetting(PlayerPrefs.GetString("QualitySetting")))
			currentSetting = best;
	}
	
	public void Update()
	{
		if (Input.GetKeyDown("q")) SetQualitySetting("Medium");
	}
	
	// Makes the named setting current and saves the choice; false when there is none of that name.
	public bool SetQualitySetting(string name)
	{
		foreach (QualitySetting setting in qualitySettings) {
			if (setting.name != name) continue;
			currentSetting = setting;
			PlayerPrefs.SetString("QualitySetting", name);
			return true;
		}
		return false;
	}
}
