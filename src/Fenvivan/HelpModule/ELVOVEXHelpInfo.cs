namespace Fenvivan.HelpModule
{
    /// <summary>
    /// One help mail: address, subject, the player's text, and the build and device details.
    /// </summary>
    public class ELVOVEXHelpInfo
    {
        public string _mailAddress;
        public string _subject;
        public string _content;
        public string _buildVersion;
        public string _buildNumber;
        public string _osVersion;
        public string _model;
    }
}
