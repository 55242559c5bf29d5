/// <summary>
/// Plain holder for one boolean flag and two integer best values.
/// </summary>
public class ELVOVEXFacebookLiveData
{
    public bool isFacebookDataLive_play;
    public int facebook_best_collection;
    public int facebook_best_line;
}
