// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the engine messages found by name and the activation rules of a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destruction happens at once here and t is ignored; Unity defers it until after the
        /// current Update loop, plus t seconds, and refuses to destroy a Transform component, which
        /// this stub removes.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyTree(true);
            else if (obj is Component c) c.Remove();
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = (target as GameObject) ?? ((Component)target).gameObject;
            if (go.transform.parent == null) go.keep = true;
            else Debug.Log("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, null, c => { c.position = position; c.rotation = rotation; });

        /// <summary>
        /// A deep copy of the original's hierarchy; references between its objects point at the copies.
        /// </summary>
        static T Clone<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            var source = (original as GameObject) ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            // The copy keeps the source's name; Unity's Instantiate appends "(Clone)" to it.
            var copy = source.Copy(map);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(EngineLoop.AnyInstance | System.Reflection.BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            copy.transform.SetParent(parent, false);
            place?.Invoke(copy.transform);
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() =>
            EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal Object CloneShallow() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Propagate(!was);
        }

        /// <summary>
        /// Awake (once) and OnEnable as the object becomes active in the hierarchy, OnDisable as it stops.
        /// </summary>
        internal void Propagate(bool on)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                if (on) b.Wake();
                else if (b.awoken && b.enabled)
                {
                    EngineLoop.coroutines.RemoveAll(c => c.owner == b);
                    EngineLoop.Send(b, "OnDisable");
                }
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Propagate(on);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour b) b.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// Inactive GameObjects are searched too; Unity's GetComponentInParent skips them unless
        /// includeInactive is true.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A name no script defines is passed over silently; Unity's SendMessage logs an error when
        /// nothing receives it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) EngineLoop.Send(b, methodName);
        }

        internal void DestroyTree(bool detach)
        {
            if (detach) transform.SetParent(null, true);
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree(false);
            foreach (var c in components.ToArray()) c.Remove();
            destroyed = true;
            EngineLoop.objects.Remove(this);
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, active = false };
            map[this] = copy;
            map[transform] = copy.transform;
            var t = copy.transform;
            (t.localPosition, t.localRotation, t.localScale) = (transform.localPosition, transform.localRotation, transform.localScale);
            foreach (var c in components.Skip(1))
            {
                // A memberwise copy: every field is copied and lists or arrays are shared with the
                // original, whereas Unity's Instantiate copies only serialized fields, duplicating
                // their lists and arrays, and leaves other fields at their initial values.
                var cc = (Component)c.CloneShallow();
                cc.gameObject = copy;
                if (cc is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in transform.children.ToArray())
            {
                var cc = child.gameObject.Copy(map);
                cc.transform.SetParent(t, false);
                cc.active = child.gameObject.active;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal virtual void Remove()
        {
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Wake()
        {
            if (!awoken) { awoken = true; EngineLoop.Send(this, "Awake"); }
            if (enabled && !destroyed) EngineLoop.Send(this, "OnEnable");
        }

        internal override void Remove()
        {
            bool wasAwake = awoken && gameObject.activeInHierarchy;
            if (wasAwake && enabled) EngineLoop.Send(this, "OnDisable");
            if (awoken) EngineLoop.Send(this, "OnDestroy");
            EngineLoop.coroutines.RemoveAll(c => c.owner == this);
            EngineLoop.invokes.RemoveAll(i => i.owner == this);
            base.Remove();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            EngineLoop.coroutines.Add(c);
            EngineLoop.Advance(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) => EngineLoop.coroutines.RemoveAll(c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => EngineLoop.coroutines.Remove(routine);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        /// <summary>
        /// Unity's InvokeRepeating throws a UnityException for a repeatRate of 0.00001 or less; no
        /// such check is made here, and Invoke passes -1 to mark a single call.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });

        public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking(string methodName) => EngineLoop.invokes.Any(i => i.owner == this && i.method == methodName);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float due;
        internal int frame;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The object is built with new and gets no Awake or OnEnable, which Unity's
        /// ScriptableObject.CreateInstance sends.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
