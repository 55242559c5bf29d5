using UnityEngine;
using System;

namespace Fenvivan.HelpModule
{
    public class ELVOVEXAndroidMailFramework : ISMPHelpFrameworkProvider
    {
        /// <summary>
        /// Gửi email, sử dụng API Application Native soạn email
        /// </summary>
        /// <param name="mailInfo"></param>
        public void SendMail(ELVOVEXHelpInfo mailInfo)
        {
            // Builds a mailto URI so the device's own mail app opens pre-filled; subject and body
            // are escaped so spaces, line breaks and ampersands survive the query string.
            Application.OpenURL("mailto:" + mailInfo._mailAddress + "?subject=" + MyEscapeURL(mailInfo._subject) + "&body=" + MyEscapeURL(GetMailContent(mailInfo)));
        }

        private string MyEscapeURL(string url)
        {
            return WWW.EscapeURL(url).Replace("+", "%20");
        }

        /// <summary>
        ///  Xử lý nội dung mail (nội dung chính, kèm app, OS info, Device Model, Version...)
        /// </summary>
        public string GetMailContent(ELVOVEXHelpInfo mailInfo)
        {
            // Appends build and device details under the user's text, with two blank lines
            // between; the three trailing line breaks leave room for the player to type below.
            string content = mailInfo._content;
            content += "\n\nBuild Version : " + mailInfo._buildVersion;
            content += " \nBuild Number : " + mailInfo._buildNumber;
            content += " \nOS : Android";
            content += " \nOS Version : " + mailInfo._osVersion;
            content += " \nModel : " + mailInfo._model;
            content += "\n\n\n";
            return content;
        }
    }
}
