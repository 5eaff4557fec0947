// Stand-in for the Unity engine (UnityEngine): the object model. Unity cannot run here; these
// classes play the host with only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string object_name = "";
        public virtual string name { get => object_name; set => object_name = value; }

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = (object)a == null || a.destroyed, b_null = (object)b == null || b.destroyed;
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The original must be a GameObject, so passing a component throws an invalid cast. Unity
        /// instead clones the component's whole object and returns the cloned component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep_on_load = true;

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.live_objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => type.IsInstanceOfType(c)).ToArray();
            var typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keep_on_load;
        bool active_self = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.register(this);
        }

        public bool activeSelf => active_self;
        public bool activeInHierarchy => active_self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active_self) return;
            bool was_active = activeInHierarchy;
            active_self = value;
            if (was_active != activeInHierarchy) Engine.activation_changed(this, !was_active);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (Engine.is_live(this) && activeInHierarchy) Engine.wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        /// <summary>
        /// Only the whole name matches here. Unity's Find also takes a path of names separated by
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.live_objects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.live_objects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        // Calls the method of that name, public or private, on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed) continue;
                    var method = Engine.find_method(c.GetType(), methodName);
                    if (method == null) continue;
                    received = true;
                    Engine.invoke(c, method, value);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => gameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool is_enabled = true, awoken, started, enable_sent;
        public bool enabled
        {
            get => is_enabled;
            set
            {
                if (value == is_enabled) return;
                is_enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.set_enable_sent(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.start_coroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.invoke(this, Engine.find_method(GetType(), methodName), null));
        public void StopAllCoroutines() => Engine.stop_all(this, false);
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Vector3 local_position;
        Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Rotation belongs to each transform alone: turning a parent neither turns nor moves its
        /// children, unlike Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        // Positions are kept as the world position; moving a parent moves its children with it.
        public Vector3 position
        {
            get => local_position;
            set
            {
                Vector3 delta = value - local_position;
                local_position = value;
                foreach (Transform child in children) child.position = child.position + delta;
            }
        }
        public Transform parent { get => parent_transform; set => SetParent(value); }
        /// <summary>
        /// Reparenting keeps the stored world position but sends no activation change. In Unity,
        /// moving an object under an inactive parent disables its behaviours.
        /// </summary>
        public void SetParent(Transform new_parent)
        {
            parent_transform?.children.Remove(this);
            parent_transform = new_parent;
            new_parent?.children.Add(this);
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 forward => rotation * Vector3.forward;
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene_index;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }
}
