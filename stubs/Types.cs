// Stand-in for the rest of the UnityEngine namespace that the game uses: maths, time, input,
// prefs, resources, audio, animation, camera, meshes and attributes. Not Unity: plain versions of
// the members the game calls.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Unity formats each component to a fixed few decimals, while this stub prints the full
        /// float.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Unity's order: z, then x, then y, in degrees.
        public static Quaternion Euler(Vector3 euler)
        {
            return Axis(0, 1, 0, euler.y) * Axis(1, 0, 0, euler.x) * Axis(0, 0, 1, euler.z);
        }
        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double h = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
        }
        internal static Quaternion LookRotation(Vector3 d)
        {
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            return Euler(new Vector3(pitch, yaw, 0));
        }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static int Abs(int value) { return Math.Abs(value); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
    }

    public sealed class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        // The int maximum is excluded; with min above max the range runs from min down past max.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? rng.Next(min, max) : min - rng.Next(0, min - max);
        }
        // The float maximum is included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));
        }
    }

    public class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public class Application
    {
        /// <summary>
        /// This stub always returns LinuxPlayer, while Unity reports the platform the player runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// This stub only writes the URL to the console, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// This stub only sets Engine.QuitRequested, while Unity quits the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public class Input
    {
        internal static bool down, up;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is reported here, while Unity reports every mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    public class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary, while Unity saves PlayerPrefs so they last between
        /// runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
    }

    public sealed class Resources
    {
        public static Object Load(string path)
        {
            return Engine.Resources.TryGetValue(path, out Object o) ? o : null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public sealed class Sprite : Object { }
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] internal float m_Volume = 1f;
        [SerializeField] internal AudioClip m_Clip;
        internal bool playing;
        internal int oneShots;
        internal AudioClip played;
        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Math.Clamp(value, 0f, 1f); } }
        public void Play() { playing = true; played = m_Clip; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip clip) { oneShots++; played = clip; }
    }

    public class Animator : Behaviour
    {
        internal string state;
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Only the state name is kept, and layer and normalizedTime are ignored, while Unity uses
        /// them to pick the layer and the starting point.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity's Camera.main is the first enabled camera tagged MainCamera, while this stub takes
        /// the first active, enabled camera in Engine.All without checking any tag.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.All)
                    if (g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        // One world unit is 100 pixels; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3(position.x * 0.01f, position.y * 0.01f, position.z);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] internal Color color = new Color(1, 1, 1, 1);
    }
    public sealed class SpriteRenderer : Renderer { }
    public class Collider : Component { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] internal Mesh sharedMesh;
        // The first read gives this filter its own copy of the shared mesh, as Unity does.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh != null && !sharedMesh.instance) sharedMesh = sharedMesh.Copy();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public sealed class Mesh : Object
    {
        internal bool instance;
        readonly List<int[]> triangles = new List<int[]>();
        public Vector3[] normals { get; set; } = new Vector3[0];
        public int subMeshCount { get { return triangles.Count; } }
        public int[] GetTriangles(int submesh) { return (int[])triangles[submesh].Clone(); }
        public void SetTriangles(int[] triangles, int submesh)
        {
            while (this.triangles.Count <= submesh) this.triangles.Add(new int[0]);
            this.triangles[submesh] = (int[])triangles.Clone();
        }
        internal Mesh Copy()
        {
            Mesh m = new Mesh { instance = true, normals = (Vector3[])normals.Clone() };
            for (int i = 0; i < triangles.Count; i++) m.SetTriangles(triangles[i], i);
            return m;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal int frame;
        internal double until;
    }
    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute(int minLines, int maxLines) { } }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}

namespace UnityEngine.Rendering
{
    // The game imports this namespace without using any of its types.
    internal static class Namespace { }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadSceneAsync(sceneName); }
    }
}
