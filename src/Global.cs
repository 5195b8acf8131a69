using UnityEngine;
using System.Collections;

// Game-wide settings and the flows between levels; lives on across level loads.
[AddComponentMenu("Global/Global")]
public class Global : MonoBehaviour
{
	public static Global instance;
	public static Global use {
		get { return instance; }
	}
	
	public bool muteSound = false;
	public bool muteMusic = false;
	[HideInInspector]
	public bool isSandbox = false;
	public bool debug = false;
	public EnumBuildTarget build = EnumBuildTarget.EvvivanStandalone;
	public string levelGame = "Gameplay";
	public string gameVersion = "1.0";
	
	// Unscaled time of the last frame, for fades while timeScale is 0.
	public static float realDeltaTime = 0;
	float lastRealTime;
	
	// Scales a 1000-unit-wide GUI layout to the screen.
	public Matrix4x4 guiMatrix {
		get {
			float scale = Screen.width / 1000f;
			return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale, scale, 1));
		}
	}
	
	public void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		lastRealTime = Time.realtimeSinceStartup;
	}
	
	public void Start()
	{
		// Hears MessageNewGame from every game level.
		if (Messenger.use) Messenger.use.Listen("gameplay", this);
	}
	
	public void Update()
	{
		realDeltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
	}
	
	// Sandbox comes with the standalone build only.
	public bool CanPlaySandbox()
	{
		return build == EnumBuildTarget.EvvivanStandalone;
	}
	
	// Signs in (again, when asked from the menu), then goes to the menu through the loading level.
	public void FlowLogin(bool again)
	{
		StartCoroutine(LoginThenMenu());
	}
	
	IEnumerator LoginThenMenu()
	{
		yield return Evvivan.instance.StartCoroutine(Evvivan.instance.Login());
		Application.LoadLevel("Loading");
	}
	
	public void FlowGame()
	{
		isSandbox = false;
		StartGame();
	}
	
	public IEnumerator FlowSandbox()
	{
		if (!CanPlaySandbox()) yield break;
		isSandbox = true;
		StartGame();
	}
	
	void StartGame()
	{
		if (MenuSounds.instance) MenuSounds.instance.MenuGameStart();
		Application.LoadLevel(levelGame);
	}
	
	// Counts each new game in the profile, which the hints read.
	void _NewGame()
	{
		EvvivanProfile profile = Evvivan.instance.profile;
		profile.SetInt("_games_played_sameversion", profile.GetInt("_games_played_sameversion", 0) + 1);
		Evvivan.instance.SaveProfile();
	}
}
