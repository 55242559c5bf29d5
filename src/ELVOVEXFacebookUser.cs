/// <summary>
/// Plain data for one Facebook user: name, id, profile URL and score.
/// </summary>
public class ELVOVEXFacebookUser
{
	public string userName;
	public string userId;
	public string profileUrl;

	public int score;

}
