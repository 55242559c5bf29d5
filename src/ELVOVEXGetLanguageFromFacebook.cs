/*
 * Asks the Graph API for the user's locale and maps it to a Unity SystemLanguage, passing it to a
 * callback with a success flag. Only the listed English, Spanish and French locale codes are
 * recognised. Any other locale yields English with the flag true. A request error yields English
 * with the flag false.
 */
using Facebook.Unity;
using UnityEngine;

public class ELVOVEXGetLanguageFromFacebook
{
    public void GetLanguage(System.Action<SystemLanguage,bool> callBack)
    {
        FB.API("me?fields=locale", HttpMethod.GET, (IGraphResult result) => {
            
            if (result.Error == null)
            {
                var locale = result.ResultDictionary["locale"].ToString();
                SystemLanguage convertLanguage = FacebookLanuage(locale);
                callBack(convertLanguage,true);

            }
            else
            {
                callBack(SystemLanguage.English,false);
            }

        }, null);
    }

    private SystemLanguage FacebookLanuage(string locale)
    {
        // For example, "fr_CA" maps to French, "es_MX" to Spanish and "de_DE" falls through to
        // English.
        switch (locale)
        {
            //English
            case "en_PI":
            case "en_GB":
            case "en_US":
            case "en_UD":
                return SystemLanguage.English;

            //Spanish
            case "es_LA":
            case "es_CO":
            case "es_ES":
            case "es_MX":
                return SystemLanguage.Spanish;

            //French
            case "fr_CA":
            case "fr_FR":
                return SystemLanguage.French;

            default:
                 return SystemLanguage.English;
        }
    }
}
