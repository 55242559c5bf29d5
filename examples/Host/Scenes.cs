// The scenes as the editor would build them: the loading scene, the home menu (main) and the level (game).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Builds each scene's objects and sets their serialized fields, as loading the scene would.</summary>
    public static class Scenes
    {
        /// <summary>
        /// Writes a public or private instance field by name, as the editor's serialized values
        /// would be. GetField returns null for a name not declared on that type, and the call then
        /// throws.
        /// </summary>
        public static void Set(Component c, string field, object value)
        {
            c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
        }

        /// <summary>A new object, inactive so that serialized fields can be set before its Awake runs.</summary>
        public static GameObject Inactive(string name, Transform parent)
        {
            // Deactivated before parenting, so components added later do not run Awake until
            // SetActive(true).
            GameObject go = new GameObject(name);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent);
            return go;
        }

        public static void BuildLoading()
        {
            // Prefabs stays inactive, so the SoundBase under it never wakes and serves only as the
            // object handed to the loading screen.
            GameObject prefabs = Inactive("Prefabs", null);
            GameObject soundBase = new GameObject("SoundBase");
            soundBase.transform.SetParent(prefabs.transform);
            soundBase.AddComponent<AudioSource>();
            soundBase.AddComponent<SoundBase>();

            GameObject loading = Inactive("LoadingScreen", null);
            // Set while LoadingScreen is still inactive, so its Awake already sees the prefab on
            // the activation below.
            Set(loading.AddComponent<ELVOVEXLoadingScreen>(), "_prefab_soundBase", soundBase);
            loading.SetActive(true);
        }

        public static void BuildMain()
        {
            GameObject camera = new GameObject("Main Camera");
            // The MainCamera tag is what Camera.main looks up.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            GameObject canvas = Inactive("CanvasMenu", null);
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            GameObject play = new GameObject("Play");
            play.transform.SetParent(canvas.transform);
            RectTransform playRect = play.AddComponent<RectTransform>();
            play.AddComponent<Image>();
            Button button = play.AddComponent<Button>();
            GameObject help = new GameObject("NeedHelp");
            help.transform.SetParent(canvas.transform);
            Text helpText = help.AddComponent<Text>();

            ELVOVEXMenuControls menu = canvas.AddComponent<ELVOVEXMenuControls>();
            Set(menu, "buttonPlay", playRect);
            Set(menu, "needHelp", helpText);
            // The click calls Play with the button's own rect; the host's "click Play" command
            // reaches the menu this way.
            button.onClick.AddListener(() => menu.Play(playRect));
            canvas.SetActive(true);
        }

        public static void BuildGame()
        {
            // LevelManager, GUIEvents and the navigator share this object and wake together on the
            // SetActive below, after the navigator's fields point at the events and the Pause
            // rect.
            GameObject level = Inactive("LevelManager", null);
            level.AddComponent<LevelManager>();
            GUIEvents events = level.AddComponent<GUIEvents>();
            GameObject pause = new GameObject("Pause");
            pause.transform.SetParent(level.transform);
            RectTransform pauseRect = pause.AddComponent<RectTransform>();
            ELVOVEXPlayGroundNavigator navigator = level.AddComponent<ELVOVEXPlayGroundNavigator>();
            Set(navigator, "_guiEvent", events);
            Set(navigator, "_buttonPuase", pauseRect);
            level.SetActive(true);
        }
    }
}
