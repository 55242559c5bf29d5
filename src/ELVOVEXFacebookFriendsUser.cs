/// <summary>
/// Plain record of one friend's name, id and profile URL string.
/// </summary>
public class ELVOVEXFacebookFriendsUser
{
    public string userName;

    public string userId;

    public string profileUrl;
}
