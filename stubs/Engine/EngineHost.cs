// Stand-in for the engine's player loop and scene loader. The host program registers the scenes and
// prefabs (built in code, as the engine would build them from its files) and calls Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        class Timer { public MonoBehaviour target; public string method; public float due, repeat; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<GameObject> building;
        static bool buildingAsset;
        static string pendingScene;
        internal static AsyncOperation loading;
        internal static string guiPressed;
        internal static readonly string[] layerNames = new string[32];

        public static Action<string> Log = Console.WriteLine;
        public static string loadedScene = "";

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }
        public static void RegisterAsset(string path, Object asset) { registered[path] = asset; }
        public static void SetLayerName(int layer, string name) { layerNames[layer] = name; }
        public static void PressGui(string label) { guiPressed = label; }

        /// <summary>Wipes every object, timer and cached asset, and reads PlayerPrefs from the file.</summary>
        public static void Reset(string prefsFile)
        {
            foreach (GameObject go in objects.ToList()) Forget(go);
            objects.Clear();
            timers.Clear();
            doomed.Clear();
            assets.Clear();
            pendingScene = null;
            loading = null;
            Time.Reset();
            PlayerPrefs.Open(prefsFile);
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static void Created(GameObject go)
        {
            go.isAsset = buildingAsset;
            if (buildingAsset) return;
            objects.Add(go);
            if (building != null) building.Add(go);
        }

        internal static void Added(Component c)
        {
            GameObject go = c.gameObject;
            if (go.isAsset || building != null || !go.activeInHierarchy) return;
            if (c is MonoBehaviour) WakeBehaviour((MonoBehaviour)c);
        }

        /// <summary>Builds a prefab once, outside the scene; Instantiate copies it in.</summary>
        internal static Object LoadPrefab(string path)
        {
            Object found;
            if (registered.TryGetValue(path, out found)) return found;
            Func<GameObject> build;
            if (!prefabs.TryGetValue(path, out build)) return null;
            bool was = buildingAsset;
            buildingAsset = true;
            try { found = build(); }
            finally { buildingAsset = was; }
            registered[path] = found;
            prefabs.Remove(path);
            return found;
        }

        /// <summary>Runs code that makes objects, then wakes them all, as a scene file loading does.</summary>
        internal static void Build(Action make)
        {
            List<GameObject> outer = building;
            building = new List<GameObject>();
            List<GameObject> made = building;
            try { make(); }
            finally { building = outer; }
            if (outer != null) { outer.AddRange(made); return; }
            foreach (GameObject go in made.Where(g => !g.destroyed && g.activeInHierarchy).ToList()) Wake(go);
        }

        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in Live().Where(g => !g.transform.root.gameObject.keepOnLoad)) DestroyTree(go);
            loadedScene = name;
            Build(build);
        }

        internal static void LoadSceneLater(string name) { pendingScene = name; }

        static void Wake(GameObject go)
        {
            go.awoken = true;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) WakeBehaviour(mb);
        }

        static void WakeBehaviour(MonoBehaviour mb)
        {
            mb.gameObject.awoken = true;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null, false);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null, false);
        }

        /// <summary>Applies a change of activity or parent, then wakes, enables or disables what it turned.</summary>
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            if (go.isAsset || building != null)
            {
                change();
                return;
            }
            var before = go.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)
                .Select(g => new { g, was = g.activeInHierarchy }).ToList();
            change();
            foreach (var item in before)
            {
                bool now = item.g.activeInHierarchy;
                if (now && !item.was) Wake(item.g);
                if (!now && item.was)
                {
                    foreach (MonoBehaviour mb in item.g.GetComponents<MonoBehaviour>().Where(m => m.enabled && m.awoken))
                    {
                        Call(mb, "OnDisable", null, false);
                    }
                }
            }
        }

        /// <summary>One frame of the given length.</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            List<MonoBehaviour> scripts = Running();
            foreach (MonoBehaviour mb in scripts.Where(m => !m.started))
            {
                mb.started = true;
                Call(mb, "Start", null, false);
            }
            HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>(scripts);
            // FixedUpdate runs exactly once per frame here, with the same delta as Update. Unity
            // instead runs it on a fixed timestep, zero, one or several times per frame.
            foreach (string step in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour mb in Running().Where(m => m.started && started.Contains(m))) Call(mb, step, null, false);
            }
            foreach (GameObject go in Live().Where(g => g.activeInHierarchy))
            {
                foreach (Component c in go.components.ToList()) c.Tick(dt);
            }
            foreach (MonoBehaviour mb in Running().Where(m => m.started)) Call(mb, "LateUpdate", null, false);
            // OnAnimatorIK is called every frame with layer 0 on each running script whose object
            // has an Animator, whatever the layers' settings. Unity calls it only for Animator
            // layers that have IK pass turned on.
            foreach (MonoBehaviour mb in Running().Where(m => m.GetComponent<Animator>() != null)) Call(mb, "OnAnimatorIK", 0, false);
            // OnGUI is called once per frame here, so GUILayout.Button sees the pressed label in
            // that single pass. Unity calls OnGUI several times a frame, once per GUI event such
            // as layout and repaint.
            foreach (MonoBehaviour mb in Running()) Call(mb, "OnGUI", null, false);
            guiPressed = null;
            RunTimers();
            if (loading != null && loading.Advance(Time.unscaledDeltaTime)) pendingScene = loading.scene;
            foreach (var due in doomed.Where(d => d.Value <= Time.time).ToList())
            {
                doomed.Remove(due.Key);
                DestroyNow(due.Key);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                loading = null;
                LoadScene(scene);
            }
        }

        static List<MonoBehaviour> Running()
        {
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
                .Where(m => m.enabled && m.awoken && !m.destroyed).ToList();
        }

        internal static void AddTimer(MonoBehaviour mb, string method, float delay, float repeat)
        {
            timers.Add(new Timer { target = mb, method = method, due = Time.time + delay, repeat = repeat });
        }
        internal static void CancelTimers(MonoBehaviour mb, string method)
        {
            timers.RemoveAll(t => t.target == (object)mb && (method == null || t.method == method));
        }
        internal static bool HasTimer(MonoBehaviour mb, string method)
        {
            return timers.Any(t => t.target == (object)mb && t.method == method);
        }

        static void RunTimers()
        {
            timers.RemoveAll(t => t.target.destroyed);
            foreach (Timer t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                if (!timers.Contains(t)) continue;
                if (t.repeat >= 0) t.due += Mathf.Max(t.repeat, 0.0001f);
                else timers.Remove(t);
                if (t.target.gameObject.activeInHierarchy) Call(t.target, t.method, null, true);
            }
        }

        internal static void DestroyLater(Object o, float delay)
        {
            if (!ReferenceEquals(o, null) && !doomed.ContainsKey(o)) doomed[o] = Time.time + delay;
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject) DestroyTree((GameObject)o);
            else if (o is Component)
            {
                Component c = (Component)o;
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy", null, false);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (mb.enabled && mb.awoken && go.activeInHierarchy) Call(mb, "OnDisable", null, false);
                if (mb.awoken) Call(mb, "OnDestroy", null, false);
            }
            if (go.transform.parent != null && !go.transform.parent.gameObject.destroyed) go.transform.parent.children.Remove(go.transform);
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Calls a script method by name, private ones too; an exception is printed and play goes on.</summary>
        internal static bool Call(Component target, string method, object arg, bool anyArity)
        {
            MethodInfo m = Find(target.GetType(), method);
            if (m == null || m.GetParameters().Length > 1) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return true;
        }

        internal static void Report(Exception e)
        {
            string where = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Log(e.GetType().Name + ": " + e.Message + " " + where);
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            }
            return methods[key] = m;
        }

        /// <summary>The physics' collision of the given relative speed with an object on that layer.</summary>
        public static void Collide(GameObject target, float relativeSpeed, int layer)
        {
            GameObject other = new GameObject("Obstacle");
            other.layer = layer;
            // No contact is solved. The relative velocity lies along z only, and the one contact
            // point sits at the obstacle's position, not where the two objects meet.
            Collision c = new Collision(other.AddComponent<Collider>(), new Vector3(0, 0, relativeSpeed));
            Send(target, "OnCollisionEnter", c);
            Object.Destroy(other);
        }

        /// <summary>An object with that tag enters the target's trigger.</summary>
        public static void Trigger(GameObject target, string tag)
        {
            GameObject other = new GameObject("Visitor");
            other.tag = tag;
            Send(target, "OnTriggerEnter", other.AddComponent<Collider>());
            Object.Destroy(other);
        }

        static void Send(GameObject target, string method, object arg)
        {
            // Only enabled scripts receive the message here. Unity sends collision and trigger
            // messages to disabled MonoBehaviours as well.
            foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>().Where(m => m.enabled)) Call(mb, method, arg, true);
        }
    }
}
