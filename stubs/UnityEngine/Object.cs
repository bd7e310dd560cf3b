// Stand-in for the Unity engine (the engine is not rebuilt): objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = string.Empty;
        internal bool destroyed;
        internal bool keepOnLoad;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Returns only the name, unlike Unity, whose ToString adds the type in brackets after it,
        /// as "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Host.ScheduleDestroy(obj, Time.time + t);
        }

        // Keeps the object's game object, with its children.
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is Component) target = ((Component)target).gameObject;
            if (!IsNull(target)) target.keepOnLoad = true;
        }

        internal Object CloneFields() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// Casts the original to GameObject, so passing a component throws InvalidCastException.
        /// Unity also accepts a component: it copies that component's whole game object and returns
        /// the copy's matching component.
        /// </summary>
        public static Object Instantiate(Object original) { return Cloner.CloneTree((GameObject)original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            GameObject go = copy as GameObject;
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Host.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool activeField = true;
        private Transform transformField;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transformField = new Transform();
            transformField.go = this;
            components.Add(transformField);
            Host.Register(this);
        }

        internal GameObject(string name, Transform existing)
        {
            this.name = name;
            transformField = existing;
            existing.go = this;
            components.Add(existing);
            Host.Register(this);
        }

        public Transform transform { get { return transformField; } }
        public bool activeSelf { get { return activeField; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeField) return false;
                Transform p = transformField.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value) { activeField = value; }

        public void SetActiveRecursively(bool state)
        {
            activeField = state;
            for (int i = 0; i < transformField.childCount; i++)
                transformField.GetChild(i).gameObject.SetActiveRecursively(state);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Creates and attaches the component without calling Awake or OnEnable in this method,
        /// unlike Unity, which runs Awake before AddComponent returns.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T) list.Add((T)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> list = new List<T>();
            CollectInChildren(this, list);
            return list.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, List<T> list) where T : Component
        {
            if (!go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            for (int i = 0; i < go.transform.childCount; i++)
                CollectInChildren(go.transform.GetChild(i).gameObject, list);
        }

        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, true); }

        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, true); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            // A tag that was never defined gives an empty array in this stub, unlike Unity, which
            // throws a UnityException.
            foreach (GameObject go in Host.AllObjects())
                if (go.activeInHierarchy && go.tag == tag) list.Add(go);
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name only, so a path such as "Parent/Child" matches nothing in
            // this stub, while Unity follows such a path down the hierarchy.
            foreach (GameObject go in Host.AllObjects())
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
    }

    public class Behaviour : Component
    {
        private bool enabledField = true;
        public bool enabled { get { return enabledField; } set { enabledField = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enabledSeen;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.AddInvoke(this, methodName, time, repeatRate);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            // An unknown method name leaves m null, so the next line throws
            // NullReferenceException, while Unity logs an error and starts nothing.
            MethodInfo m = Messages.Find(GetType(), methodName, 1);
            return StartCoroutine((IEnumerator)m.Invoke(this, new object[] { value }));
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitFor;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    // Calls script methods by name, as Unity's messages do: any visibility, with the argument when
    // the method takes one; an exception is printed and the caller goes on.
    internal static class Messages
    {
        private static Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && (argCount < 0 || m.GetParameters().Length == argCount)) { found = m; break; }
            cache[key] = found;
            return found;
        }

        internal static bool Call(object target, string name, object value, bool hasValue)
        {
            MethodInfo m = hasValue ? Find(target.GetType(), name, 1) : null;
            if (m == null) m = Find(target.GetType(), name, 0);
            if (m == null) return false;
            Run(target, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
            return true;
        }

        internal static object Run(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.ToString());
                return null;
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.ToString());
                return null;
            }
        }

        internal static bool Send(GameObject go, string name, object value, bool hasValue, bool logMissing)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && Call(c, name, value, hasValue)) any = true;
            if (!any && logMissing) Console.WriteLine("SendMessage " + name + " has no receiver!");
            return any;
        }
    }

    // Instantiate: copies a game object with its children and components, and points the copy's
    // references into the copy.
    internal static class Cloner
    {
        internal static GameObject CloneTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in new List<Object>(map.Values))
                if (o is Component && !(o is Transform)) FixFields(o, map);
            return copy;
        }

        private static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            Transform t = new Transform();
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            GameObject go = new GameObject(original.name, t);
            go.tag = original.tag;
            go.layer = original.layer;
            go.SetActive(original.activeSelf);
            if (parent != null) t.SetParentLocal(parent);
            map[original] = go;
            map[original.transform] = t;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone copies every field, including private and unserialized ones,
                // while Unity's Instantiate copies only serialized fields into the new component.
                Component cc = (Component)c.CloneFields();
                cc.go = go;
                MonoBehaviour mb = cc as MonoBehaviour;
                if (mb != null) { mb.awoken = false; mb.started = false; mb.enabledSeen = false; }
                go.components.Add(cc);
                map[c] = cc;
            }
            for (int i = 0; i < original.transform.childCount; i++)
                CopyObject(original.transform.GetChild(i).gameObject, t, map);
            return go;
        }

        private static void FixFields(object target, Dictionary<Object, Object> map)
        {
            for (Type type = target.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v is Object)
                    {
                        Object mapped;
                        if (map.TryGetValue((Object)v, out mapped)) f.SetValue(target, mapped);
                    }
                    else if (v is Array)
                    {
                        Array copy = (Array)((Array)v).Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
                        f.SetValue(target, copy);
                    }
                    else if (v is IList && v.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in (IList)v) copy.Add(Map(item, map));
                        f.SetValue(target, copy);
                    }
                }
            }
        }

        private static object Map(object item, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (item is Object && map.TryGetValue((Object)item, out mapped)) return mapped;
            return item;
        }
    }
}
