// Stand-in for the engine's Instantiate: copies an object tree, and points the copies' references
// that led inside the tree at the copies, as the engine's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = null;
            EngineHost.Build(() =>
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList()) CopyFields(pair.Key as Component, pair.Value as Component, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            Transform from = source.transform, to = copy.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            ((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType());
                made.Attach(copy);
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in from.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(to, false);
            }
            return copy;
        }

        /// <summary>
        /// Copies every instance field declared below Component, except MonoBehaviour's own, and
        /// includes private and non-serialized fields. Unity's Instantiate copies only serialized
        /// fields and leaves the others of the clone at their initial values.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from == null || from is Transform) return;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            object found;
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object) return map.TryGetValue(value, out found) ? found : value;
            // Plain delegates are copied here and repointed at the copy when their target lies
            // inside the tree. Unity does not serialize plain delegates, so its clones keep only
            // what their initializers set.
            if (value is Delegate) return MapDelegate((Delegate)value, map);
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value, copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(Map(source.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(Map(item, map));
                return copy;
            }
            if (type.IsValueType || !type.IsSerializable || type.Namespace != null && type.Namespace.StartsWith("System")) return value;
            object clone = Activator.CreateInstance(type, true);
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(clone, Map(f.GetValue(value), map));
                }
            }
            return clone;
        }

        static Delegate MapDelegate(Delegate value, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate d in value.GetInvocationList())
            {
                object target;
                Delegate one = d.Target != null && map.TryGetValue(d.Target, out target)
                    ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
                result = Delegate.Combine(result, one);
            }
            return result;
        }
    }
}
