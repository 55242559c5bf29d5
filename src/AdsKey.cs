/*
 * Holds per-platform ad network keys as a ScriptableObject asset, with one serializable class for
 * each SDK's identifiers.
 */
using System;
using UnityEngine;


[Serializable]
public class AdsKey : ScriptableObject
{
    [SerializeField] private AdsKeyObject adsKeyIOS;
    [SerializeField] private AdsKeyObject adsKeyAndroid;

    /// <summary>
    /// Returns the Android key set on every platform; adsKeyIOS is serialized but not read here.
    /// </summary>
    public AdsKeyObject adsKey
    {
        get
        {
            return adsKeyAndroid;
        }
    }
    [Serializable]
    public class AdsKeyObject
    {
        public VungleSDK vunge_sdk;
        public UnityAdsSDK unity_ads_sdk;
        public AdColonySDK adcolony_sdk;
        public ApplovinSDK applovin_sdk;
        public ChartBoostSDK chartboost_sdk;
    }
}

[Serializable]
public class VungleSDK
{
    public string app_id;
}
[Serializable]
public class UnityAdsSDK
{
    public string ads_id;
}
[Serializable]
public class AdColonySDK
{
    public string zone_key;
    public string zone_id;
    public string app_id;
}
[Serializable]
public class ApplovinSDK
{
    public string sdk_id;
    public string gameobject_name;
}
