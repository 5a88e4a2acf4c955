// Part of the example host, which plays the engine's part: helpers that build scene objects in code,
// as the engine builds them from its scene files.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// Creates an object named name. When parent is given, it is attached with worldPositionStays
    /// false, so its local position, rotation and scale keep their defaults instead of being
    /// adjusted to hold a world pose.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Makes a new object, adds T, then fills T's unset public references, so a single call returns
    /// a component whose reference fields point at new children or assets.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Fill(Make(name, parent).AddComponent<T>());
    }

    /// <summary>Gives every unset public reference of c a new object named after its field.</summary>
    public static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            object value = f.GetValue(c);
            // Engine objects use the engine's own null test, so a destroyed object counts as
            // unset. Any other non-null value, such as a list or a number, is left as it is.
            if (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null) continue;
            if (t == typeof(GameObject)) f.SetValue(c, Make(f.Name, c.transform));
            else if (t == typeof(Transform) || t == typeof(RectTransform)) f.SetValue(c, Make(f.Name, c.transform).transform);
            else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) f.SetValue(c, Fill(Make(f.Name, c.transform).AddComponent(t)));
            else if (t == typeof(Sprite) || t == typeof(AudioClip)) f.SetValue(c, Asset(t, f.Name));
            else if (t == typeof(Material)) f.SetValue(c, new Material(f.Name));
        }
        return c;
    }

    /// <summary>
    /// Creates an asset of type t by reflection and gives it the field's name, so it can be told
    /// apart by name when inspected.
    /// </summary>
    static UnityEngine.Object Asset(Type t, string name)
    {
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
        asset.name = name;
        return asset;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // A null onClick adds no listener, for callers that attach their own handler to the button
        // afterwards.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    public static Sprite[] Sprites(params string[] names)
    {
        // Makes one sprite per name, in the given order, so index 0 holds the first name.
        return names.Select(n => (Sprite)Asset(typeof(Sprite), n)).ToArray();
    }
}
