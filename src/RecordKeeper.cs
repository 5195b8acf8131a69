using UnityEngine;
using System.Collections;

/// <summary>
/// Counts the game's records. Level and game scopes start over with each new game; the global
/// scope is kept in the portal profile under "record_" + name.
/// </summary>
[System.Serializable]
[AddComponentMenu("Gameplay/Record Keeper")]
public class RecordKeeper : MonoBehaviour {
	public static RecordKeeper instance;
	
	private Hashtable records = new Hashtable();
	
	public void Awake() {
		instance = this;
	}
	
	public void Start() {
		Messenger.use.Listen("gameplay", this);
	}
	
	public void _NewGame(MessageNewGame msg) {
		foreach(DataRecord record in records.Values)
			record.level = record.game = 0;
	}
	
	public DataRecord Get(string name) {
		DataRecord record = (DataRecord)records[name];
		if(record == null) {
			record = new DataRecord();
			record.name = name;
			if(Profile() != null) record.global = Profile().GetInt(Key(name), 0);
			records[name] = record;
		}
		return record;
	}
	
	/// <summary>
	/// Counts the record up by one at every scope.
	/// </summary>
	public DataRecord AddTo(string name) {
		DataRecord record = Get(name);
		record.level++;
		record.game++;
		record.global++;
		if(Profile() != null) Profile().SetInt(Key(name), record.global);
		return record;
	}
	
	public int GetValue(string name) {
		return GetValue(name, EnumRecordScope.Level);
	}
	
	public int GetValue(string name, EnumRecordScope scope) {
		return Get(name).Get(scope);
	}
	
	string Key(string name) { return "record_" + name; }
	
	EvvivanProfile Profile() {
		return Evvivan.instance != null ? Evvivan.instance.profile : null;
	}
}
