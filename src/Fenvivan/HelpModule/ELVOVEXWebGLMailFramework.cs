using UnityEngine;

namespace Fenvivan.HelpModule
{
    /// <summary>
    /// Help Module WEBGL mail provider (Using sending mail API)
    /// </summary>
    public class ELVOVEXWebGLMailFramework : ISMPHelpFrameworkProvider
    {
        /// <summary>
        /// Send email via web API
        /// </summary>
        /// <param name="mailInfo"></param>
        public void SendMail(ELVOVEXHelpInfo mailInfo)
        {
            // The mailer receives the raw content only; unlike the Android provider, build and
            // device details are not appended here.
            WWW www = new WWW(
                string.Format("https://mailer.example/wp-content/uploads/ads/game/sendmail.php?mailTo={0}&subject={1}&content={2}&header={3}",
                WWW.EscapeURL(mailInfo._mailAddress),
                WWW.EscapeURL(mailInfo._subject),
                WWW.EscapeURL(mailInfo._content),
                "sender@mail.example")
                );
            // The request is not awaited, so this logs the object right after the request starts,
            // not the server's reply.
            Debug.Log("Mailing Result : " + www.ToString());
        }
    }
}
