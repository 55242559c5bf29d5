// Stand-in for the Unity engine's Resources (JSON prefabs and assets beside the game assembly) and ScriptableObject, written for this project's scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ScriptableObject offers CreateInstance, which this stub does not declare.
    /// </summary>
    public class ScriptableObject : Object { }

    /// <summary>
    /// Load("A/B") reads Resources/A/B.json: a prefab {name, components:[{type, fields, onClick}], children:[…]}
    /// or an asset {type, fields}. A field of GameObject/Component type takes a path from the prefab root.
    /// A Button's onClick lists persistent calls {target, component, method, argument}: the method of that
    /// component on the target path, with one argument, the object at the argument path (paths from the root).
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        public static Object Load(string path)
        {
            Object o;
            if (_loaded.TryGetValue(path, out o)) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            JObject json = JObject.Parse(File.ReadAllText(file));
            if (json["components"] == null)
            {
                o = (Object)Activator.CreateInstance(TypeOf((string)json["type"]), true);
                SetFields(o, json["fields"] as JObject, null);
            }
            else
            {
                List<KeyValuePair<Component, JObject>> pending = new List<KeyValuePair<Component, JObject>>();
                GameObject root = Build(json, pending);
                foreach (KeyValuePair<Component, JObject> p in pending)
                {
                    SetFields(p.Key, p.Value["fields"] as JObject, root);
                    foreach (JObject call in (p.Value["onClick"] as JArray ?? new JArray()).OfType<JObject>()) AddCall((UI.Button)p.Key, call, root);
                }
                o = root;
            }
            _loaded[path] = o;
            return o;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, where it returns an AsyncOperation and frees assets
        /// nothing refers to; every loaded asset stays in the _loaded cache, so a later Load of the
        /// same path returns the same object.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static GameObject Build(JObject node, List<KeyValuePair<Component, JObject>> pending)
        {
            GameObject go = new GameObject((string)node["name"], true);
            foreach (JObject entry in (node["components"] as JArray).OfType<JObject>())
            {
                Type type = TypeOf((string)entry["type"]);
                Component c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                if (entry["fields"] != null || entry["onClick"] != null) pending.Add(new KeyValuePair<Component, JObject>(c, entry));
            }
            foreach (JObject child in (node["children"] as JArray ?? new JArray()).OfType<JObject>())
                Build(child, pending).transform.Attach(go.transform);
            return go;
        }

        static void SetFields(object target, JObject fields, GameObject root)
        {
            if (fields == null) return;
            foreach (JProperty p in fields.Properties())
            {
                FieldInfo f = null;
                for (Type t = target.GetType(); f == null && t != null; t = t.BaseType)
                    f = t.GetField(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) throw new InvalidDataException("Resources: " + target.GetType().Name + " has no field '" + p.Name + "'");
                f.SetValue(target, typeof(Object).IsAssignableFrom(f.FieldType) ? Reference((string)p.Value, f.FieldType, root) : p.Value.ToObject(f.FieldType));
            }
        }

        static void AddCall(UI.Button button, JObject call, GameObject root)
        {
            Component target = (Component)Reference((string)call["target"], TypeOf((string)call["component"]), root);
            MethodInfo method = target.GetType().GetMethods().Single(m => m.Name == (string)call["method"] && m.GetParameters().Length == 1 && typeof(Object).IsAssignableFrom(m.GetParameters()[0].ParameterType));
            button.AddPersistentCall(target, method, (Object)Reference((string)call["argument"], method.GetParameters()[0].ParameterType, root));
        }

        static object Reference(string path, Type ft, GameObject root)
        {
            Transform t = root.transform.Find(path);
            if (t == null) throw new InvalidDataException("Resources: no object '" + path + "' in prefab " + root.name);
            return ft == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(ft);
        }

        /// <summary>Short class name over all loaded assemblies, the game's first.</summary>
        static Type TypeOf(string name)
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
