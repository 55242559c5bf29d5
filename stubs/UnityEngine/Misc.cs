// Stand-in for the Unity engine's Debug, JsonUtility, Texture2D (PNG size only; a placeholder when a load fails), Sprite, Camera and script attributes, written for this project's scripts.
using System;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogException(Exception exception) { Log("Exception: " + exception); }
    }

    /// <summary>Through Newtonsoft.Json: the game's records hold public fields only; text that is not JSON throws ArgumentException, as the engine's does.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj); }
        public static T FromJson<T>(string json)
        {
            try { return JsonConvert.DeserializeObject<T>(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }

    public enum TextureFormat { ETC2_RGBA8 = 47 }

    /// <summary>No pixels: keeps the loaded bytes and the PNG header's size.</summary>
    public class Texture2D : Object
    {
        byte[] _png;

        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        // What a failed load leaves in the texture: an 8x8 placeholder image.
        static readonly byte[] Placeholder = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAIAAABLbSncAAAAEUlEQVR42mP4z/AfK2IYWhIA0ad/gQofP30AAAAASUVORK5CYII=");

        public bool LoadImage(byte[] data)
        {
            byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
            bool png = data != null && data.Length >= 24 && data.Take(8).SequenceEqual(sig);
            if (!png) data = Placeholder;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            _png = data;
            return png;
        }
        public byte[] EncodeToPNG() { return _png; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in PlayerLoop._live)
                    if (c is Camera cam && !cam._destroyed && cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.tag == "MainCamera") return cam;
                return null;
            }
        }
        /// <summary>Width over height of the screen (DisplayMetricsAndroid's settings).</summary>
        public float aspect { get { return (float)DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.HeightPixels; } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute
    {
        public MultilineAttribute(int lines) { }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
