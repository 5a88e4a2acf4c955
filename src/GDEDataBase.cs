using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameDataEditor {
	/// <summary>
	/// Base of the data classes: reads a field from its record, and reads or saves a changed value
	/// under Key + "_" + name, so a new lookup and a restart see it.
	/// </summary>
	public abstract class GDEDataBase : IGDEData {
		protected static T Read<T>(Dictionary<string, object> dict, string name) {
			object v;
			if (!dict.TryGetValue(name, out v) || v == null)
				return default(T);
			if (v is List<object>)
				return (T)(object)((List<object>)v).ConvertAll(o => "" + o);
			return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
		}
		protected int SavedInt(Dictionary<string, object> dict, string name) {
			return GDEDataManager.GetInt(Key + "_" + name, Read<int>(dict, name));
		}
		protected bool SavedBool(Dictionary<string, object> dict, string name) {
			return GDEDataManager.GetBool(Key + "_" + name, Read<bool>(dict, name));
		}
		protected string SavedString(Dictionary<string, object> dict, string name) {
			return GDEDataManager.GetString(Key + "_" + name, Read<string>(dict, name));
		}
		protected void Save(string name, int v) { GDEDataManager.SetInt(Key + "_" + name, v); }
		protected void Save(string name, bool v) { GDEDataManager.SetBool(Key + "_" + name, v); }
		protected void Save(string name, string v) { GDEDataManager.SetString(Key + "_" + name, v); }
	}
}
