// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        public static Object Instantiate(Object original, Transform parent)
        {
            if (IsNull(original))
                throw new System.ArgumentException("Instantiate: nothing to copy");
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            GameObject clone = Cloner.Clone(source);
            clone.transform.SetParent(parent, false);
            if (parent == null) Engine.AddRoot(clone);
            Engine.Wake(clone);
            if (original is Component comp)
                return clone.GetComponent(comp.GetType());
            return clone;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Instantiate((Object)original, null);
            GameObject go = clone is Component c ? c.gameObject : clone as GameObject;
            go.transform.position = position;
            return clone;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (typeof(GameObject) == typeof(T)) return go as T;
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) return t;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool isAsset;
        readonly RectTransform m_Transform;

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            components.Add(m_Transform);
            if (inScene) Engine.AddRoot(this);
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || destroyed) return false;
                Transform p = m_Transform.parent;
                if (p == null) return !isAsset;
                return p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            Engine.ActivityChanged(this, before);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(System.Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(System.Type type)
        {
            Component c = Engine.Create(type);
            Attach(c);
            if (activeInHierarchy) Engine.WakeComponent(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Register(mb);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.Roots())
            {
                if (!root.activeInHierarchy) continue;
                if (name.Contains('/'))
                {
                    string path = name.TrimStart('/');
                    int slash = path.IndexOf('/');
                    if (slash < 0) { if (root.name == path) return root; continue; }
                    if (root.name != path.Substring(0, slash)) continue;
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    continue;
                }
                GameObject found = FindActive(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.m_Transform.children)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;

        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy)
                    Engine.EnabledChanged(mb, value);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enabledCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine: " + name + " is not active");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine, null);

        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(this, null, routine);

        public void StopAllCoroutines() => Engine.StopAllCoroutines(this);

        /// <summary>Nothing here schedules Invoke calls, so there is none to cancel.</summary>
        public void CancelInvoke()
        {
        }
    }

    /// <summary>
    /// Clones a GameObject tree as Instantiate does: each new component starts from its
    /// initializers and gets the serialized fields, references into the tree pointed at the clone.
    /// </summary>
    static class Cloner
    {
        public static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;
            RectTransform st = (RectTransform)source.transform, ct = (RectTransform)go.transform;
            ct.localPosition = st.localPosition;
            ct.localScale = st.localScale;
            ct.sizeDelta = st.sizeDelta;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = Engine.Create(c.GetType());
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in st.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialization.Fields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return !ReferenceEquals(o, null) && map.TryGetValue(o, out Object n) ? n : o;
                case System.Array a:
                    var na = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    return na;
                case IList l when value.GetType().IsGenericType:
                    var nl = (IList)System.Activator.CreateInstance(value.GetType());
                    foreach (object e in l) nl.Add(Remap(e, map));
                    return nl;
                default:
                    return value;
            }
        }
    }

    static class Serialization
    {
        static readonly Dictionary<System.Type, FieldInfo[]> cache = new Dictionary<System.Type, FieldInfo[]>();

        /// <summary>
        /// The fields Unity serializes, for Instantiate and JsonUtility alike: public or
        /// [SerializeField], not static, readonly or [NonSerialized], of a serializable type; base
        /// class fields first, each class's in declaration order.
        /// </summary>
        public static FieldInfo[] Fields(System.Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (System.Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                int at = 0;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(System.NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Insert(at++, f);
                }
            }
            return cache[type] = list.ToArray();
        }

        static bool Serializable(System.Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Quaternion)) return true;
            return t.IsDefined(typeof(System.SerializableAttribute), false) && !typeof(System.Delegate).IsAssignableFrom(t) && t.Namespace != "System";
        }
    }
}
