/// <summary>
/// Purchase front kept by the game system over the shop's store service.
/// </summary>
public class ELVOVEXPurchaseService
{
    private ELVOVEXShopStoreKitService _shopStoreKitService;

    public ELVOVEXPurchaseService(ELVOVEXShopStoreKitService shopStoreKitService)
    {
        _shopStoreKitService = shopStoreKitService;
    }
}
