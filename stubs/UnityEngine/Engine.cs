// Stand-in for the Unity engine (UnityEngine): the player loop that the host drives. It keeps the
// scenes by build index, wakes and starts behaviours, runs Update, coroutines, Invoke, scene loads
// and the end-of-frame destroys, one fixed frame step at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float due; }
        class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float wake_time; public AsyncOperation wait_for; public int last_frame; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building, frame;
        static bool making_assets;
        static AsyncOperation loading;

        /// <summary>
        /// Each frame advances the clock by this fixed thirtieth of a second times timeScale.
        /// Unity's deltaTime instead follows real frame time. At timeScale 1, RunSeconds(1) runs 30
        /// frames.
        /// </summary>
        public const float frame_step = 1f / 30f;
        public static int active_scene { get; private set; } = -1;
        public static string active_scene_name => scenes[active_scene].name;
        public static bool quit { get; internal set; }

        // Clears the world, the scenes and the clock, as a new start of the player.
        public static void Reset()
        {
            objects.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear();
            loading = null; quit = false; active_scene = -1; frame = 0;
            Time.time = 0f; Time.timeScale = 1f;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Builds prefabs: objects made in make are assets, outside any scene, never woken or found.
        public static void Asset(Action make)
        {
            making_assets = true;
            try { make(); } finally { making_assets = false; }
        }

        internal static void register(GameObject g)
        {
            if (making_assets) g.asset = true; else objects.Add(g);
        }
        internal static bool is_live(GameObject g) => !g.asset && building == 0 && !g.destroyed;
        public static IEnumerable<GameObject> live_objects() => objects.Where(g => !g.destroyed && !g.asset).ToArray();
        static IEnumerable<Behaviour> behaviours() => live_objects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Behaviour>()).Where(b => !b.destroyed).ToArray();

        internal static MethodInfo find_method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = found;
        }

        // A script's exception is printed, as Unity's console does, and the player goes on.
        internal static object invoke(object target, MethodInfo method, object value)
        {
            var parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { value ?? (parameters[0].ParameterType.IsValueType ? Activator.CreateInstance(parameters[0].ParameterType) : null) };
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        static void call(Behaviour b, string name, object value = null)
        {
            var method = find_method(b.GetType(), name);
            if (method == null) return;
            if (method.ReturnType == typeof(IEnumerator) && b is MonoBehaviour m) m.StartCoroutine((IEnumerator)invoke(b, method, value));
            else invoke(b, method, value);
        }

        // Awake and OnEnable, for a component that has just become active.
        internal static void wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; call(b, "Awake"); }
            if (b.is_enabled && !b.enable_sent && b.gameObject.activeInHierarchy) set_enable_sent(b, true);
        }

        internal static void set_enable_sent(Behaviour b, bool on)
        {
            if (b.enable_sent == on) return;
            b.enable_sent = on;
            call(b, on ? "OnEnable" : "OnDisable");
        }

        static void wake_all(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) wake(c);
            foreach (Transform child in g.transform.children.ToArray()) wake_all(child.gameObject);
        }

        static void sleep_all(GameObject g)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
            {
                set_enable_sent(b, false);
                if (b is MonoBehaviour m) stop_all(m, true);
            }
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) sleep_all(child.gameObject);
        }

        internal static void activation_changed(GameObject g, bool active)
        {
            if (!is_live(g)) return;
            if (active) wake_all(g); else sleep_all(g);
        }

        // Instantiate: clones the hierarchy with its components and their public field values,
        // pointing references inside the original at the clone.
        internal static GameObject Clone(GameObject original, Vector3? position = null, Quaternion? rotation = null)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            building++;
            try { clone = clone_object(original, map, null); }
            finally { building--; }
            clone.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                // Only public fields are copied. An array of objects gets a new array with its
                // entries remapped, but other reference values, such as lists, stay shared between
                // the original and the clone. Unity's Instantiate instead copies all serialized
                // fields, including private ones marked SerializeField, into independent values.
                foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(pair.Value, remap(f.GetValue(from), map));
                if (from is Behaviour b) ((Behaviour)pair.Value).is_enabled = b.is_enabled;
            }
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            wake_all(clone);
            return clone;
        }

        static GameObject clone_object(GameObject original, Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children) clone_object(child.gameObject, map, copy.transform);
            return copy;
        }

        static object remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var inner)) return inner;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj != null) destroys.Add((obj, Time.time + t));
        }

        static void destroy_now(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy && !g.asset) sleep_all(g);
                foreach (Transform child in g.transform.children.ToArray()) destroy_now(child.gameObject);
                foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.awoken)) call(b, "OnDestroy");
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.SetParent(null);
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b) { set_enable_sent(b, false); if (b is MonoBehaviour m) stop_all(m, true); }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static Coroutine start_coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            step(r);
            return new Coroutine();
        }

        internal static void stop_all(MonoBehaviour owner, bool with_invokes)
        {
            routines.RemoveAll(r => r.owner == (object)owner);
            if (with_invokes) invokes.RemoveAll(p => p.owner == (object)owner);
        }

        static void step(Routine r)
        {
            r.last_frame = frame;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool next;
                try { next = top.MoveNext(); } catch (Exception e) { Debug.LogError(e); r.stack.Clear(); continue; }
                if (!next) { r.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator inner: r.stack.Push(inner); continue;
                    case WaitForSeconds w: r.wake_time = Time.time + w.seconds; return;
                    case AsyncOperation op: r.wait_for = op; return;
                    // Any other yielded value, null or a Coroutine handle alike, resumes on the
                    // next frame. The handle from start_coroutine is empty, so it waits one frame,
                    // whereas in Unity yielding a started coroutine waits until that coroutine
                    // ends.
                    default: return;
                }
            }
            routines.Remove(r);
        }

        public static void LoadScene(int index)
        {
            // The scene is built at the start of the next frame of Run. When no scene is active
            // yet it is built at once, so the first LoadLevel sets up the world before any frame
            // runs.
            loading = new AsyncOperation { scene_index = index, progress = 0.9f };
            if (active_scene < 0) load(loading);
        }
        internal static AsyncOperation LoadSceneAsync(string name)
        {
            loading = new AsyncOperation { scene_index = scenes.FindIndex(s => s.name == name) };
            return loading;
        }

        static void load(AsyncOperation op)
        {
            loading = null;
            bool first = active_scene < 0;
            foreach (GameObject g in live_objects().Where(g => g.transform.parent == null && !g.keep_on_load)) destroy_now(g);
            active_scene = op.scene_index;
            var before = new HashSet<GameObject>(objects);
            building++;
            try { scenes[op.scene_index].build(); }
            finally { building--; }
            foreach (GameObject g in objects.ToArray()) if (!before.Contains(g) && g.transform.parent == null) wake_all(g);
            if (!first) foreach (Behaviour b in behaviours()) call(b, "OnLevelWasLoaded", op.scene_index);
            op.progress = 1f;
            op.isDone = true;
        }

        // The frame loop: a pending scene load, new Starts, Updates, coroutines, Invokes, and the
        // end-of-frame destroys.
        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !quit; i++)
            {
                frame++;
                Time.deltaTime = frame_step * Time.timeScale;
                Time.time += Time.deltaTime;
                if (loading != null)
                {
                    // Progress climbs by 0.15 a frame, capped at 0.9, and the scene is built on
                    // the first frame that finds it at 0.9 with activation allowed. Unity also
                    // holds at 0.9 while allowSceneActivation is false, but its pace follows real
                    // loading.
                    if (loading.progress >= 0.9f && loading.allowSceneActivation) load(loading);
                    else loading.progress = Math.Min(0.9f, loading.progress + 0.15f);
                }
                foreach (Behaviour b in behaviours())
                    if (b.awoken && b.is_enabled && !b.started && !b.destroyed) { b.started = true; call(b, "Start"); }
                foreach (Behaviour b in behaviours())
                    if (b.started && b.is_enabled && !b.destroyed && b.gameObject.activeInHierarchy) call(b, "Update");
                foreach (Routine r in routines.ToArray())
                {
                    if (!routines.Contains(r) || r.last_frame == frame || Time.time < r.wake_time) continue;
                    if (r.wait_for != null && !r.wait_for.isDone) continue;
                    r.wait_for = null;
                    step(r);
                }
                foreach (Pending p in invokes.Where(p => p.due <= Time.time).ToArray())
                {
                    invokes.Remove(p);
                    if (p.owner != null) invoke(p.owner, find_method(p.owner.GetType(), p.method), null);
                }
                foreach (var d in destroys.Where(d => d.due <= Time.time).ToArray()) { destroys.Remove(d); destroy_now(d.obj); }
            }
        }

        public static void RunSeconds(float seconds) => Run((int)Math.Ceiling(seconds / frame_step - 0.001f));

        internal static void send_to_all(string message)
        {
            foreach (Behaviour b in behaviours()) call(b, message);
        }
    }
}
