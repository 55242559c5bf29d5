using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenvivan.Store;
using Prime31;
using UnityEngine;
using Xunit;

namespace MatchFruit.Tests
{
    /// <summary>The store the game system builds: product pull, purchases (unpaid, or paid by the test's own call) and restore.</summary>
    public class StoreTests : IDisposable
    {
        /// <summary>
        /// Pack ids are this prefix with 1 to 4 appended, for example Pack + 2 gives "...gempack2".
        /// </summary>
        const string Pack = "com.fenvivan.matchfruit.gempack";
        const string RemoveAds = ELVOVEXStoreItemGameProviderCandyCrash._removeAds;

        /// <summary>
        /// The console is captured so that log lines can be counted. Dispose puts the original
        /// writer back.
        /// </summary>
        readonly TextWriter _console = Console.Out;
        readonly StringWriter _log = new StringWriter();
        int _pulls, _restored, _restoreFailed, _refused;
        ELVOVEXShopStoreKitService _shop;

        /// <summary>
        /// The world is reset and the service's static events are counted for each test.
        /// </summary>
        public StoreTests()
        {
            TestWorld.Reset();
            Console.SetOut(_log);
            ELVOVEXInAppPurchaseService.OnCompletedPulledItem += items => _pulls++;
            ELVOVEXInAppPurchaseService.OnCompletedRestoration += () => _restored++;
            ELVOVEXInAppPurchaseService.OnFailedRestoration += () => _restoreFailed++;
            ELVOVEXInAppPurchaseService.OnCanceledPurchasedItem += () => _refused++;
            ELVOVEXInAppPurchaseService.OnFailedPurchasedItem += (error, response) => _refused++;
        }

        public void Dispose()
        {
            Console.SetOut(_console);
        }

        // The game system's shop, once its first product pull has answered.
        ELVOVEXShopStoreKitService PulledShop()
        {
            _shop = ELVOVEXGameSystem.Instance.shopStoreKitService;
            // The shop field must be set before AnswerOf, which reads its blur background.
            Assert.True(TestWorld.RunUntil(() => _pulls > 0, 2));
            return _shop;
        }

        int Count(string text)
        {
            return TestWorld.Lines(_log.ToString(), text);
        }

        /// <summary>
        /// The indicator and the blur are already on when the call returns. Both must be off once
        /// the answer has arrived.
        /// </summary>
        void AnswerOf(Action call)
        {
            call();
            Assert.True(Handheld.ActivityIndicatorShown);
            Assert.True(_shop._blurBackground.activeSelf);
            Assert.True(TestWorld.RunUntil(() => !Handheld.ActivityIndicatorShown, 2));
            Assert.False(_shop._blurBackground.activeSelf);
        }

        [Fact]
        public void GameSystemPullsTheFourGemPacksAndRemoveAdsOnce()
        {
            List<ELVOVEXStoreItems> pulled = null;
            ELVOVEXInAppPurchaseService.OnCompletedPulledItem += items => pulled = items;
            ELVOVEXInAppPurchaseService service = ELVOVEXGameSystem.Instance.shopStoreKitService.inAppPurchaseService;
            // The game system has already started a pull before the test runs.
            Assert.True(service.GetIsPullingItems());

            // The shop's own Start pulls again while the game system's pull still runs: that one is dropped.
            Assert.True(TestWorld.RunUntil(() => pulled != null, 2));
            // The extra second shows that the shop's own pull never completes as well.
            TestWorld.Run(1);
            Assert.Equal(1, _pulls);
            Assert.Equal(new[] { Pack + 1, Pack + 2, Pack + 3, Pack + 4, RemoveAds }, pulled.Select(i => i.productId));
            Assert.Equal(Pack + 3, service.GetStoreItemWithID(Pack + 3).productId);
            // Unlock content is not among the pulled products, so looking it up returns null.
            Assert.Null(service.GetStoreItemWithID(ELVOVEXStoreItemGameProviderCandyCrash._unlockContent));
        }

