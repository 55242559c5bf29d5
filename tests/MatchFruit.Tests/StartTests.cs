/*
 * Exercises start-up, the home screen and the back key through the TestWorld harness, which steps
 * simulated time with Run and RunUntil. Start registers builders for the "main" and "game" scenes
 * with the player loop, wrapping each so that the shared static Loads dictionary counts its loads,
 * and then builds the loading scene that drives start-up. Every test calls TestWorld.Reset first
 * and then Start, directly or through StartToHome, so the counts begin from zero. The static
 * helpers read the navigator and its dialog container, and the tests assert scene load counts,
 * navigator states and dialog texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Host;
using Xunit;
using static MatchFruit.Tests.TestWorld;

namespace MatchFruit.Tests
{
    /// <summary>The start, home screen and back key: loading screen, home menu, navigator dialogs.</summary>
    public class StartTests
    {
        // The scenes as examples/Host builds them; Loads counts each scene's loads.
        static readonly Dictionary<string, int> Loads = new Dictionary<string, int>();

        /// <summary>
        /// Loads is cleared here rather than in Reset, so the counts of one run never carry into
        /// the next. Registering before BuildLoading means a load request from the loading scene
        /// finds both builders in place.
        /// </summary>
        static void Start()
        {
            Loads.Clear();
            PlayerLoop.RegisterScene("main", () => { Count("main"); Scenes.BuildMain(); });
            PlayerLoop.RegisterScene("game", () => { Count("game"); Scenes.BuildGame(); });
            Scenes.BuildLoading();
        }

        /// <summary>
        /// Count adds a missing key with 1 and otherwise increments it. LoadsOf returns 0 for a
        /// scene that has never loaded, so checks such as LoadsOf("main") == 1 work before the
        /// first load.
        /// </summary>
        static void Count(string scene) { Loads[scene] = Loads.TryGetValue(scene, out int n) ? n + 1 : 1; }
        static int LoadsOf(string scene) { return Loads.TryGetValue(scene, out int n) ? n : 0; }

        /// <summary>Starts the game and steps until the home menu has started.</summary>
        static void StartToHome()
        {
            Start();
            // Both conditions are required, because main can have loaded once while the navigator
            // is still in another state. The 300 is the step limit passed to RunUntil, and the
            // assert fails if home is not reached within it.
            Assert.True(TestWorld.RunUntil(() => LoadsOf("main") == 1 && Navigator.CurrentState == ELVOVEXNavigator.GameState.HOME, 300f));
        }

        static ELVOVEXNavigator Navigator { get { return ELVOVEXGameSystem.Instance._navigator; } }
        /// <summary>
        /// The dialogs are children of the navigator's first child. Name lookups such as
        /// Dialogs.Find("Quit") depend on that layout.
        /// </summary>
        static Transform Dialogs { get { return Navigator.transform.GetChild(0); } }
        static string Text(Transform dialog, string path) { return dialog.Find(path).GetComponent<Text>().text; }

        /// <summary>
        /// The expected counts differ by exactly the 5 gems that the offer file below grants, which
        /// is 15 with no internet and 20 with wifi.
        /// </summary>
        [Theory]
        [InlineData("wifi", 20)]
        [InlineData("none", 15)]
        public void NewPlayerGetsStartingGemsFromAppConfigurationPlusAPushOfferAndVersion400ThenMainOnce_AndKeepsThemAtTheNextStart(string internet, int gems)
        {
            string dir = TestWorld.Reset();
            Environment.SetEnvironmentVariable("UNITY_INTERNET", internet);
            // The offer file is written into the reset directory, and the environment variable
            // points the start-up at it.
            File.WriteAllText(Path.Combine(dir, "offers.json"), "{\"automatic\":[{\"reference\":\"GIFT\",\"resources\":{\"GEMS\":5},\"parameters\":{}}]}");
            Environment.SetEnvironmentVariable("BATCH_STANDIN_OFFERS", Path.Combine(dir, "offers.json"));
            Start();
            ELVOVEXGameSystem system = ELVOVEXGameSystem.Instance;
            Assert.NotNull(system._navigator);
            Assert.NotNull(system.facebookService);
            Assert.NotNull(system.appConfigConnection);
            Assert.NotNull(ELVOVEXGameData.Instance.cloudService);
            Assert.NotNull(SoundBase.Instance);
            Assert.True(TestWorld.RunUntil(() => LoadsOf("main") == 1, 300f));
            Assert.Equal(gems, ELVOVEXGameData.Instance.matchFruitData.game_gems);
            // Running 12 more seconds and then checking the count again shows that main was not
            // loaded a second time by any delayed step.
            Assert.Equal(400, new FrantGardenVersionUpdateManager().GetInstalledVersion());
            TestWorld.Run(12f);
            Assert.Equal(1, LoadsOf("main"));

            // Resetting with the same directory keeps the saved files, so the second start reads
            // the first run's save. The gem count must stay the same, which shows the starting
            // grant and the offer are not applied again.
            TestWorld.Reset(dir);
            Start();
            Assert.Equal(gems, ELVOVEXGameData.Instance.matchFruitData.game_gems);
        }

        [Theory]
        [InlineData("fails")]
        [InlineData("completes")]
        [InlineData("times out")]
        public void ExistingSaveLoadsAndMainLoadsOnceWhetherThePullCompletesFailsOrTimesOut(string pull)
        {
            // The directory is kept so that the later Reset(first) restarts on the same save.
            string first = TestWorld.Reset();
            StartToHome();
            if (pull != "fails")
            {
                // Only the completes and times-out cases log in; the fails case keeps no account.
                // Both logged-in cases build the id "start-9", because both strings are nine
                // characters long.
                TestWorld.SetAccount("{\"id\":\"start-" + pull.Length + "\",\"name\":\"Ann\",\"email\":\"ann@mail.test\"}");
                ELVOVEXGameSystem.Instance.LoginFacebook();
                Assert.True(TestWorld.RunUntil(() => ELVOVEXGameSystem.Instance.facebookService.IsUserLogin()));
            }
            ELVOVEXGameData.Instance.matchFruitData.game_gems = 42;
            ELVOVEXGameData.Instance.saveLoadData.SaveLocal();
            // The second start reuses the saved 42 gems. The account file is offered through
            // FB_STANDIN_ACCOUNT only when a login took place.
            TestWorld.Reset(first);
            if (pull != "fails") Environment.SetEnvironmentVariable("FB_STANDIN_ACCOUNT", Path.Combine(first, "account.json"));
            bool completed = false;
            ELVOVEXDataServerService.onCompleted += () => completed = true;
            // A server that takes the request and never answers.
            System.Net.Sockets.TcpListener silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            silent.Start();
            // Port 0 lets the system choose a free port. Only the times-out case points
            // UNITY_WWW_BASE at this listener, so its requests get no answer.
            if (pull == "times out") Environment.SetEnvironmentVariable("UNITY_WWW_BASE", "http://127.0.0.1:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port);
            try
            {
                Start();
                // The 42 gems are checked straight after Start, before any stepping, so the local
                // save is loaded before the pull has any result.
                Assert.Equal(42, ELVOVEXGameData.Instance.matchFruitData.game_gems);
                // The times-out case gets a 12-second limit instead of 9, because main is expected
                // to wait at least 10 seconds there.
                Assert.True(TestWorld.RunUntil(() => LoadsOf("main") == 1, pull == "times out" ? 12f : 9f));
                Assert.Equal(pull == "completes", completed);
                // This holds trivially for the other two cases. For times out, main must not load
                // before the 10-second mark.
                Assert.True(pull != "times out" || Time.time >= 10f);
                TestWorld.Run(12f);
                Assert.Equal(1, LoadsOf("main"));
            }
            finally { silent.Stop(); }
        }

        [Fact]
        public void HomeSetsNavigatorHelpTextAndInterstitialAndPlayLoadsGameOnce()
        {
            TestWorld.Reset();
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "French");
            // With the system language set to French, the home help text is expected in French.
            // Logged captures the log during start-up, so the analytics event can be counted once.
            string log = Logged(StartToHome);
            Assert.Same(Camera.main, Dialogs.GetComponent<Canvas>().worldCamera);
            Assert.Equal("Besoin d'aide?", TestWorld.Find("CanvasMenu/NeedHelp").GetComponent<Text>().text);
            Assert.Equal(1, Lines(log, "[Flurry] event Home Screen"));

            // The app configuration shows one interstitial every third arrival at home.
            log += Logged(() =>
            {
                // Arrivals 2 and 3 are added to arrival 1 from StartToHome, so the single
                // interstitial counted below covers three arrivals at home.
                for (int arrival = 2; arrival <= 3; arrival++)
                {
                    Application.LoadLevel("main");
                    Assert.True(TestWorld.RunUntil(() => LoadsOf("main") == arrival));
                    TestWorld.Run(0.5f);
                }
            });
            // The count covers the combined log of all three arrivals.
            Assert.Equal(1, Lines(log, "[MoPub] showing interstitial"));

            // Play is clicked twice in a row, yet only one game load may follow.
            TestWorld.Click("CanvasMenu/Play");
            TestWorld.Click("CanvasMenu/Play");
            TestWorld.Run(2f);
            Assert.Equal(1, LoadsOf("game"));
            Assert.NotNull(LevelManager.THIS);
            Assert.Equal(ELVOVEXNavigator.GameState.PLAY_GROUND, Navigator.CurrentState);

            // Home reached while a dialog is open over the level leaves the level behind.
            Navigator.ShowDialogNoInternet();
            // The level stays in play-ground state while the dialog is open. Loading main then
            // makes load number four, after the start and the two arrivals above.
            TestWorld.Run(1f);
            Assert.True(Navigator.IsPlayGroundState);
            Application.LoadLevel("main");
            Assert.True(TestWorld.RunUntil(() => LoadsOf("main") == 4 && Navigator.CurrentState == ELVOVEXNavigator.GameState.HOME));
            Assert.False(Navigator.IsPlayGroundState);
        }

        [Fact]
        public void BackKeyOnHomeOpensQuitDialogWhoseOkQuitsThroughTheBridge()
        {
            TestWorld.Reset();
            StartToHome();
            PressBack();
            // The same Quit child is found again on every later press; the Single check below
            // shows that showing it again does not add a copy.
            Transform quit = Dialogs.Find("Quit");
            Assert.True(quit.gameObject.activeInHierarchy);
            ELVOVEXGameLanguage language = ELVOVEXGameData.Instance.gameLanguage;
            Assert.Equal(language.game_title, Text(quit, "Image/Title"));
            Assert.Equal(language.confirm_exit, Text(quit, "Image/Text_Discription"));
            Assert.Equal(language.dialog_native_ok, Text(quit, "Image/Ok/Text"));
            Assert.Equal(ELVOVEXNavigator.GameState.DIALOG, Navigator.CurrentState);

            // Back again closes it and returns home; a third press shows the same dialog again.
            PressBack();
            Assert.False(quit.gameObject.activeInHierarchy);
            Assert.Equal(ELVOVEXNavigator.GameState.HOME, Navigator.CurrentState);
            PressBack();
            Assert.True(quit.gameObject.activeInHierarchy);
            Assert.Single(Dialogs.Cast<Transform>(), t => t.name == "Quit");
            // Its Close button, wired in the prefab, does the same.
            TestWorld.Click("GameSystem/Navigator/Navigator(Clone)/Quit/Image/Close");
            TestWorld.Run(1f);
            Assert.False(quit.gameObject.activeInHierarchy);
            Assert.Equal(ELVOVEXNavigator.GameState.HOME, Navigator.CurrentState);
            PressBack();

            // HasQuit only becomes true after the Ok click, so neither the back presses nor Close
            // quit.
            Assert.False(Application.HasQuit);
            TestWorld.Click("GameSystem/Navigator/Navigator(Clone)/Quit/Image/Ok");
            TestWorld.Run(1f);
            Assert.True(Application.HasQuit);
        }

        [Fact]
        public void DialogsOpenWithTheirTextsOnceAndTheBusyBlockerIgnoresBack()
        {
            TestWorld.Reset();
            StartToHome();
            ELVOVEXGameLanguage language = ELVOVEXGameData.Instance.gameLanguage;
            int accepted = 0, denied = 0;
            for (int i = 0; i < 2; i++)
            {
                // A fresh copy per iteration lets each showing's callbacks record which showing
                // they belong to: 1 or 2.
                int showing = i + 1;
                Navigator.ShowDialogNoInternet();
                Navigator.ShowDialogStoreNotAvailable();
                Navigator.ShowDialogBatch("Gift " + i, "5 gems " + i);
                Navigator.ShowDialogCloudConflict(() => accepted = showing, () => denied = showing);
                TestWorld.Run(1f);
            }
            // After two rounds each dialog exists once and is active, so a second show reuses the
            // dialog. The texts below come from the second round: "Gift 1", "5 gems 1".
            foreach (string name in new[] { "NoInternet", "StoreNotAvailable", "Batch", "CloudConflict" })
                Assert.Single(Dialogs.Cast<Transform>(), t => t.name == name && t.gameObject.activeSelf);
            Assert.Equal(language.dialog_no_internet_connection, Text(Dialogs.Find("NoInternet"), "Image/Text_Discription"));
            Assert.Equal(language.dialog_store_not_available, Text(Dialogs.Find("StoreNotAvailable"), "Image/Text_Discription"));
            Assert.Equal("Gift 1", Text(Dialogs.Find("Batch"), "Image/Title"));
            Assert.Equal("5 gems 1", Text(Dialogs.Find("Batch"), "Image/Text_Discription"));
            Assert.Equal(language.dialog_batch_ok, Text(Dialogs.Find("Batch"), "Image/Ok/Text"));
            Assert.Equal(language.synchronise_message, Text(Dialogs.Find("CloudConflict"), "Image/Text_Discription"));
            // Four dialogs slid in: three levels pushed, the fourth replaces the top callback.
            Assert.Equal(ELVOVEXNavigator.GameState.SUB_IN_DIALOG, Navigator.CurrentState);

            // Each showing's buttons run that showing's actions.
            TestWorld.Click("GameSystem/Navigator/Navigator(Clone)/CloudConflict/Image/Ok");
            TestWorld.Run(1f);
            // Only the second showing's accept callback ran, setting accepted to 2, and closing
            // one dialog goes back one level to SUB_DIALOG.
            Assert.Equal(new[] { 2, 0 }, new[] { accepted, denied });
            Assert.False(Dialogs.Find("CloudConflict").gameObject.activeSelf);
            Assert.Equal(ELVOVEXNavigator.GameState.SUB_DIALOG, Navigator.CurrentState);
            Navigator.ShowDialogCloudConflict(() => accepted = 3, () => denied = 3);
            TestWorld.Run(1f);
            TestWorld.Click("GameSystem/Navigator/Navigator(Clone)/CloudConflict/Image/Close");
            TestWorld.Run(1f);
            // The Close button runs the deny callback of the latest showing, which sets denied to
            // 3, and leaves accepted at 2.
            Assert.Equal(new[] { 2, 3 }, new[] { accepted, denied });
            Assert.Equal(ELVOVEXNavigator.GameState.SUB_DIALOG, Navigator.CurrentState);

            // While busy, the back press is ignored and the state stays SUB_DIALOG. Busy is
            // cleared afterwards so the clicks below work.
            Navigator.SetBusy(true);
            PressBack();
            Assert.Equal(ELVOVEXNavigator.GameState.SUB_DIALOG, Navigator.CurrentState);
            Navigator.SetBusy(false);

            // The Ok buttons wired in the prefabs close their dialogs, each going back one level.
            List<ELVOVEXNavigator.GameState> states = new List<ELVOVEXNavigator.GameState>();
            foreach (string name in new[] { "NoInternet", "StoreNotAvailable", "Batch" })
            {
                TestWorld.Click("GameSystem/Navigator/Navigator(Clone)/" + name + "/Image/Ok");
                TestWorld.Run(1f);
                Assert.False(Dialogs.Find(name).gameObject.activeSelf);
                states.Add(Navigator.CurrentState);
            }
            // The states go SUB_DIALOG, then DIALOG, then HOME, and the third Ok stays at HOME.
            // The back press that follows then opens Quit as it does on home.
            Assert.Equal(new[] { ELVOVEXNavigator.GameState.DIALOG, ELVOVEXNavigator.GameState.HOME, ELVOVEXNavigator.GameState.HOME }, states);
            PressBack();
            Assert.True(Dialogs.Find("Quit").gameObject.activeSelf);
        }
    }
}
