// Stand-in for Unity (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform/RectTransform, the coroutine yield types and the inspector attributes. The loop that
// drives these objects (messages, frames, destroys) is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        internal bool pendingDestroy;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Unity's null: once a Destroy has been applied the object equals null and is false as a
        // bool, though the C# object is still there (the game relies on both).
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        /// <summary>
        /// Only references are compared, so a destroyed object's Equals(null) is false in this
        /// stub, unlike Unity, where Equals treats a destroyed object as null just as == does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return id; }

        // Applied at the end of the frame, where OnDestroy runs.
        public static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.destroyed || obj.pendingDestroy) return;
            obj.pendingDestroy = true;
            Host.pending.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject;
            if ((object)g == null && target is Component) g = ((Component)target).gameObject;
            if ((object)g != null) g.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Host.components)
            {
                T found = c as T;
                if ((object)found != null && c.gameObject.activeInHierarchy) return found;
            }
            return null;
        }

        public static GameObject Instantiate(GameObject original) { return Instantiate<GameObject>(original); }

        // Copies the GameObject (or the component's GameObject) with its children and components;
        // references into the copied hierarchy are pointed at the copies. Awake runs once the copy
        // is complete, if it is active.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            if ((object)source == null && original is Component) source = ((Component)(object)original).gameObject;
            if ((object)source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            Host.suspend++;
            try
            {
                copy = CloneTree(source, null, map);
                copy.name = source.name + "(Clone)";
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            finally { Host.suspend--; }
            if (Host.suspend == 0) Host.WakeTree(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name);
            g.tag = source.tag;
            g.layer = source.layer;
            g.active = source.activeSelf;
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            ((RectTransform)g.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            if ((object)parent != null)
            {
                g.transform.p = parent;
                parent.children.Add(g.transform);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                map[c] = Host.Attach(g, (Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        // Public and [SerializeField] instance fields, as Unity serializes them; the engine's own
        // bookkeeping (declared in Component/Behaviour/MonoBehaviour) is not copied.
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    Type ft = f.FieldType;
                    if (typeof(Delegate).IsAssignableFrom(ft)) continue;
                    if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(Dictionary<,>)) continue;
                    f.SetValue(target, MapValue(f.GetValue(source), map));
                }
            }
            if (source is Behaviour) ((Behaviour)target).on = ((Behaviour)source).on;
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if ((object)o != null && map.TryGetValue(o, out mapped)) return mapped;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(MapValue(item, map));
                return list;
            }
            // Any other value is handed over as is, so a field holding a plain class object still
            // points at the original's object here, unlike Unity, which gives a [Serializable] one
            // its own copy and leaves other class fields at their defaults.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        readonly Transform ownTransform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            // In Unity an object without UI gets a plain Transform, and
            // GetComponent<RectTransform>() gives null for it. Here every object gets a
            // RectTransform, so that call always finds one.
            this.name = name;
            // Every object gets a RectTransform, so UI objects find one with GetComponent.
            ownTransform = new RectTransform();
            ownTransform.go = this;
            components.Add(ownTransform);
            Host.objects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                Transform parent = ownTransform.p;
                return (object)parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        // Activating an object built inactive wakes it and its children, parents first.
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                if (Host.suspend == 0) Host.WakeTree(this);
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
                {
                    if (ps.playOnAwake) ps.Play();
                }
            }
            else if (was && !activeInHierarchy) Host.StopInactiveCoroutines();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Awake runs inside AddComponent when the object is active (not while a scene builds).
        public Component AddComponent(Type componentType)
        {
            Component c = Host.Attach(this, (Component)Activator.CreateInstance(componentType, true));
            if (Host.suspend == 0 && activeInHierarchy) Host.Wake(c);
            return c;
        }

        Component Find(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            return default(T);
        }

        // Like Unity: only components on active objects, this object first.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            foreach (Component c in components) if (c is T) return (T)(object)c;
            foreach (Transform child in ownTransform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components) if (c is T) found.Add((T)(object)c);
            foreach (Transform child in ownTransform.children) child.gameObject.Collect(found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; (object)t != null; t = t.p)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components) if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            foreach (GameObject g in Host.objects) if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        // The stand-in components' own Awake (e.g. ParticleSystem.playOnAwake).
        internal virtual void OnAwake() { }
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        /// <summary>
        /// Setting enabled only changes the flag here. Unity also calls OnEnable or OnDisable when
        /// the behaviour of an active object changes state.
        /// </summary>
        public bool enabled { get { return on; } set { on = value; } }

        public bool isActiveAndEnabled
        {
            get { return on && !destroyed && (object)go != null && go.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine to its first yield right away.
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public void StopAllCoroutines() { Host.StopCoroutines(this); }
    }

    // World pose = parent pose x local pose; there is no scale.
    public class Transform : Component
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }

        public Vector3 position
        {
            get { return (object)p == null ? lp : p.position + p.rotation * lp; }
            set { lp = (object)p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position); }
        }

        public Quaternion rotation
        {
            get { return (object)p == null ? lr : p.rotation * lr; }
            set { lr = (object)p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Transform parent { get { return p; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.p != null) t = t.p;
                return t;
            }
        }

        // Keeps the world pose.
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if ((object)p != null) p.children.Remove(this);
            p = parent;
            if ((object)p != null) p.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
            if (Host.suspend == 0 && gameObject.activeInHierarchy) Host.WakeTree(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal bool atEnd;
        internal int frame;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// The item name is ignored; in Unity it names the entry added to the component's context
        /// menu in the inspector.
        /// </summary>
        public ContextMenu(string itemName) { }
    }
}
