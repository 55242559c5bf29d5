using System.Linq;
using Batch;
using UnityEngine;

/// <summary>
/// Receives the offers pushed through Batch: their gems go to the player at once and a dialog tells
/// the player about them.
/// </summary>
public class ELVOVEXBatchService : MonoBehaviour
{
    private const string BATCH_ANDROID_API_KEY = "BATCH_ANDROID_API_KEY";
    private const string GEMS_REFERENCE = "GEMS";

    /// <summary>
    /// Gems granted by offers this session; added again after server, cloud or first-start data
    /// replace the local gems, so the offer is not lost.
    /// </summary>
    public static int gemBonus = 0;

    void Start()
    {
        BatchPlugin plugin = gameObject.AddComponent<BatchPlugin>();
        plugin.Unlock.RedeemAutomaticOffer += OnRedeemOffer;
        Config config = new Config();
        config.AndroidAPIKey = BATCH_ANDROID_API_KEY;
        plugin.StartPlugin(config);
    }

    void OnRedeemOffer(Offer offer)
    {
        int gems = offer.Resources.Where(r => r.Reference == GEMS_REFERENCE).Sum(r => r.Quantity);
        ELVOVEXGameData data = ELVOVEXGameData.Instance;
        data.matchFruitData.game_gems += gems;
        gemBonus += gems;
        data.saveLoadData.Save();
        string title, message;
        offer.OfferAdditionalParameters.TryGetValue("title", out title);
        offer.OfferAdditionalParameters.TryGetValue("message", out message);
        ELVOVEXGameSystem.Instance._navigator.ShowDialogBatch(title, message);
    }
}
