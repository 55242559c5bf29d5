using Fenvivan.Store;

/// <summary>
/// Purchase front kept by the game system over the shop's store service.
/// </summary>
public class ELVOVEXPurchaseService
{
    public ELVOVEXPurchaseService(ELVOVEXShopStoreKitService shopStoreKitService)
    {
        // The shop's first pull starts before the navigator exists; its failure answers on a later
        // frame, so the navigator is looked up when the failure comes.
        ELVOVEXInAppPurchaseService.OnFailedPulledItem += () => ELVOVEXGameSystem.Instance._navigator.ShowDialogStoreNotAvailable();
    }
}
