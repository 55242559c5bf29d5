/// <summary>
/// Purchase front kept by the game system over the shop's store service.
/// </summary>
public class ELVOVEXPurchaseService
{
    public ELVOVEXPurchaseService(ELVOVEXShopStoreKitService shopStoreKitService)
    {
    }
}
