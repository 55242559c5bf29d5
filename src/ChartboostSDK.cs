/*
 * Serializable pair of Chartboost credentials that AdChartboostSupport reads to start the SDK.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ChartBoostSDK
{    
    public string app_id;
    public string app_signature;
}
