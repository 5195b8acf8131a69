using UnityEngine;

/// <summary>
/// A counted record at its three scopes: this level, this game, all games (kept in the profile).
/// </summary>
[System.Serializable]
public class DataRecord {
	public string name;
	public int level;
	public int game;
	public int global;
	
	public int GetGame() { return game; }
	public int GetGlobal() { return global; }
	
	public int Get(EnumRecordScope scope) {
		if(scope == EnumRecordScope.Level) return level;
		if(scope == EnumRecordScope.Game) return game;
		return global;
	}
}
