// Stand-in for the engine's services (UnityEngine): time, logging, saved preferences, scene loading,
// resources, sound sources, animator, bodies, colliders, materials, lights and cameras. Plain
// stand-ins: no audio output, no rendering, no physics solver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This advances only by the frame deltas passed to Frame, not by wall-clock time as
        /// Unity's realtimeSinceStartup does. Two calls within one frame always return the same
        /// value.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            frameCount++;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; frameCount = 0; timeScale = 1; }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log("" + message); }
        public static void LogWarning(object message) { EngineHost.Log("Warning: " + message); }
        public static void LogError(object message) { EngineHost.Log("Error: " + message); }
    }

    /// <summary>Preferences kept in a text file, one "key=type:value" a line, written on every change.</summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.prefs";
        static Dictionary<string, string> values;

        internal static void Open(string path)
        {
            file = path;
            values = null;
        }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file).Where(l => l.Contains("=")))
                    {
                        int at = line.IndexOf('=');
                        values[Uri.UnescapeDataString(line.Substring(0, at))] = Uri.UnescapeDataString(line.Substring(at + 1));
                    }
                }
                return values;
            }
        }
        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }
        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }
        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetInt(string key, int v) { Set(key, v.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float v) { Set(key, v.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string v) { Set(key, v); }
        public static int GetInt(string key, int def = 0) { int v; return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def; }
        public static float GetFloat(string key, float def = 0) { float v; return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def; }
        public static string GetString(string key, string def = "") { return Get(key) ?? def; }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;
        /// <summary>A load takes half a second of frames; true when the scene is ready to open.</summary>
        internal bool Advance(float dt)
        {
            // Progress climbs to 1 even when allowSceneActivation is false. Unity holds progress
            // at 0.9 until activation is allowed. At 60 frames a second, progress rises by about
            // 0.033 a frame and reaches 1 after 30 frames.
            progress = Mathf.Min(progress + dt * 2, 1);
            isDone = progress >= 1 && allowSceneActivation;
            return isDone;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return EngineHost.loadedScene; } }
        public static void LoadLevel(string name) { EngineHost.LoadSceneLater(name); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            return EngineHost.loading = new AsyncOperation { scene = name };
        }
        /// <summary>
        /// This has no effect here, while a built Unity player closes the application on Quit.
        /// </summary>
        public static void Quit() { }
    }

    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { public float length = 1; }

    public static class Resources
    {
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static Object Load(string path)
        {
            Object found = EngineHost.LoadPrefab(path);
            if (found != null || EngineHost.assets.TryGetValue(path, out found)) return found;
            string dir = Path.GetDirectoryName(Path.Combine(folder, path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            found = file.EndsWith(".png") ? new Sprite() : (Object)new TextAsset { text = File.ReadAllText(file) };
            found.name = Path.GetFileName(path);
            return EngineHost.assets[path] = found;
        }
        /// <summary>Every live object of the type, inactive ones too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return EngineHost.Live().SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake, mute;
        public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500, spatialBlend;
        public float time;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; time = 0; }
        public void Stop() { isPlaying = false; }
        internal override void Tick(float dt)
        {
            time += dt * pitch;
            if (isPlaying && !loop && time >= clip.length) isPlaying = false;
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    /// <summary>No playback: keeps the triggers set and the IK goals given.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();
        public readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        public readonly Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetIKPositionWeight(AvatarIKGoal goal, float w) { ikWeights[goal] = w; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 p) { ikPositions[goal] = p; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion r) { ikRotations[goal] = r; }
    }

    /// <summary>A body that moves by its velocity each frame unless kinematic.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        /// <summary>
        /// useGravity, mass and the drags have no effect in this stub, and nothing stops the body
        /// on contact. Unity's physics applies gravity and drag to a non-kinematic body.
        /// </summary>
        public bool isKinematic, useGravity = true;
        public float mass = 1, drag, angularDrag;
        internal override void Tick(float dt)
        {
            if (!isKinematic) transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, radius = 0.5f, rpm;
        float spin;
        internal override void Tick(float dt)
        {
            rpm = brakeTorque > 0 ? 0 : motorTorque;
            spin = Mathf.Repeat(spin + rpm * 6 * dt, 360);
        }
        public void GetWorldPose(out Vector3 pos, out Quaternion rot)
        {
            pos = transform.position;
            rot = transform.rotation * Quaternion.Euler(spin, steerAngle, 0);
        }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        /// <summary>
        /// The motion is applied in full with no collision, and isGrounded stays false. Unity's
        /// Move slides along colliders, reports the sides hit and sets isGrounded when touching
        /// below.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public struct ContactPoint { public Vector3 point, normal; }

    public class Collision
    {
        public Collision(Collider other, Vector3 relativeVelocity)
        {
            collider = other;
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint { point = other.transform.position } };
        }
        public Collider collider { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static string LayerToName(int layer)
        {
            return EngineHost.layerNames[layer] ?? (layer < builtIn.Length ? builtIn[layer] : "");
        }
        public static int NameToLayer(string name)
        {
            for (int i = 0; i < 32; i++) if (LayerToName(i) == name) return i;
            return -1;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(string name = "") { this.name = name; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string property, Color c) { properties[property] = c; }
        public Color GetColor(string property) { object v; return properties.TryGetValue(property, out v) ? (Color)v : Color.white; }
        public void SetFloat(string property, float f) { properties[property] = f; }
        public float GetFloat(string property) { object v; return properties.TryGetValue(property, out v) ? (float)v : 0; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientSkyColor, ambientLight;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
    }
    public class MeshRenderer : Renderer { }

    /// <summary>Immediate-mode buttons: true for the label the host pressed, during that frame's pass.</summary>
    public static class GUILayout
    {
        public static bool Button(string text) { return EngineHost.guiPressed == text; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
