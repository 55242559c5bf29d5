// Stand-in for the Unity engine's Resources (JSON prefabs and assets beside the game assembly) and ScriptableObject, written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    /// <summary>
    /// Load("A/B") reads Resources/A/B.json: a prefab {name, active, components:[{type, fields}], children:[…]}
    /// or an asset {type, fields}. A field of GameObject/Component type takes a path from the prefab root;
    /// a field of another Object type (Sprite, asset…) takes a Resources path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is T t) return t;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            return null;
        }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            if (o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
        public static Object Load(string path)
        {
            Object o;
            if (_loaded.TryGetValue(path, out o)) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            JObject json = JObject.Parse(File.ReadAllText(file));
            string fallbackName = Path.GetFileName(path);
            if (json["components"] == null && json["type"] != null)
            {
                o = (Object)Activator.CreateInstance(TypeOf((string)json["type"]), true);
                o._name = fallbackName;
                SetFields(o, json["fields"] as JObject, null);
            }
            else
            {
                List<KeyValuePair<Component, JObject>> pending = new List<KeyValuePair<Component, JObject>>();
                GameObject root = Build(json, fallbackName, pending);
                _loaded[path] = root;
                foreach (KeyValuePair<Component, JObject> p in pending) SetFields(p.Key, p.Value, root);
                o = root;
            }
            _loaded[path] = o;
            return o;
        }

        public static void UnloadUnusedAssets() { }

        static GameObject Build(JObject node, string fallbackName, List<KeyValuePair<Component, JObject>> pending)
        {
            GameObject go = new GameObject((string)node["name"] ?? fallbackName, true);
            if (node["active"] != null) go._activeSelf = (bool)node["active"];
            if (node["tag"] != null) go.tag = (string)node["tag"];
            foreach (JObject entry in (node["components"] as JArray ?? new JArray()).OfType<JObject>())
            {
                Type type = TypeOf((string)entry["type"]);
                Component c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                if (entry["fields"] is JObject fields) pending.Add(new KeyValuePair<Component, JObject>(c, fields));
            }
            foreach (JObject child in (node["children"] as JArray ?? new JArray()).OfType<JObject>())
                Build(child, "GameObject", pending).transform.Attach(go.transform);
            return go;
        }

        static void SetFields(object target, JObject fields, GameObject root)
        {
            if (fields == null) return;
            foreach (JProperty p in fields.Properties())
            {
                FieldInfo f = null;
                PropertyInfo prop = null;
                for (Type t = target.GetType(); f == null && t != null; t = t.BaseType)
                    f = t.GetField(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) prop = target.GetType().GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null && (prop == null || !prop.CanWrite))
                    throw new InvalidDataException("Resources: " + target.GetType().Name + " has no field '" + p.Name + "'");
                Type ft = f != null ? f.FieldType : prop.PropertyType;
                object value = Convert(p.Value, ft, root);
                if (f != null) f.SetValue(target, value); else prop.SetValue(target, value);
            }
        }

        static object Convert(JToken v, Type ft, GameObject root)
        {
            if (v.Type == JTokenType.Null) return null;
            if (typeof(Object).IsAssignableFrom(ft)) return Reference((string)v, ft, root);
            Type elem = ft.IsArray ? ft.GetElementType() : (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null);
            if (elem != null && typeof(Object).IsAssignableFrom(elem))
            {
                JToken[] items = v.Children().ToArray();
                IList list = ft.IsArray ? (IList)Array.CreateInstance(elem, items.Length) : (IList)Activator.CreateInstance(ft);
                for (int i = 0; i < items.Length; i++)
                {
                    object item = Convert(items[i], elem, root);
                    if (ft.IsArray) list[i] = item; else list.Add(item);
                }
                return list;
            }
            return v.ToObject(ft);
        }

        static object Reference(string path, Type ft, GameObject root)
        {
            if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) return Load(path, ft);
            if (root == null) throw new InvalidDataException("Resources: scene reference '" + path + "' outside a prefab");
            Transform t = path == "" ? root.transform : root.transform.Find(path);
            if (t == null) throw new InvalidDataException("Resources: no object '" + path + "' in prefab " + root.name);
            if (ft == typeof(GameObject)) return t.gameObject;
            return t.gameObject.GetComponent(ft);
        }

        /// <summary>Short class name over all loaded assemblies, the game's first.</summary>
        internal static Type TypeOf(string name)
        {
            Type type;
            if (_types.TryGetValue(name, out type)) return type;
            IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .OrderBy(a => a.GetName().Name == "MatchFruit" ? 0 : a == typeof(Object).Assembly ? 2 : 1);
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                type = types.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Object).IsAssignableFrom(t));
                if (type != null) break;
            }
            if (type == null) throw new InvalidDataException("Resources: unknown type '" + name + "'");
            _types[name] = type;
            return type;
        }
    }
}
