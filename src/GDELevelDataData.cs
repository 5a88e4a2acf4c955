using System.Collections.Generic;

namespace GameDataEditor {
	/// <summary>
	/// One LevelData record: a level of the map belongscene, numbered by its key after five
	/// characters. weather 0 means random; weatherSave is the preset LevelSelect picked for it.
	/// </summary>
	public class GDELevelDataData : GDEDataBase {
		public string belongscene;
		public int nowStars;
		public int weather;
		public string mission1, mission2, mission3;
		public bool mission1complete, mission2complete, mission3complete;
		int _weatherSave;
		bool _isunlcok;

		public int weatherSave {
			get { return _weatherSave; }
			set { _weatherSave = value; Save("weatherSave", value); }
		}
		public bool isunlcok {
			get { return _isunlcok; }
			set { _isunlcok = value; Save("isunlcok", value); }
		}

		public override void LoadFromDict(string key, Dictionary<string, object> dict) {
			Key = key;
			belongscene = Read<string>(dict, "belongscene");
			nowStars = Read<int>(dict, "nowStars");
			weather = Read<int>(dict, "weather");
			mission1 = Read<string>(dict, "mission1");
			mission2 = Read<string>(dict, "mission2");
			mission3 = Read<string>(dict, "mission3");
			mission1complete = Read<bool>(dict, "mission1complete");
			mission2complete = Read<bool>(dict, "mission2complete");
			mission3complete = Read<bool>(dict, "mission3complete");
			_weatherSave = SavedInt(dict, "weatherSave");
			_isunlcok = SavedBool(dict, "isunlcok");
		}
	}
}
