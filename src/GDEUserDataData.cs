/*
 * Loads the player's record: the PP limit, times and pay id are fixed, while PP, coins and the
 * chosen level, map and car are read through the saved lookups and saved again on each set.
 */
using System.Collections.Generic;

namespace GameDataEditor {
	/// <summary>
	/// The UserData record: coins, PP pool and its times, and the chosen level (1-based within
	/// nowScene), map and car.
	/// </summary>
	public class GDEUserDataData : GDEDataBase {
		public int maxPP;
		public float ppAddTime, fullppKeepTime;
		public string ppPayID;
		/// <summary>
		/// Assigning these fields directly skips the save, so the next load would not see the
		/// change.
		/// </summary>
		int _gamePP, _money, _nowlevel;
		string _nowScene, _nowcar;

		public int gamePP {
			get { return _gamePP; }
			set { _gamePP = value; Save("gamePP", value); }
		}
		public int money {
			get { return _money; }
			set { _money = value; Save("money", value); }
		}
		public int nowlevel {
			get { return _nowlevel; }
			set { _nowlevel = value; Save("nowlevel", value); }
		}
		public string nowScene {
			get { return _nowScene; }
			set { _nowScene = value; Save("nowScene", value); }
		}
		public string nowcar {
			get { return _nowcar; }
			set { _nowcar = value; Save("nowcar", value); }
		}

		public override void LoadFromDict(string key, Dictionary<string, object> dict) {
			Key = key;
			maxPP = Read<int>(dict, "maxPP");
			// Values are converted with the invariant culture, so "1.5" reads as 1.5 whatever the
			// system locale.
			ppAddTime = Read<float>(dict, "ppAddTime");
			fullppKeepTime = Read<float>(dict, "fullppKeepTime");
			ppPayID = Read<string>(dict, "ppPayID");
			_gamePP = SavedInt(dict, "gamePP");
			_money = SavedInt(dict, "money");
			_nowlevel = SavedInt(dict, "nowlevel");
			_nowScene = SavedString(dict, "nowScene");
			_nowcar = SavedString(dict, "nowcar");
		}
	}
}
