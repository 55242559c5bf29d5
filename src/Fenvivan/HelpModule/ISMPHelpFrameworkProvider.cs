namespace Fenvivan.HelpModule
{
    /// <summary>
    /// A platform's way of sending the help mail.
    /// </summary>
    public interface ISMPHelpFrameworkProvider
    {
        void SendMail(ELVOVEXHelpInfo mailInfo);
    }
}