        [Fact]
        public void UnpaidPurchaseIsRefusedWithoutGems()
        {
            PulledShop();
            int gems = InitScript.Gems;

            AnswerOf(() => _shop.PurchaseItem(Pack + 4));

            // The refusal is counted once, whether it comes back as a cancel or as a failure.
            Assert.Equal(1, _refused);
            Assert.Equal(gems, InitScript.Gems);
            Assert.Equal(0, Count("[Flurry] event Success Buy"));
        }

        [Fact]
        public void PaidGemPackCreditsItsGemsKeptAtTheNextStart()
        {
            // Pack 2 is expected to credit 55 gems.
            const int pack = 2, gems = 55;
            PulledShop();
            GoogleIAB.StandInAnswerPaid(true);
            int before = InitScript.Gems;

            AnswerOf(() => _shop.PurchaseItem(Pack + pack));

            Assert.Equal(before + gems, InitScript.Gems);
            Assert.Equal(1, Count("[Flurry] event Success Buy Gem Pack " + pack));
            Assert.Equal(0, _refused);

            // Rebuilding the loading scene on the same data path reads the credited gems back from
            // storage.
            TestWorld.Reset(Application.persistentDataPath);
            Host.Scenes.BuildLoading();
            Assert.Equal(before + gems, InitScript.Gems);
        }

        [Fact]
        public void RestoreGivesBackOwnedRemoveAdsOnce()
        {
            PulledShop();
            GoogleIAB.StandInAnswerPaid(true);
            AnswerOf(() => _shop.PurchaseItem(RemoveAds));
            Assert.Equal(1, Count("[Flurry] event Success Buy Remove Ads Purchased"));
            // Buying remove-ads does not set IsRemoveAds by itself. Only the restore does.
            Assert.False(ELVOVEXGameData.Instance.IsRemoveAds);

            AnswerOf(_shop.RestoreItems);

            Assert.True(ELVOVEXGameData.Instance.IsRemoveAds);
            Assert.Equal(1, _restored);
            // The restore runs the remove-ads strategy exactly once, and never runs unlock
            // content.
            Assert.Equal(1, Count("Strategy to perform : " + RemoveAds));
            Assert.Equal(0, Count("Strategy to perform : " + ELVOVEXStoreItemGameProviderCandyCrash._unlockContent));
            Assert.Equal(1, Count("[Flurry] event Restore NonConsumable Success"));
        }

        [Fact]
        public void RestoreWithNothingOwnedRestoresNothing()
        {
            PulledShop();
            // A purchase refused as unpaid leaves nothing owned.
            AnswerOf(() => _shop.PurchaseItem(RemoveAds));

            AnswerOf(_shop.RestoreItems);

            // A restore with nothing owned still completes, and it completes once.
            Assert.Equal(1, _restored);
            Assert.False(ELVOVEXGameData.Instance.IsRemoveAds);
            Assert.Equal(0, Count("Strategy to perform"));
        }

        [Fact]
        public void FailedPullShowsTheStoreNotAvailableDialog()
        {
            ELVOVEXNavigator navigator = ELVOVEXGameSystem.Instance._navigator;
            // Billing not bound, as on a device without the store, before the game system's pull answers.
            GoogleIAB.init(null);
            TestWorld.Run(1);
            Assert.Equal(0, _pulls);
            Assert.True(navigator.transform.GetChild(0).Find("StoreNotAvailable").gameObject.activeSelf);
        }

        [Fact]
        public void FailedRestoreIsReported()
        {
            PulledShop();
            // Billing no longer bound, as on a device without the store.
            GoogleIAB.init(null);

            AnswerOf(_shop.RestoreItems);

            Assert.Equal(1, _restoreFailed);
            Assert.Equal(0, _restored);
            Assert.False(ELVOVEXGameData.Instance.IsRemoveAds);
            Assert.Equal(1, Count("[Flurry] event Fail Restoration"));
        }
    }
}
