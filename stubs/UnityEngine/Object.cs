// Stand-in for the Unity engine's Object base class (names, destroy, instantiate, destroyed-as-null), written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string _name = "";
        [NonSerialized] internal bool _destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value; }

        internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o._destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool da = Dead(a), db = Dead(b);
            if (da || db) return da && db;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && _destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) PlayerLoop.ScheduleDestroy(obj, t); }

        /// <summary>Marks the root of the object's hierarchy to survive scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // Unity applies DontDestroyOnLoad only to a root GameObject or a component on one, and
            // for any other target logs a warning and keeps nothing; this stub instead walks up
            // and marks the top of the hierarchy.
            Transform root = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (root._parent != null) root = root._parent;
            root._gameObject._keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component c in PlayerLoop._live)
                if (c is T t && c.gameObject.activeInHierarchy) found.Add(t);
            return found.ToArray();
        }
    }

    /// <summary>Instantiate: clones a hierarchy, copies serialized fields and remaps references to the clones.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Unity can also instantiate an Object that is neither a GameObject nor a Component,
            // such as a ScriptableObject, but here the Component cast throws InvalidCastException
            // for such an original.
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            root._name = src._name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform._localEuler = rotation.Value._euler;
            PlayerLoop.Register(root);
            if (root.activeInHierarchy) PlayerLoop.Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src._name, true);
            go._activeSelf = src._activeSelf;
            go.tag = src.tag;
            map[src] = go;
            for (int i = 0; i < src._components.Count; i++)
            {
                Component s = src._components[i];
                Component d = i == 0 ? (s is RectTransform ? go.MakeRectTransform() : go.transform) : go.AddComponent(s.GetType());
                map[s] = d;
                pairs.Add(new KeyValuePair<Component, Component>(s, d));
            }
            foreach (Transform child in src.transform._children)
                CloneTree(child.gameObject, map, pairs).transform.Attach(go.transform);
            return go;
        }

        /// <summary>Public and [SerializeField] fields; every field of stand-in types; never [NonSerialized], readonly or delegates.</summary>
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            Assembly stubs = typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (t.Assembly != stubs && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        /// <summary>
        /// Unity copies fields of serializable plain classes by value and leaves dictionaries out,
        /// while here any value that is not a cloned Object, an array or a List&lt;&gt; is handed
        /// over as the same reference, shared by original and clone.
        /// </summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
