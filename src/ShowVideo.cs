using UnityEngine;

/// <summary>
/// The game's rewarded video: whether one is ready and showing it through AdsManager.
/// </summary>
public class ShowVideo : MonoBehaviour
{
    /// <summary>
    /// True while any network has a rewarded video ready.
    /// </summary>
    public bool ads
    {
        get { return AdsManager.Instance().IsLoadRewardVideoCompleted(); }
    }

    /// <summary>
    /// Silences sound and music, then shows the next ready video; ELVOVEXVideoListener restores the
    /// sound when the video ends.
    /// </summary>
    public void ShowVideoAds()
    {
        if (SoundBase.Instance != null)
            SoundBase.Instance.EnableSound(false);
        if (MusicBase.Instance != null)
            MusicBase.Instance.GetComponent<AudioSource>().volume = 0f;
        AdsManager.Instance().ShowRewardVideo();
    }
}
