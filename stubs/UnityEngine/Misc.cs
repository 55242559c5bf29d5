// Stand-in for the Unity engine's Debug, JsonUtility, Texture2D (PNG size only), Sprite, Camera and script attributes, written for this project's scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogException(Exception exception) { Log("Exception: " + exception); }
    }

    /// <summary>Public and [SerializeField] fields only, through Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))).Cast<MemberInfo>().ToList();
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings _settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint) { return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, _settings); }
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, _settings); }
        public static object FromJson(string json, Type type) { return JsonConvert.DeserializeObject(json, type, _settings); }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, ETC2_RGBA8 = 47 }

    public class Texture : Object
    {
        internal int _width, _height;
        public int width { get { return _width; } }
        public int height { get { return _height; } }
    }

    /// <summary>No pixels: keeps the loaded bytes and the PNG header's size.</summary>
    public class Texture2D : Texture
    {
        byte[] _png;

        public Texture2D(int width, int height) { _width = width; _height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public bool LoadImage(byte[] data)
        {
            byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(sig)) return false;
            _width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            _height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            _png = data;
            return true;
        }
        public byte[] EncodeToPNG() { return _png; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, _name = texture != null ? texture.name : "" };
        }
    }

    public class Camera : Behaviour
    {
        float _aspect = 9f / 16f;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in PlayerLoop._live)
                    if (c is Camera cam && !cam._destroyed && cam.isActiveAndEnabled && cam.CompareTag("MainCamera")) return cam;
                return null;
            }
        }
        /// <summary>Width over height; a portrait phone unless set.</summary>
        public float aspect { get { return _aspect; } set { _aspect = value; } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute
    {
        public MultilineAttribute() { }
        public MultilineAttribute(int lines) { }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
