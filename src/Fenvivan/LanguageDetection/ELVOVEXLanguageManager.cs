using UnityEngine;

namespace Fenvivan.LanguageDetection
{
    /// <summary>
    /// Where the player's language is kept: PLAYERPREF stores it in PlayerPrefs, detected from the
    /// device the first time.
    /// </summary>
    public enum LANGUAGESTRATEGY
    {
        PLAYERPREF
    }

    /// <summary>
    /// Gives the player's language by the chosen strategy.
    /// </summary>
    public class ELVOVEXLanguageManager
    {
        private const string KEY_LANGUAGE = "ELVOVEX_LANGUAGE";
        private LANGUAGESTRATEGY _strategy;

        public void SetStrategy(LANGUAGESTRATEGY strategy)
        {
            _strategy = strategy;
        }

        /// <summary>
        /// The stored language; the first call stores the device language.
        /// </summary>
        public SystemLanguage GetLanguage()
        {
            if (!PlayerPrefs.HasKey(KEY_LANGUAGE))
            {
                PlayerPrefs.SetString(KEY_LANGUAGE, Application.systemLanguage.ToString());
                PlayerPrefs.Save();
            }
            return (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), PlayerPrefs.GetString(KEY_LANGUAGE));
        }
    }
}
