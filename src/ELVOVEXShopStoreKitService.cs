/*
 * Sets up an in-app purchase service in Awake, requests the item catalogue in Start, and turns
 * purchase and restoration events into analytics logs and gem credits. Awake clones a
 * waiting-screen canvas, hands it to the service, and attaches a restoration provider with two
 * strategies plus the game's item provider. Start then pulls items through that same provider, so
 * PullItem, PurchaseItem and RestoreItems depend on Awake having built the service. The result
 * handlers are attached to static service events in OnEnable and detached in OnDisable.
 */
using System.Collections.Generic;
using Fenvivan.Store;
using UnityEngine;
using FenviVanScripts;

public class ELVOVEXShopStoreKitService : MonoBehaviour
{
    public GameObject _blurBackground;

    //For Store Kit Usage
    public ELVOVEXInAppPurchaseService inAppPurchaseService;

    public void InitStore()
    {
        // The prefab is cloned so that the service receives a scene instance it can show and hide,
        // not the loaded asset.
        _blurBackground = (GameObject)Instantiate(Resources.Load("PrefabDialog/CanvasWaitting"));
        _blurBackground.name = "Canvas Waiting Screen";

        //For Initiate of Store Kit Service
        inAppPurchaseService = new ELVOVEXInAppPurchaseService();
        inAppPurchaseService.SetAndroidIAPPublicKey("YOUR_ANDROID_IAP_PUBLIC_KEY");
        inAppPurchaseService.SetAllowDefaultWaitingScreen(true);
        inAppPurchaseService.SetBlurBackground(_blurBackground);
        inAppPurchaseService.InitWithManager();
        // Both strategies are registered on the provider before it is handed to the service below.
        SMPIStoreRestorationStrategyProvider restorationStrategyProvider = new ELVOVEXStoreRestorationStrategyProviderCandyCrash();
        restorationStrategyProvider.AddRestorationStrategy(new ELVOVEXStoreRestorationStrategyRemoveAds());
        restorationStrategyProvider.AddRestorationStrategy(new ELVOVEXStoreRestorationStrategyUnlockContent());

        ELVOVEXStoreItemGameProvider storeItemGameProvider = new ELVOVEXStoreItemGameProviderCandyCrash();

        // These must be set before Start runs, because PullItem reads the item provider back from
        // the service.
        inAppPurchaseService.SetSMPIStoreRestorationStrategyProvider(restorationStrategyProvider);
        inAppPurchaseService.SetELVOVEXStoreItemGameProvider(storeItemGameProvider);
    }

    void OnEnable()
    {
        // The events are static, so a subscription would outlive a disabled or destroyed
        // component; OnDisable removes exactly what is added here, keeping one subscription per
        // enable.
        ELVOVEXInAppPurchaseService.OnCompletedRestoration += OnCompletedRestoration;
        ELVOVEXInAppPurchaseService.OnFailedRestoration += OnFailedRestoration;
        ELVOVEXInAppPurchaseService.OnCompletedPurchasedItem += OnCompletedPurchasedItem;
        ELVOVEXInAppPurchaseService.OnCanceledPurchasedItem += OnCanceledPurchasedItem;
        ELVOVEXInAppPurchaseService.OnFailedPurchasedItem += OnFailedPurchasedItem;
    }

    void OnDisable()
    {
        ELVOVEXInAppPurchaseService.OnCompletedRestoration -= OnCompletedRestoration;
        ELVOVEXInAppPurchaseService.OnFailedRestoration -= OnFailedRestoration;
        ELVOVEXInAppPurchaseService.OnCompletedPurchasedItem -= OnCompletedPurchasedItem;
        ELVOVEXInAppPurchaseService.OnCanceledPurchasedItem -= OnCanceledPurchasedItem;
        ELVOVEXInAppPurchaseService.OnFailedPurchasedItem -= OnFailedPurchasedItem;
    }

    public void OnCompletedRestoration()
    {
        ELVOVEXGameSystem.Instance._flurryService.LogEvent("Restore NonConsumable Success");
        Debug.Log("Completed Restoration");
    }

    public void OnFailedRestoration()
    {
        ELVOVEXGameSystem.Instance._flurryService.LogEvent("Fail Restoration");
        Debug.Log("Failed Restoration");
    }

    private static Dictionary<string, int> ne;

    public void OnCompletedPurchasedItem(ELVOVEXStoreItems item)
    {

        // Stays 0 for the remove-ads product and for any id not listed, so those purchases add
        // nothing to the gem total.
        int _valueGem = 0;
        switch(item.productId)
        {
            
            // Consumable
            case "com.fenvivan.matchfruit.gempack1":
                ELVOVEXGameSystem.Instance._flurryService.LogEvent("Success Buy Gem Pack 1");
                // Gem amounts per pack are 10, 55, 115 and 230; the product ids must match the
                // constants in ELVOVEXStoreItemGameProviderCandyCrash.
                _valueGem = 10;
                break;

            case "com.fenvivan.matchfruit.gempack2":
                ELVOVEXGameSystem.Instance._flurryService.LogEvent("Success Buy Gem Pack 2");
                _valueGem = 55;
                break;

            case "com.fenvivan.matchfruit.gempack3":
                ELVOVEXGameSystem.Instance._flurryService.LogEvent("Success Buy Gem Pack 3");
                _valueGem = 115;
                break;

            case "com.fenvivan.matchfruit.gempack4":
                ELVOVEXGameSystem.Instance._flurryService.LogEvent("Success Buy Gem Pack 4");
                _valueGem = 230;
                break;

            // Non Consumable
            case "com.fenvivan.matchfruit.removeads":
                ELVOVEXGameSystem.Instance._flurryService.LogEvent("Success Buy Remove Ads Purchased");
                break;
        }

        // For example, a completed gempack2 purchase with 20 gems on hand leaves 75.
        InitScript.Gems += _valueGem;
        Debug.Log("Completed Purchased Item");
    }

    public void OnCanceledPurchasedItem()
    {
        ELVOVEXGameSystem.Instance._flurryService.LogEvent("Cancel Purchase");
        Debug.Log("Cancel purchased");
    }

    /// <summary>
    /// Logs one generic failure event.
    /// </summary>
    public void OnFailedPurchasedItem(string error, int response)
    {
        ELVOVEXGameSystem.Instance._flurryService.LogEvent("Failed Purchase");
        Debug.Log("Failed Purchased");
    }

    /// <summary>
    /// Unity calls Awake before OnEnable and Start, so the service exists by the time PullItem
    /// runs.
    /// </summary>
    void Awake()
    {
        InitStore();
    }

    void Start()
    {
        PullItem();
    }

    public void PullItem()
    {
        inAppPurchaseService.PullItems(inAppPurchaseService.GetELVOVEXStoreItemGameProvider());
    }

    public void PurchaseItem(string id)
    {
        inAppPurchaseService.PurchaseItem(id);
    }

    public void RestoreItems()
    {
        ELVOVEXGameSystem.Instance._flurryService.LogEvent("Restore NonConsumable items");
        inAppPurchaseService.RestoreItems();
    }

    /// <summary>
    /// Uses the platform's native spinner, separate from the waiting canvas passed to the purchase
    /// service.
    /// </summary>
    public void ShowWaitingIndicator()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
    }

    public void StopWaitingIndicator()
    {
        Handheld.StopActivityIndicator();
    }
}
