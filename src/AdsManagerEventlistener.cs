/*
 * Holds the static actions through which each ad network adapter reports a rewarded video as
 * completed or failed, plus a scene component that attaches its own per-network handlers while
 * enabled. Because the actions are static, adapters invoke them without a reference to this
 * component. The Chartboost, Vungle and AdColony adapters null-check before invoking, while the
 * Unity Ads result callback invokes them directly. Enabling and disabling add and remove the same
 * eight handlers, so the actions carry them only while the component is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsManagerEventlistener : MonoBehaviour {

    /// <summary>
    /// These are interface for unity ads even listener
    /// </summary>
    public static System.Action OnUnityadsVideoComplate = null;
    public static System.Action OnUnityadsVideoFailed = null;

    /// <summary>
    /// These are interface chartboost ads video listener
    /// </summary>
    public static System.Action OnChartboostVideoComplete = null;
    public static System.Action OnChartboostVideoFailed = null;

    /// <summary>
    ///  These are interface fo vungle ads vidoe listener
    /// </summary>
    public static System.Action OnVungleVideoComplete = null;
    public static System.Action OnVungleVideoFailed = null;

    /// <summary>
    /// AdColony pair, raised by AdcolonySupport's result handler.
    /// </summary>
    public static System.Action OnAdcolonyVideoComplete = null;
    public static System.Action OnAdcolonyVideoFailed = null;

    void OnEnable() {
        OnUnityadsVideoComplate += OnUnityadsVideoCompleteCallBack;
        OnUnityadsVideoFailed += OnUnityadsVideoFailedCallBack;

        OnChartboostVideoComplete += OnChartboostVideoCompleteCallBack;
        OnChartboostVideoFailed += OnChartboostVideoFailedCallBack;

        OnVungleVideoComplete += OnVungleVideoCompleteCallBack;
        OnVungleVideoFailed += OnVungleVideoFailedCallBack;

        OnAdcolonyVideoComplete += OnAdcolonyVideoCompleteCallBack;
        OnAdcolonyVideoFailed += OnAdcolonyVideoFailedCallBack;
    }

    /// <summary>
    /// Removal mirrors OnEnable one for one; without it, a disabled or destroyed component would
    /// still be called through the static actions.
    /// </summary>
    void OnDisable() {
        OnUnityadsVideoComplate -= OnUnityadsVideoCompleteCallBack;
        OnUnityadsVideoFailed -= OnUnityadsVideoFailedCallBack;

        OnChartboostVideoComplete -= OnChartboostVideoCompleteCallBack;
        OnChartboostVideoFailed -= OnChartboostVideoFailedCallBack;

        OnVungleVideoComplete -= OnVungleVideoCompleteCallBack;
        OnVungleVideoFailed -= OnVungleVideoFailedCallBack;

        OnAdcolonyVideoComplete -= OnAdcolonyVideoCompleteCallBack;
        OnAdcolonyVideoFailed -= OnAdcolonyVideoFailedCallBack;
    }

    /// <summary>
    /// These handlers are empty; a reaction to a network's result goes in the matching pair.
    /// </summary>
    void OnUnityadsVideoCompleteCallBack() {
    }

    void OnUnityadsVideoFailedCallBack() {
    }

    void OnApplovinVideoCompleteCallBack() {
    }

    void OnApplovinVideoFailedCallBack() {
    }

    void OnChartboostVideoCompleteCallBack() {
        
    }

    void OnChartboostVideoFailedCallBack() {
    }

    void OnVungleVideoCompleteCallBack() {
    }

    void OnVungleVideoFailedCallBack() {
    }

    void OnAdcolonyVideoCompleteCallBack() {
    }

    void OnAdcolonyVideoFailedCallBack() {
    }
}
