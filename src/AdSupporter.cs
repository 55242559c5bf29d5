/*
 * Rotates rewarded-video playback across a list of ad networks behind IAdsSupport.
 * InitializeAdsSDK fills the list and starts each SDK; until then request calls return false and
 * show calls do nothing. Videos play from networks that report ready, either in turn or chosen by
 * an ADVERTISE value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdSupporter
{
    /// <summary>
    /// Static, so the rotation position is shared by every AdSupporter instance.
    /// </summary>
    private static int id_next_video = 0;
    private List<IAdsSupport> list_ads_supporters = new List<IAdsSupport>();

    public AdSupporter() { }

    /// <summary>
    /// Insertion order sets the rotation order, and each call appends four new instances.
    /// </summary>
    private void AddAllNetworkToList()
    {
        IAdsSupport vungle = new AdVungleAdsSupport();
        IAdsSupport unity_ads = new AdUnityAdsSupport();
        IAdsSupport adcolony = new AdcolonySupport();
        IAdsSupport chatboost = new AdChartboostSupport();

        list_ads_supporters.Add(chatboost);
        list_ads_supporters.Add(vungle);
        list_ads_supporters.Add(unity_ads);
        list_ads_supporters.Add(adcolony);
    }

    private void InitializeAllSDK()
    {
        AddAllNetworkToList();
        foreach (var ads in list_ads_supporters)
        {
            ads.InitializeSDK();
        }
    }
    /// <summary>
    /// Cycles through the networks that are ready now. With three ready, index 0 plays and the
    /// index becomes 1, then 1 becomes 2, then 2 equals the last index, plays and resets to 0. If
    /// the index is past the end, the last one plays. If none are ready, nothing plays.
    /// </summary>
    private void ShowNextRewardVideo()
    {
        IAdsSupport[] ready_ads = list_ads_supporters.Where(ads => ads.RequestRewardVideo()).ToArray();
        if (ready_ads.Length > 0)
        {

            if (ready_ads.Length - 1 == id_next_video)
            {
                ready_ads[id_next_video].ShowRewardVideo();
                id_next_video = 0;
            }
            else if (ready_ads.Length - 1 > id_next_video)
            {
                ready_ads[id_next_video].ShowRewardVideo();
                id_next_video++;
            }
            else
            {
                ready_ads[ready_ads.Length - 1].ShowRewardVideo();
                id_next_video = 0;
            }
        }
    }
    private IAdsSupport GetSpecificAds(ADVERTISE advertise)
    {
        // Returns the first network whose RequestRewardVideoSpecific result equals advertise, or
        // null.
        return list_ads_supporters.Where(ads => ads.RequestRewardVideoSpecific() == advertise).FirstOrDefault();
    }
    public void InitializeAdsSDK()
    {
        InitializeAllSDK();
    }
    public bool RequestRewardVideo()
    {
        // Returns the first ready network's answer to a second RequestRewardVideo call, or false
        // if no network is ready.
        IAdsSupport ads_ready = list_ads_supporters.Where(ads => ads.RequestRewardVideo()).FirstOrDefault();
        if (ads_ready != null)
        {
            return ads_ready.RequestRewardVideo();
        }
        return false;
    }
    public void ShowVideoReward()
    {
        ShowNextRewardVideo();
    }
    public bool RequestRewardVideo(ADVERTISE advertise)
    {
        IAdsSupport specific_ads = GetSpecificAds(advertise);
        if (specific_ads != null)
        {
            return specific_ads.RequestRewardVideo();
        }
        return false;
    }
    public void ShowVideoReward(ADVERTISE advertise)
    {
        IAdsSupport specific_ads = GetSpecificAds(advertise);
        if (specific_ads != null)
        {
            specific_ads.ShowRewardVideo();
        }
    }
}
