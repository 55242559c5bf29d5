// Stand-in for the Unity engine's Application, Handheld and SystemInfo (device facts from settings), written for this project's scripts.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static NetworkReachability? _reachability;

        /// <summary>Stand-in-only: set by Quit().</summary>
        public static bool HasQuit { get; internal set; }
        /// <summary>Stand-in-only: the last address given to OpenURL.</summary>
        public static string LastOpenedURL { get; internal set; }

        /// <summary>Setting UNITY_PERSISTENT_DATA_PATH, default &lt;temp&gt;/MatchFruitData.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "MatchFruitData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Setting UNITY_INTERNET (none|wifi, default wifi) unless a test set it.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                if (_reachability.HasValue) return _reachability.Value;
                return string.Equals(Environment.GetEnvironmentVariable("UNITY_INTERNET"), "none", StringComparison.OrdinalIgnoreCase)
                    ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
        /// <summary>Stand-in-only: overrides the reachability until ResetWorld.</summary>
        public static void SetInternetReachability(NetworkReachability value) { _reachability = value; }

        /// <summary>Setting UNITY_SYSTEM_LANGUAGE (a SystemLanguage name), default English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), true, out lang) ? lang : SystemLanguage.English;
            }
        }

        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }

        public static void LoadLevel(string name) { PlayerLoop.LoadScene(name); }

        public static void Quit()
        {
            PlayerLoop.Broadcast("OnApplicationQuit");
            HasQuit = true;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum AndroidActivityIndicatorStyle { InversedLarge = 1, Small = 2 }

    public static class Handheld
    {
        /// <summary>Stand-in-only: whether the activity indicator is showing.</summary>
        public static bool ActivityIndicatorShown { get; internal set; }
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { ActivityIndicatorShown = true; Debug.Log("Activity indicator shown"); }
        public static void StopActivityIndicator() { ActivityIndicatorShown = false; Debug.Log("Activity indicator hidden"); }
    }

    public static class SystemInfo
    {
        /// <summary>Setting UNITY_DEVICE_MODEL, default "Stand-in device".</summary>
        public static string deviceModel { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_MODEL") ?? "Stand-in device"; } }
        /// <summary>Setting UNITY_OPERATING_SYSTEM, default "Android OS".</summary>
        public static string operatingSystem { get { return Environment.GetEnvironmentVariable("UNITY_OPERATING_SYSTEM") ?? "Android OS"; } }
    }
}

namespace UnityEngine.SceneManagement
{
    // Named by a using line in the game; none of its types are used.
    internal static class NamespaceMarker { }
}
