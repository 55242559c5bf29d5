using Fenvivan.LanguageDetection;
using Fenvivan.VersionManagerFramework;
using UnityEngine;

namespace Fenvivan.HelpModule
{
    /// <summary>
    /// Sends the support mail, in the player's language, through this platform's mail framework.
    /// </summary>
    public class ELVOVEXHelpManager
    {
        private const string SUPPORT_MAIL_ADDRESS = "support@studio.example";
        private ISMPHelpFrameworkProvider _framework;

        public void Initialize(ELVOVEXLanguageManager languageManager)
        {
#if UNITY_WEBGL
            _framework = new ELVOVEXWebGLMailFramework();
#else
            _framework = new ELVOVEXAndroidMailFramework();
#endif
        }

        public void SendMail()
        {
            // 400 is build 4.0.0.
            int version = new ELVOVEXVersionManagerConfiguration().CURRENT_VERSION;
            ELVOVEXHelpInfo info = new ELVOVEXHelpInfo();
            info._mailAddress = SUPPORT_MAIL_ADDRESS;
            ELVOVEXGameLanguage language = ELVOVEXGameData.Instance.gameLanguage;
            info._subject = language.game_title + " : " + language.home_needHelp;
            info._content = string.Empty;
            info._buildVersion = (version / 100) + "." + (version / 10 % 10) + "." + (version % 10);
            info._buildNumber = version.ToString();
            info._osVersion = SystemInfo.operatingSystem;
            info._model = SystemInfo.deviceModel;
            _framework.SendMail(info);
        }
    }
}
