/*
 * Registers the game's purchasable product ids with the base provider's lists. The ids are exposed
 * as public constants so other code can refer to them by name.
 */
using Fenvivan.Store;


/// <summary>
/// Extends ELVOVEXStoreItemGameProvider class for add item which in game.
/// </summary>
public class ELVOVEXStoreItemGameProviderCandyCrash : ELVOVEXStoreItemGameProvider
{
    public const string _gemPack1 = "com.fenvivan.matchfruit.gempack1";
    public const string _gemPack2 = "com.fenvivan.matchfruit.gempack2";
    public const string _gemPack3 = "com.fenvivan.matchfruit.gempack3";
    public const string _gemPack4 = "com.fenvivan.matchfruit.gempack4";

    public const string _removeAds = "com.fenvivan.matchfruit.removeads";
    public const string _unlockContent = "com.fenvivan.matchfruit.unlockcontent";
    public const string _unlockLevel1 = "com.fenvivan.matchfruit.unlocklevel1";

    /// <summary>
    /// Four gem packs go into the consumable list and remove-ads into the non-consumable list. The
    /// lists themselves belong to the base class; this override only adds ids to them.
    /// </summary>
    protected override void PopulateStoreItem()
    {
        _storeItemConsumable.Add(_gemPack1);
        _storeItemConsumable.Add(_gemPack2);
        _storeItemConsumable.Add(_gemPack3);
        _storeItemConsumable.Add(_gemPack4);

        _storeItemNonConsumable.Add(_removeAds);
    }
}
