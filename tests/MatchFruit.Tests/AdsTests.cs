/*
 * Drives the game's ad code through a stepped TestWorld. Each test rebuilds the world with Start
 * and builds only the scene objects it needs with RewardDialog or BoostLevel. It switches networks
 * off with AdsStandIn.SetNoFill, runs simulated time, then checks game data, active objects and
 * audio volumes. Which network showed a video is read from console text by matching show lines in
 * Shown. Private fields are reached by name through Get and Set, so renaming a game field breaks
 * these tests at run time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MatchFruit.Tests.TestWorld;

namespace MatchFruit.Tests
{
    /// <summary>Rewarded videos across the ad networks, gem reward, free boost, home interstitial, push offers.</summary>
    public class AdsTests
    {
        /// <summary>
        /// The two arrays are parallel: the show line at an index marks a video from the network at
        /// the same index, which is how Shown turns log text back into a network name.
        /// </summary>
        static readonly string[] Networks = { "chartboost", "vungle", "unityads", "adcolony" };
        static readonly string[] ShowLines = { "[Chartboost] showing", "[Vungle] playing", "[UnityAds] show", "[AdColony] showing" };

        // ---- rotation and the finish of every network ----

        [Fact]
        public void RewardedVideos_GoThroughTheReadyNetworksInTurn()
        {
            Start();
            ShowVideo video = ELVOVEXGameSystem.Instance.videoAds;
            Assert.True(video.ads);
            // Shown takes the first entry of ShowLines found in that call's log, so each call
            // yields at most one network name.
            Func<string> show = () => Shown(Logged(() => video.ShowVideoAds(), 0.5f));
            // In turn and wrapping, then a ready set shrunk below the turn shows its last and starts again.
            Assert.Equal(new[] { "chartboost", "vungle", "unityads", "adcolony", "chartboost", "vungle", "unityads" }, Enumerable.Range(0, 7).Select(i => show()));
            AdsStandIn.SetNoFill("unityads", true);
            AdsStandIn.SetNoFill("adcolony", true);
            Assert.Equal(new[] { "vungle", "chartboost", "vungle" }, Enumerable.Range(0, 3).Select(i => show()));
            // With no fill anywhere only the video Vungle had cached is left.
            NoFill();
            Assert.Equal("vungle", show());
            Assert.False(video.ads);
            Assert.Null(show());
        }

        [Fact]
        public void SpecificNetwork_CanBeAskedFor()
        {
            Start();
            // The AdSupporter sits in a private field of the manager and is fetched by name.
            AdSupporter supporter = (AdSupporter)Get(AdsManager.Instance(), "adsupporter");
            Assert.Equal("adcolony", Shown(Logged(() => supporter.ShowVideoReward(ADVERTISE.ADCOLONY), 0.5f)));
            // APPLOVIN is not one of the four networks in Networks, and the test expects it to
            // report nothing ready and to show nothing.
            Assert.True(supporter.RequestRewardVideo(ADVERTISE.VUGNLE));
            Assert.False(supporter.RequestRewardVideo(ADVERTISE.APPLOVIN));
            Assert.Null(Shown(Logged(() => supporter.ShowVideoReward(ADVERTISE.APPLOVIN), 0.5f)));
        }

        [Theory]
        [InlineData("chartboost", true)]
        [InlineData("chartboost", false)]
        [InlineData("vungle", true)]
        [InlineData("vungle", false)]
        [InlineData("unityads", true)]
        [InlineData("unityads", false)]
        [InlineData("adcolony", true)]
        [InlineData("adcolony", false)]
        public void EveryNetworksFinish_ReachesTheGame(string network, bool completes)
        {
            AudioSource[] audio = Start();
            // Every other network gets no fill, so the rotation can only land on the network under
            // test.
            foreach (string n in Networks.Where(n => n != network)) AdsStandIn.SetNoFill(n, true);
            int older = 0, success = 0, failed = 0;
            // An older callback pair is registered first; older must stay 0, so only the latest
            // pair may receive the result.
            ELVOVEXVideoListener.AddVideoCallBack(() => older++, () => older++);
            ELVOVEXVideoListener.AddVideoCallBack(() => success++, () => failed++);
            ELVOVEXGameSystem.Instance.videoAds.ShowVideoAds();
            // While the video plays both the sound and the music source are at volume 0; after the
            // finish both must be back at 1.
            Assert.Equal(new[] { 0f, 0f }, audio.Select(a => a.volume));
            // Switching the network to no fill once its video has started is how the false rows
            // get a failed finish.
            if (!completes) AdsStandIn.SetNoFill(network, true);
            TestWorld.Run(0.5f);
            Assert.Equal(completes ? new[] { 1, 0, 0 } : new[] { 0, 1, 0 }, new[] { success, failed, older });
            Assert.Equal(new[] { 1f, 1f }, audio.Select(a => a.volume));
        }

        // ---- gem reward ----

        [Fact]
        public void GemRewardVideo_AddsTheLabelsGemsAndSaves()
        {
            Start();
            ELVOVEXVideoAvaribleDialog dialog = RewardDialog("MenuComplete", true);
            Assert.True(Find("MenuComplete/Dialog/Video/Panel").activeSelf);
            Assert.True(Find("CanvasGlobal/GemsReward").activeSelf);
            ELVOVEXGameData data = ELVOVEXGameData.Instance;
            int gems = data.matchFruitData.game_gems;
            // From this call until the video's finish the navigator's private busy flag is set,
            // which Busy reads.
            dialog.ShowVideoAds(dialog.GetComponent<RectTransform>());
            Assert.True(Busy());
            TestWorld.Run(1f);
            Assert.False(Busy());
            // The 7 is the value RewardDialog writes into the gems label.
            Assert.Equal(gems + 7, data.matchFruitData.game_gems);
            // Zeroing the gems and loading again shows the new total reached the save, not only
            // memory.
            data.matchFruitData.game_gems = 0;
            data.saveLoadData.Load();
            Assert.Equal(gems + 7, data.matchFruitData.game_gems);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GemRewardVideo_FailedOrMissing_OnlyClearsBusy(bool videoReady)
        {
            Start();
            if (!videoReady) NoFill();
            ELVOVEXVideoAvaribleDialog dialog = RewardDialog("MenuComplete", true);
            int gems = ELVOVEXGameData.Instance.matchFruitData.game_gems;
            dialog.ShowVideoAds(dialog.GetComponent<RectTransform>());
            // RunUntilShown gives true only if some network logged a show, so it must match
            // videoReady.
            Assert.Equal(videoReady, RunUntilShown());
            // No fill after the start makes a running video end as failed, so neither row may add
            // gems.
            NoFill();
            TestWorld.Run(0.3f);
            Assert.False(Busy());
            Assert.Equal(gems, ELVOVEXGameData.Instance.matchFruitData.game_gems);
        }

        /// <summary>
        /// Parameters are: menu name, video ready, online, level screen (else home), price label,
        /// then expected panel and popup. For example, BoostShop with 20 gems shows the panel for a
        /// price of "50" but not for "20". PreFailed offline hides the panel yet still shows the
        /// gem popup.
        /// </summary>
        [Theory]
        [InlineData("MenuComplete", false, true, true, null, false, false)]
        [InlineData("MenuComplete", true, false, true, null, false, false)]
        [InlineData("MenuComplete", true, true, false, null, true, false)]
        [InlineData("PreFailed", true, false, true, null, false, true)]
        [InlineData("BoostShop", true, true, true, "50", true, true)]
        [InlineData("BoostShop", true, true, true, "20", false, true)]
        public void GemPopupAndVideoPanel_FollowDialogNetworkAndReadiness(string menu, bool videoReady, bool online, bool playground, string price, bool panel, bool popup)
        {
            Start();
            // Twenty gems gives the BoostShop rows a known balance to set against the price label.
            ELVOVEXGameData.Instance.matchFruitData.game_gems = 20;
            if (!videoReady) NoFill();
            if (!online) Application.SetInternetReachability(NetworkReachability.NotReachable);
            RewardDialog(menu, playground, price);
            Assert.Equal(panel, Find(menu + "/Dialog/Video/Panel").activeSelf);
            Assert.Equal(popup, Find("CanvasGlobal/GemsReward").activeSelf);
        }

        [Fact]
        public void PreFailedVideo_ContinuesTheLevel()
        {
            Start();
            LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
            level.limitType = LIMIT.MOVES;
            level.gameStatus = GameState.PreFailed;
            ELVOVEXVideoAvaribleDialog dialog = RewardDialog("PreFailed", true);
            // The test expects this PreFailed menu to be gone once the video has finished.
            Find("PreFailed").AddComponent<AnimationManager>();
            int gems = ELVOVEXGameData.Instance.matchFruitData.game_gems;
            dialog.ShowVideoAds(dialog.GetComponent<RectTransform>());
            TestWorld.Run(1f);
            // Gems must be unchanged: continuing through a video costs none.
            Assert.Equal(new object[] { 5, GameState.Playing, gems }, new object[] { level.Limit, level.gameStatus, ELVOVEXGameData.Instance.matchFruitData.game_gems });
            Assert.Null(Find("PreFailed"));
        }

        // ---- free boost ----

        [Theory]
        [InlineData(20, "3", true, true)]
        [InlineData(19, "3", true, false)]
        [InlineData(20, "9", true, false)]
        [InlineData(20, "3", false, false)]
        public void FreeBoostGift_UnlocksAfterTwentyMovesWithAVideoAndABoostBelowNine(int moves, string count, bool videoReady, bool unlocked)
        {
            Start();
            if (!videoReady) NoFill();
            // Weights are 50/50/0 and all three buttons get the same count, so "9" marks every
            // boost full at once.
            BoostLevel(new[] { 50, 50, 0 }, new[] { count, count, count }, true);
            ELVOVEXGameData.Instance._move_counter = moves;
            TestWorld.Run(1.2f);
            // Lock hidden means unlocked. Nineteen moves, a count of 9 or no video each keep it
            // shown.
            Assert.Equal(unlocked, !Find("Gift/Lock").activeSelf);
        }

        /// <summary>
        /// Weights 25/25/50 belong to moves, time and the boost with id 4. A full boost (counts 9
        /// and 12 here) or the hidden time button drops out and its share goes to the rest. For
        /// example, counts 9,2,3 with time hidden leave only the third, and 2,9,12 leave only
        /// moves.
        /// </summary>
        [Theory]
        [InlineData(new[] { "2", "2", "2" }, true, new[] { 0.25, 0.25, 0.5 })]
        [InlineData(new[] { "9", "2", "3" }, false, new[] { 0.0, 0.0, 1.0 })]
        [InlineData(new[] { "2", "9", "12" }, true, new[] { 1.0, 0.0, 0.0 })]
        [InlineData(new[] { "9", "9", "9" }, true, new[] { 0.0, 0.0, 1.0 })] // all full: the last weight's boost
        public void FreeBoostDraw_FollowsTheWeights_FullAndHiddenBoostsWeighNothing(string[] counts, bool timeShown, double[] shares)
        {
            Start();
            ELVOVEXGifeVideoAds gift = BoostLevel(new[] { 25, 25, 50 }, counts, timeShown);
            int[] ids = { 0, 1, 4 }; // the third weight is the fifth boost's
            ((ELVOVEXGifeVideoAds.BoostModel[])Get(gift, "_percent_boost"))[2]._id = ids[2];
            // A fixed seed makes the 1000 draws repeat between runs; each share must fall within
            // 0.05 of its expected fraction.
            UnityEngine.Random.InitState(8);
            int[] drawn = Enumerable.Range(0, 1000).Select(i => gift.BoostFreeFromVideo()).ToArray();
            for (int i = 0; i < 3; i++) Assert.InRange(drawn.Count(d => d == ids[i]) / 1000.0, shares[i] - 0.05, shares[i] + 0.05);
        }

        /// <summary>
        /// With the level limit at 10 and bonuses of 5 moves and 30 seconds, index 0 expects
        /// 10+5=15 and index 1 expects 10+30=40. Index 2 expects one Stripes boost and the limit
        /// unchanged. A failed video gives nothing and leaves the move counter at 25.
        /// </summary>
        [Theory]
        [InlineData(0, true, 15, 0)]
        [InlineData(1, true, 40, 0)]
        [InlineData(2, true, 10, 1)]
        [InlineData(2, false, 10, 0)]
        public void FreeBoostVideo_GivesMovesTimeOrOneBoost_OrClosesOnFailure(int index, bool completes, int limit, int stripes)
        {
            Start();
            ELVOVEXGifeVideoAds gift = BoostLevel(new[] { 30, 30, 40 }, new[] { "2", "2", "2" }, true);
            // The move counter is set above 20, and a completed video must bring it back to 0.
            ELVOVEXGameData.Instance._move_counter = 25;
            // The index picks the boost on offer, in BoostLevel's button order: 0 moves, 1 time, 2
            // stripes.
            gift._index_boostIcon = index;
            GameObject menu = ELVOVEXDialogControls.Instance._playVideo.gameObject;
            menu.SetActive(true);
            menu.GetComponent<ELVOVEXMenuPlayVideo>().ShowVideoAds(menu.GetComponent<RectTransform>());
            Assert.True(RunUntilShown());
            if (!completes) NoFill();
            TestWorld.Run(0.5f);
            Assert.Equal(new[] { limit, stripes, completes ? 0 : 25 }, new[] { LevelManager.THIS.Limit, ELVOVEXGameData.Instance.saveLoadBoostElement.GetBoostcount(BoostType.Stripes), ELVOVEXGameData.Instance._move_counter });
            // The play-video menu is expected to be destroyed whether or not the video completed.
            Assert.Null(Find("PlayVideo"));
        }

        // ---- interstitial at home ----

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void HomeInterstitial_NeedsTheConfigurationAndAdsNotRemoved(bool enabled, bool removed)
        {
            Start();
            ELVOVEXGameSystem game = ELVOVEXGameSystem.Instance;
            TestWorld.Run(0.5f);
            ELVOVEXGameData.Instance.appConfigurationData.isEnabledInterstitialHomeScreen = enabled;
            ELVOVEXGameData.Instance.appConfigurationData.numArriveHomeBeforeDisplayInterstitial = 2;
            ELVOVEXGameData.Instance.IsRemoveAds = removed;
            // Two home arrivals match the threshold of 2 set above. Neither row, disabled with ads
            // kept or enabled with ads removed, may show a MoPub interstitial.
            string log = Logged(() => { game.interstitialSystem.ShowInterstitialAtHome(); game.interstitialSystem.ShowInterstitialAtHome(); }, 0.5f);
            Assert.DoesNotContain("[MoPub] showing interstitial", log);
        }

        // ---- push offers ----

        [Fact]
        public void PushOffer_AddsItsGemsToTheGameAndTheBonus_AndOpensTheBatchDialog()
        {
            // The GEMS resource (25) must reach both the saved gems and gemBonus; LIVES is not
            // checked.
            Start("{\"automatic\":[{\"reference\":\"WELCOME\",\"resources\":{\"GEMS\":25,\"LIVES\":3},\"parameters\":{\"title\":\"Welcome\",\"message\":\"25 gems for you\"}}]}");
            ELVOVEXGameSystem game = ELVOVEXGameSystem.Instance;
            TestWorld.Run(0.5f);
            Assert.Equal(25, ELVOVEXGameData.Instance.matchFruitData.game_gems);
            Assert.Equal(25, ELVOVEXBatchService.gemBonus);
            Transform batch = game._navigator.transform.GetChild(0).Find("Batch");
            Assert.True(batch.gameObject.activeSelf);
            // The dialog's title and message must be the offer's parameters.
            Assert.Equal("Welcome", batch.Find("Image/Title").GetComponent<Text>().text);
            Assert.Equal("25 gems for you", batch.Find("Image/Text_Discription").GetComponent<Text>().text);
        }

        // ---- helpers ----

        /// <summary>A new world (with the push offers the Batch account holds) and the game's sound and music playing; returns their audio sources.</summary>
        static AudioSource[] Start(string offers = null)
        {
            TestWorld.Reset();
            if (offers != null)
            {
                File.WriteAllText(Path.Combine(Application.persistentDataPath, "offers.json"), offers);
                Environment.SetEnvironmentVariable("BATCH_STANDIN_OFFERS", Path.Combine(Application.persistentDataPath, "offers.json"));
            }
            // The listener's callback list is not among the statics TestWorld resets.
            ClearStatic(typeof(ELVOVEXVideoListener), "ListVideoCallBack");
            // Sound and music are created so tests can read their volumes; the 0.1 s run steps
            // their first frames before the test goes on.
            SoundBase sound = new GameObject("SoundBase").AddComponent<SoundBase>();
            GameObject music = new GameObject("Music");
            music.AddComponent<AudioSource>();
            music.AddComponent<MusicBase>();
            TestWorld.Run(0.1f);
            return new[] { sound._audioSource, music.GetComponent<AudioSource>() };
        }

        /// <summary>The reward button of a menu (menu/Dialog/Video), its panel, gems label 7 and the shared gem popup, in the level screen or at home.</summary>
        static ELVOVEXVideoAvaribleDialog RewardDialog(string menu, bool playground, string price = null)
        {
            // The screen state is one input to whether the gem popup is expected (see the panel
            // and popup theory).
            ELVOVEXGameSystem.Instance._navigator.SetGameState(playground ? ELVOVEXNavigator.GameState.PLAY_GROUND : ELVOVEXNavigator.GameState.HOME);
            // The popup is left inactive, so its activeSelf tells a test whether something showed
            // it.
            GameObject popup = Scenes.Inactive("GemsReward", new GameObject("CanvasGlobal").transform);
            Set(popup.AddComponent<ELVOVEXGemReward>(), "rectGem", popup.AddComponent<RectTransform>());
            // Video is built inactive and only activated at the end, so its fields are in place
            // when its components are enabled.
            GameObject video = Scenes.Inactive("Video", Ui("Dialog", new GameObject(menu).transform));
            video.AddComponent<RectTransform>();
            ELVOVEXVideoAvaribleDialog dialog = video.AddComponent<ELVOVEXVideoAvaribleDialog>();
            Text gems;
            Set(dialog, "panel_video", Ui("Panel", video.transform), "_gems_bonus", gems = Ui<Text>("Gems", video.transform));
            gems.text = "7";
            // The price label is only added when a price is given, as in the BoostShop rows.
            if (price != null) (video.AddComponent<ELVOVEXButtonPrice>()._priceText = Ui<Text>("Price", video.transform)).text = price;
            video.SetActive(true);
            return dialog;
        }

        /// <summary>A level screen with three boost buttons (moves, time, stripes: weights and counts given), the gift and the play-video menu.</summary>
        static ELVOVEXGifeVideoAds BoostLevel(int[] weights, string[] counts, bool timeShown)
        {
            LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
            level.gameStatus = GameState.Playing;
            // Limit starts at 10, the base for the 15 and 40 expected in the free boost video
            // test.
            level.Limit = 10;
            GameObject boosts = new GameObject("Boosts");
            Text[] labels = new Text[3];
            BoostIcon[] icons = new BoostIcon[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject button = Ui("Boost" + i, boosts.transform).gameObject;
                // Only the time button, index 1, can be hidden.
                button.SetActive(i != 1 || timeShown);
                icons[i] = button.AddComponent<BoostIcon>();
                // Button order (moves, time, stripes) is what the gift's index 0, 1, 2 refers to.
                icons[i].type = new[] { BoostType.ExtraMoves, BoostType.ExtraTime, BoostType.Stripes }[i];
                icons[i]._image_type = button.AddComponent<Image>();
                // These count labels are also handed to the gift as text_button_count.
                labels[i] = Ui<Text>("Frame/Inner/Count", button.transform);
                labels[i].text = counts[i];
            }
            GameObject controls = Scenes.Inactive("DialogControls", null);
            ELVOVEXDialogControls dialogs = controls.AddComponent<ELVOVEXDialogControls>();
            dialogs._gameLimit = Ui("Limit", controls.transform);
            dialogs._boostIcon_item = icons;
            controls.SetActive(true);

            GameObject gift = Scenes.Inactive("Gift", null);
            RectTransform g = gift.AddComponent<RectTransform>();
            ELVOVEXGifeVideoAds ads = gift.AddComponent<ELVOVEXGifeVideoAds>();
            RectTransform giftImage = Ui("Present", g);
            giftImage.gameObject.AddComponent<Animator>();
            // Each BoostModel gets its button's index as id and the given weight; the draw test
            // then changes the third id to 4.
            Set(ads, "_gift", giftImage, "lock_gift_panel", Ui("Lock", g), "_star", new[] { Ui<Image>("Star0", g).rectTransform, Ui<Image>("Star1", g).rectTransform },
                "text_button_count", labels, "_percent_boost", weights.Select((w, i) => new ELVOVEXGifeVideoAds.BoostModel { _id = i, _percentag = w }).ToArray());
            gift.SetActive(true);

            GameObject menu = Scenes.Inactive("PlayVideo", null);
            RectTransform m = menu.AddComponent<RectTransform>();
            menu.AddComponent<AnimationManager>();
            Ui<ELVOVEXDialogAnimationController>("Dialog", m);
            // Bonuses of 5 moves and 30 seconds give the 15 and 40 limits from the base of 10.
            Set(menu.AddComponent<ELVOVEXMenuPlayVideo>(), "_bonus_move", 5, "_bonus_time", 30, "_giveVideoAds", ads, "_image_boost", Ui<Image>("Boost", m),
                "_boost_sprite", new Sprite[3], "_button_playVideo", Ui<Button>("Play", m), "_text_move_time", Ui<Text>("MoveTime", m));
            // The free boost video test reaches the menu back through this field.
            dialogs._playVideo = m;
            return ads;
        }

        /// <summary>No network has a video to give.</summary>
        static void NoFill()
        {
            foreach (string n in Networks) AdsStandIn.SetNoFill(n, true);
        }

        /// <summary>
        /// Reads a field of any visibility by name. GetField gives null for a wrong name, so that
        /// ends in a NullReferenceException.
        /// </summary>
        static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        static bool Busy()
        {
            // The navigator keeps its busy state in a private field.
            return (bool)Get(ELVOVEXGameSystem.Instance._navigator, "_isBusy");
        }

        /// <summary>The network whose video the log shows, or null.</summary>
        static string Shown(string log)
        {
            // Array.FindIndex returns -1 when no show line is in the log, which maps to null.
            int i = Array.FindIndex(ShowLines, log.Contains);
            return i < 0 ? null : Networks[i];
        }

        /// <summary>Steps until a network starts a video (its finish comes on a later frame); false if none does.</summary>
        static bool RunUntilShown()
        {
            // Console output is captured so show lines can be watched frame by frame for up to 2
            // seconds. The finally block restores the original writer even if RunUntil throws.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try { return TestWorld.RunUntil(() => Shown(log.ToString()) != null, 2f); }
            finally { Console.SetOut(console); }
        }
    }
}
