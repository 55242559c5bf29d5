namespace Fenvivan.LanguageDetection
{
    /// <summary>
    /// Where the player's language is kept: PLAYERPREF, in PlayerPrefs.
    /// </summary>
    public enum LANGUAGESTRATEGY
    {
        PLAYERPREF
    }

    /// <summary>
    /// The game system's language manager. The game's texts follow ELVOVEXGameLanguage, so nothing
    /// asks this manager for a language and the strategy needs no keeping.
    /// </summary>
    public class ELVOVEXLanguageManager
    {
        public void SetStrategy(LANGUAGESTRATEGY strategy)
        {
        }
    }
}
