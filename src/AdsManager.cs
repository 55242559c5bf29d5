/*
 * Lazily creates a persistent AdsManager object that loads the key asset from Resources, starts
 * all ad SDKs and forwards rewarded-video readiness and show calls to AdSupporter.
 */
using ChartboostSDK;
using UnityEngine;

public class AdsManager : MonoBehaviour {

    private static AdsManager instance = null;
    private string path_sdk_key = "ADSSDK/ADSSDK";

    public AdsKey ads_key;
    private AdSupporter adsupporter;

    private void LoadChartboostService()
    {
        GameObject prefab = Resources.Load("Chartboost") as GameObject;
        Instantiate(prefab, Vector3.zero, Quaternion.identity);
    }

    private void LoadSDKData()
    {
        ads_key = (AdsKey)Resources.Load(path_sdk_key);
    }

    /// <summary>
    /// Creates the supporter, loads ads_key and starts the SDKs, then makes one readiness request
    /// and discards its result.
    /// </summary>
    private void Initialize()
    {
        adsupporter = new AdSupporter();
        LoadSDKData();
        adsupporter.InitializeAdsSDK();
        adsupporter.RequestRewardVideo();
    }


    /// <summary>
    /// The first call builds the GameObject with the event listeners and the Chartboost component,
    /// keeps it across scene loads and initializes it. Later calls return the same instance.
    /// </summary>
    public static AdsManager Instance()
    {
        if (instance == null)
        {
            GameObject ins_ads_manager = new GameObject("AdsManager");
            ins_ads_manager.AddComponent<AdsManager>();
            ins_ads_manager.AddComponent<AdsManagerEventlistener>();
            ins_ads_manager.AddComponent<AppLovinAdEventListener>();
            ins_ads_manager.AddComponent<Chartboost>();
            DontDestroyOnLoad(ins_ads_manager);
            instance = ins_ads_manager.GetComponent<AdsManager>();
            instance.Initialize();
            return instance;
        }
        return instance;
    }
    /// <summary>
    /// Only Initialize sets adsupporter, so call this through Instance().
    /// </summary>
    public bool IsLoadRewardVideoCompleted()
    {

        return adsupporter.RequestRewardVideo();
    }
    public void ShowRewardVideo()
    {
        adsupporter.ShowVideoReward();
    }
}
