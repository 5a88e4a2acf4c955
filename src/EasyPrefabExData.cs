using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the mission detectors: each one registers its tunable values by name, so level data or
/// a tool can read them from exData after GetExData.
/// </summary>
public class EasyPrefabExData : MonoBehaviour
{
    public Dictionary<string, object> exData = new Dictionary<string, object>();

    /// <summary>
    /// Clears the table; overrides call this first, then register their own values.
    /// </summary>
    public virtual void GetExData()
    {
        exData.Clear();
    }

    /// <summary>
    /// Stores the value under name; a second value of the same name replaces the first.
    /// </summary>
    public void RegisterValue<T>(T value, string name)
    {
        exData[name] = value;
    }
}
