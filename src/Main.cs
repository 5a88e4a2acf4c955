using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The game's data access, made on first use: it reads Resources/gde_data through GDEDataManager.
/// Records are looked up afresh on each call; changed values are saved by the data classes.
/// </summary>
public class Main {
	static Main sington;

	public static Main Sington () {
		if (sington == null) {
			sington = new Main ();
		}
		return sington;
	}

	Main () {
		GDEDataManager.Init ("gde_data");
	}

	public Dictionary<string, object> GetGameDate () {
		return GDEDataManager.DataDictionary;
	}

	/// <summary>
	/// The keys of a schema in file order; empty when there is none.
	/// </summary>
	public List<string> GetKeysBySchema (string schema) {
		List<string> keys;
		if (!GDEDataManager.GetAllDataKeysBySchema (schema, out keys) || keys == null) {
			keys = new List<string> ();
		}
		return keys;
	}

	/// <summary>
	/// The single UserData record.
	/// </summary>
	public GDEUserDataData GetUserData () {
		GDEUserDataData user;
		GetGameDate ().TryGetCustom (GetKeysBySchema ("UserData") [0], out user);
		return user;
	}

	/// <summary>
	/// Level n of the current map: its key ends, after five characters, with n (as LevelSelect
	/// reads it). Null when the map has no such level.
	/// </summary>
	public GDELevelDataData GetNowLevelData (int n) {
		string scene = GetUserData ().nowScene;
		foreach (string key in GetKeysBySchema ("LevelData")) {
			GDELevelDataData level;
			GetGameDate ().TryGetCustom (key, out level);
			if (level.belongscene == scene && key.Remove (0, 5) == n.ToString ()) {
				return level;
			}
		}
		return null;
	}
}
