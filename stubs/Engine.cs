// Stand-in for the Unity player: the scene, the frame loop, coroutines, Invoke, tweens, scene
// loading and the saved prefs. The start (host/) and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        /// <summary>
        /// Each Step advances game time by exactly this amount times timeScale, unlike Unity, whose
        /// frame time varies; FixedUpdate also runs on this 0.02 s step.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, List<MonoBehaviour>> hooked = new Dictionary<string, List<MonoBehaviour>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Tween> tweens = new List<Tween>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static AsyncOperation loading;
        static string loadingScene;
        internal static double now, fixedNow;
        internal static int frame;

        /// <summary>Resources.Load reads this table; the start fills it.</summary>
        public static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
        /// <summary>Exceptions thrown by the game's callbacks, which Unity logs and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;
        public static string Scene { get; private set; }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Ends the current scene's objects and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            // Unlike Unity's SceneManager.LoadScene, which completes in the next frame, the old
            // scene is torn down and the new one is built within this call.
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Kill(g);
            objects.Clear();
            hooked.Clear();
            coroutines.Clear();
            invokes.Clear();
            tweens.Clear();
            // Unlike Unity, where Resources.Load works in every scene, this table is emptied here,
            // so it must be filled again after each load.
            Resources.Clear();
            Scene = name;
            scenes[name]();
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            loading = new AsyncOperation();
            loadingScene = name;
            return loading;
        }

        /// <summary>Lets the given seconds of game time pass, frame by frame.</summary>
        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0 && !QuitRequested; i--) Step();
        }

        public static void Step()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            foreach (MonoBehaviour mb in Live("Start")) if (!mb.started) { mb.started = true; Call(mb, "Start"); }
            while (fixedNow + FrameTime <= now + 1e-6)
            {
                fixedNow += FrameTime;
                Time.deltaTime = FrameTime;
                foreach (MonoBehaviour mb in Live("FixedUpdate")) Call(mb, "FixedUpdate");
                Time.deltaTime = FrameTime * Time.timeScale;
            }
            foreach (MonoBehaviour mb in Live("Update")) Call(mb, "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.at > now + 1e-6) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
                if (inv.owner == null) inv.action();
                else if (!inv.owner.destroyed) Guard(() => Method(inv.owner.GetType(), inv.method).Invoke(inv.owner, null));
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && (c.frame < frame && c.until <= now + 1e-6)) Advance(c);
            foreach (Tween t in tweens.ToArray()) t.Update(now);
            foreach (MonoBehaviour mb in Live("LateUpdate")) Call(mb, "LateUpdate");
            if (loading != null)
            {
                // This is not real loading: progress reads 0.45 after one frame and 0.9 after two,
                // and the scene is built on the third, whatever its size.
                if (loading.progress < 0.9f) loading.progress += 0.45f;
                else { AsyncOperation op = loading; loading = null; LoadScene(loadingScene); op.progress = 1f; op.isDone = true; }
            }
            foreach (Object o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            Input.down = Input.up = false;
        }

        // The behaviours that declare the given message and are enabled on an active object.
        static List<MonoBehaviour> Live(string message)
        {
            if (!hooked.TryGetValue(message, out List<MonoBehaviour> list)) return new List<MonoBehaviour>();
            list.RemoveAll(mb => mb.destroyed || message == "Start" && mb.started);
            return list.Where(mb => mb.enabled && mb.gameObject.activeInHierarchy).ToList();
        }

        // ---------------- lifecycle ----------------
        internal static void Register(MonoBehaviour mb, bool active)
        {
            foreach (string message in new[] { "Start", "FixedUpdate", "Update", "LateUpdate" })
            {
                if (Method(mb.GetType(), message, false) == null) continue;
                if (!hooked.ContainsKey(message)) hooked[message] = new List<MonoBehaviour>();
                hooked[message].Add(mb);
            }
            if (active) Wake(mb, true);
        }

        static void Wake(MonoBehaviour mb, bool on)
        {
            if (on)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
            }
            else if (mb.awoken)
            {
                coroutines.RemoveAll(c => c.owner == mb);
                if (mb.enabled) Call(mb, "OnDisable");
            }
        }

        /// <summary>Runs Awake/OnEnable or OnDisable down a tree whose active state changed.</summary>
        internal static void Propagate(GameObject g, bool on)
        {
            if (g.destroyed || g.activeInHierarchy != on) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy == on) Wake(mb, on);
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Propagate(child.gameObject, on);
        }

        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name, false);
            if (m != null) Guard(() => m.Invoke(mb, null));
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Errors.Add(e.InnerException); Console.WriteLine("Exception: " + e.InnerException); }
        }

        internal static MethodInfo Method(Type type, string name, bool required = true)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            if (m == null && required) throw new MissingMethodException(type.Name, name);
            return m;
        }

        // ---------------- coroutines and Invoke ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more = false;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Errors.Add(e); Console.WriteLine("Exception: " + e); }
            if (!more) { coroutines.Remove(c); return; }
            c.frame = frame;
            // Only WaitForSeconds delays the resume; anything else that is yielded, such as
            // another coroutine or WaitForEndOfFrame, resumes on the next frame instead of waiting
            // as it would in Unity.
            c.until = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            // A missing method throws MissingMethodException at the call, whereas Unity only logs
            // an error and goes on.
            Method(owner.GetType(), method);
            invokes.Add(new Invocation { owner = owner, method = method, at = now + time, repeat = repeat });
        }

        /// <summary>Runs a stand-in's own action after the given seconds of game time.</summary>
        internal static void Later(float seconds, Action action)
        {
            invokes.Add(new Invocation { action = action, at = now + seconds });
        }

        // ---------------- Instantiate and Destroy ----------------
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, parent, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (copy.activeInHierarchy) Propagate(copy, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            copy.transform.parent = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.go = copy;
                copy.components.Add(n);
                if (n is MonoBehaviour mb) Register(mb, false);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static or [NonSerialized].</summary>
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out Object n) ? n : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other reference values, such as instances of [Serializable] classes, are shared with
            // the original here, whereas Unity's Instantiate gives the clone its own deep copy.
            return value;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !doomed.Contains(obj)) doomed.Add(obj);
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb, false);
                Ending(c);
                c.destroyed = true;
                // By reference: an action with no owner is not one of a destroyed component.
                invokes.RemoveAll(i => (object)i.owner == c);
                return;
            }
            GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
            if (g.activeInHierarchy) { g.activeSelf = false; Propagate(g, false); }
            g.transform.parent?.children.Remove(g.transform);
            g.transform.parent = null;
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components)
            {
                if (!c.destroyed) Ending(c);
                c.destroyed = true;
                invokes.RemoveAll(i => (object)i.owner == c);
                coroutines.RemoveAll(k => (object)k.owner == c);
            }
            tweens.RemoveAll(t => t.target == g);
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }

        // OnDestroy, for a behaviour that has awoken.
        static void Ending(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
        }

        // ---------------- what the start and the tests look at ----------------
        public static IEnumerable<GameObject> All { get { return objects.ToArray(); } }
        public static IReadOnlyList<Component> ComponentsOf(GameObject g) { return g.components.Where(c => !c.destroyed).ToList(); }

        public static void SetMouse(float x, float y, bool? down)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            if (down == true) Input.down = true;
            if (down == false) Input.up = true;
        }

        /// <summary>Starts afresh: no scene, time at 0, empty prefs and resources.</summary>
        public static void Reset()
        {
            LoadSceneNone();
            now = fixedNow = 0;
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            Errors.Clear();
            QuitRequested = false;
            loading = null;
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            GoogleMobileAds.Api.BannerView.showing = GoogleMobileAds.Api.InterstitialAd.shows = 0;
            UnityEngine.Purchasing.UnityPurchasing.Store = null;
        }

        static void LoadSceneNone()
        {
            scenes[""] = () => { };
            LoadScene("");
        }

        public static void LoadPrefs(string path)
        {
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length == 3) PlayerPrefs.values[p[0]] = p[1] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)int.Parse(p[2]);
            }
        }

        public static void SavePrefs(string path)
        {
            File.WriteAllLines(path, PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
                p.Key + "\t" + (p.Value is float f ? "f\t" + f.ToString(System.Globalization.CultureInfo.InvariantCulture) : "i\t" + p.Value)));
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal); } }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public Action action;
            public double at;
            public float repeat;
        }
    }

    /// <summary>One LeanTween movement: brings a value to its end over the given time.</summary>
    internal class Tween
    {
        public GameObject target;
        public double start, duration;
        public Action<float> apply;

        public void Update(double now)
        {
            float p = duration <= 0 ? 1f : (float)Math.Min(1.0, (now - start) / duration);
            apply(p);
            if (p >= 1f) Engine.tweens.Remove(this);
        }
    }
}
