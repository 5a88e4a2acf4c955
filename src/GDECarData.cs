/*
 * Loads one car's record. Prices, stats and item lists come straight from the record and stay
 * fixed, while the unlock flag, upgrade level, paint and wheel go through the saved lookups. Each
 * of those four properties updates its backing field and saves in the same step.
 */
using System.Collections.Generic;

namespace GameDataEditor {
	/// <summary>
	/// One Car record: prices, stats per upgrade level (0 to 5), the showcase model (ShowBus/toshow)
	/// and the paint, wheel and board item names.
	/// </summary>
	public class GDECarData : GDEDataBase {
		public string toshow;
		public int money;
		public int upDateMoney;
		public float speed, speedAdd, handl, handlAdd;
		public string buycarkeykey, buycarneedrealmoney, fullUpdatekey;
		public List<string> paint_list, wheel_list, borad_list;
		/// <summary>
		/// Only LoadFromDict fills these fields. Assigning them directly skips the save, so go
		/// through the properties.
		/// </summary>
		bool _isunlcok;
		int _nowLevel;
		string _nowpaint, _nowwheel;

		public bool isunlcok {
			get { return _isunlcok; }
			set { _isunlcok = value; Save("isunlcok", value); }
		}
		public int nowLevel {
			get { return _nowLevel; }
			set { _nowLevel = value; Save("nowLevel", value); }
		}
		public string nowpaint {
			get { return _nowpaint; }
			set { _nowpaint = value; Save("nowpaint", value); }
		}
		public string nowwheel {
			get { return _nowwheel; }
			set { _nowwheel = value; Save("nowwheel", value); }
		}

		public override void LoadFromDict(string key, Dictionary<string, object> dict) {
			// Key has to be set before the saved reads below, because they build their lookup
			// names from it. For a key K, nowLevel is read from K_nowLevel.
			Key = key;
			toshow = Read<string>(dict, "toshow");
			money = Read<int>(dict, "money");
			upDateMoney = Read<int>(dict, "upDateMoney");
			speed = Read<float>(dict, "speed");
			speedAdd = Read<float>(dict, "speedAdd");
			handl = Read<float>(dict, "handl");
			handlAdd = Read<float>(dict, "handlAdd");
			buycarkeykey = Read<string>(dict, "buycarkeykey");
			buycarneedrealmoney = Read<string>(dict, "buycarneedrealmoney");
			fullUpdatekey = Read<string>(dict, "fullUpdatekey");
			// Each list is converted element by element into strings; a list missing from the
			// record comes back null, not empty.
			paint_list = Read<List<string>>(dict, "paint_list");
			wheel_list = Read<List<string>>(dict, "wheel_list");
			borad_list = Read<List<string>>(dict, "borad_list");
			_isunlcok = SavedBool(dict, "isunlcok");
			_nowLevel = SavedInt(dict, "nowLevel");
			_nowpaint = SavedString(dict, "nowpaint");
			_nowwheel = SavedString(dict, "nowwheel");
		}
	}
}
