/*
 * Loads one map's record: the display fields and prices are fixed, and only the unlock flag goes
 * through the saved lookup.
 */
using System.Collections.Generic;

namespace GameDataEditor {
	/// <summary>
	/// One SceneData record: a map, its icon (Resources/Icon/viewImage) and its unlock prices.
	/// </summary>
	public class GDESceneDataData : GDEDataBase {
		public string sceneShowName;
		public string viewImage;
		public string info;
		public int money;
		public string usd;
		public string paykey;
		bool _isunlcok;

		public bool isunlcok {
			get { return _isunlcok; }
			set { _isunlcok = value; Save("isunlcok", value); }
		}

		public override void LoadFromDict(string key, Dictionary<string, object> dict) {
			Key = key;
			sceneShowName = Read<string>(dict, "sceneShowName");
			viewImage = Read<string>(dict, "viewImage");
			info = Read<string>(dict, "info");
			money = Read<int>(dict, "money");
			usd = Read<string>(dict, "usd");
			paykey = Read<string>(dict, "paykey");
			// Key is already set, so this reads Key_isunlcok and falls back to the record's own
			// isunlcok.
			_isunlcok = SavedBool(dict, "isunlcok");
		}
	}
}
