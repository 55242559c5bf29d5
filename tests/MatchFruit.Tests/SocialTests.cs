/*
 * Exercises the game's social features end to end against a running game server and the TestWorld
 * scene: social login and logout, pulling and pushing player progress, cloud snapshot restore,
 * friend avatars and score lists, the leaderboard, and prices and sharing. Helpers build a social
 * account as JSON, seed players on the server through its HTTP player API, and set local progress
 * in the game data singleton. Each test resets the world, advances it with Run or RunUntil until a
 * callback fires or the UI changes, and then compares local data, saved data and server data.
 * Server helpers block on the HTTP result, so seeding is finished before the next step runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Assets.Plugins.SmartLevelsMap.Scripts;
using Fenvivan.Cloud;
using Fenvivan.Facebook;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MatchFruit.Tests.TestWorld;

namespace MatchFruit.Tests
{
    /// <summary>Social login, server sync, cloud save, friends, leaderboard, prices and share.</summary>
    public class SocialTests
    {
        /// <summary>
        /// One client is shared by all tests. The base address is read from UNITY_WWW_BASE on every
        /// Post, so a test that swaps that variable also redirects the helpers' later calls.
        /// </summary>
        static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Busy reads this input blocker's activeSelf, so tests use it to see whether a login or
        /// dialog is still holding input.
        /// </summary>
        const string Blocker = "GameSystem/Navigator/Navigator(Clone)/InputBlocker";
        /// <summary>
        /// Prefix for dialogs created under the navigator, such as NoInternet and CloudConflict.
        /// </summary>
        const string Dialogs = "GameSystem/Navigator/Navigator(Clone)/";

        static bool Busy => TestWorld.Find(Blocker).activeSelf;
        static ELVOVEXGameData Data => ELVOVEXGameData.Instance;
        /// <summary>
        /// A fresh id per test keeps server players from different tests and runs apart: "u" plus
        /// the first ten hex digits of a GUID.
        /// </summary>
        static string NewId() => "u" + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>A social account; friends are "id:name:score" entries.</summary>
        static void Account(string id, string grants = "\"email\",\"user_friends\",\"publish_actions\"", params string[] friends)
        {
            // Each "id:name:score" entry is split on colons into a JSON friend object. The score
            // goes in unquoted, so it must be a number, and a name containing a colon would shift
            // the fields.
            string list = string.Join(",", friends.Select(f => f.Split(':')).Select(f => "{\"id\":\"" + f[0] + "\",\"name\":\"" + f[1] + "\",\"score\":" + f[2] + "}"));
            // Only id, grants and friends vary. The name Ann Player, account score 120 and EUR
            // currency block are fixed, and the leaderboard and price tests rely on them.
            TestWorld.SetAccount("{\"id\":\"" + id + "\",\"name\":\"Ann Player\",\"email\":\"ann@mail.test\",\"score\":120," +
                "\"currency\":{\"user_currency\":\"EUR\",\"usd_exchange\":1.1,\"usd_exchange_inverse\":0.91,\"currency_offset\":100}," +
                "\"grants\":[" + grants + "],\"friends\":[" + list + "]}");
        }

        static void Login(string id, string grants = "\"email\",\"user_friends\",\"publish_actions\"", params string[] friends)
        {
            Account(id, grants, friends);
            bool? ok = null;
            // A handler is added on each call and keeps the last result. RunUntil waits for any
            // result, then the login must have succeeded.
            ELVOVEXGameSystem.OnLoginComplete += r => ok = r;
            ELVOVEXGameSystem.Instance.LoginFacebook();
            Assert.True(TestWorld.RunUntil(() => ok != null));
            Assert.True(ok.Value);
        }

        static JObject Post(string path, string body, string type)
        {
            // Blocks on the POST and on reading its body. The path is appended to the player API
            // under the base address current at call time.
            HttpResponseMessage r = Http.PostAsync(Environment.GetEnvironmentVariable("UNITY_WWW_BASE") + "/gameserver/api/private/v1/player/" + path,
                new StringContent(body, Encoding.UTF8, type)).Result;
            // Only the response's "data" object is returned.
            return (JObject)JObject.Parse(r.Content.ReadAsStringAsync().Result)["data"];
        }

        /// <summary>Stores a player on the game server; levels are "number:score" entries.</summary>
        static void Seed(string id, int plays, int spent, int gems, params string[] levels)
        {
            // Each "number:score" entry becomes a two-star level. As in Account, the values are
            // inserted raw into the JSON.
            string lv = string.Join(",", levels.Select(l => l.Split(':')).Select(l => "{\"number\":" + l[0] + ",\"score\":" + l[1] + ",\"star\":2}"));
            // The update stores the gem count and the two counters the conflict rules compare:
            // spent gems and play count.
            Post(id + "/update", "{\"name\":\"P " + id + "\",\"boost\":{\"game_gems\":" + gems + ",\"consume_gems\":" + spent + ",\"game_play_counter\":" + plays + "},\"levels\":[" + lv + "]}", "application/json");
        }

        static JObject ServerPlayer(string id) => Post("login", "social_id=" + id, "application/x-www-form-urlencoded");
        /// <summary>
        /// Reads a level's score from the server copy, or -1 when the server has no such level.
        /// Tests use -1 to show nothing was pushed.
        /// </summary>
        static int ServerScore(string id, int level) => ServerPlayer(id)["levels"].Where(x => (int)x["number"] == level).Select(x => (int)x["score"]).DefaultIfEmpty(-1).First();

        static void Local(int plays, int spent, int gems, params int[] scores)
        {
            ELVOVEXGameData.ELVOVEXMatchFruitData d = Data.matchFruitData;
            d.game_play_counter = plays; d.comsume_gems = spent; d.game_gems = gems;
            // Scores are given from level 1 upward, so scores[0] is level 1 with one star. Local
            // levels beyond the given ones are left as they are.
            for (int i = 0; i < scores.Length; i++) d._dictionary_LevelSelect[i + 1] = new Dictionary<string, int> { { "score", scores[i] }, { "star", 1 } };
        }

        /// <summary>
        /// Throws if the level has no local entry.
        /// </summary>
        static int LocalScore(int level) => Data.matchFruitData._dictionary_LevelSelect[level]["score"];

        // ---------------------------------------------------------------- login and logout

        [Fact]
        public void LoginAndLogoutFromTheSettingsButtonStoreAndClearTheProfile()
        {
            // Reset returns the directory this test searches for cached profile pictures.
            string dir = TestWorld.Reset();
            string id = NewId();
            Account(id);
            Text label = Ui<Text>("Label");
            RectTransform button = Ui("Button"), loginButton = Ui("LoginButton");
            // The settings panel's button toggles. While logged out a press logs in; the next
            // press logs out. The label shows the action the press will take.
            ELVOVEXFacebookLogout panel = Build<ELVOVEXFacebookLogout>("Logout", null, "panel_logout_from_facebook", Ui("Panel"), "_text_button_logout", label);
            Build<ELVOVEXFacebookController>("Home", null, "buttonLogin", loginButton);
            Assert.Equal("Login", label.text);

            panel.LogoutFacebook(button);
            TestWorld.Run(0.7f);
            // At 0.7 s the login has completed, but the blocker still holds input until the
            // profile is read.
            Assert.True(Busy);
            Assert.True(ELVOVEXGameSystem.Instance.facebookService.IsUserLogin());
            Assert.Equal("", Data.User_ID); // the profile is read a second after login
            // By 2.2 s in total the profile is stored, the blocker is off, the home login button
            // is hidden and a login date is saved. The picture URL is built from the account id.
            TestWorld.Run(1.5f);
            Assert.False(Busy);
            Assert.Equal(new[] { id, "Ann Player", "ann@mail.test", "http://graph.facebook.com/" + id + "/picture?type=large" },
                new[] { Data.User_ID, Data.User_Name, Data.User_Email, Data.User_ProfileURL });
            Assert.Equal("Logout", label.text);
            Assert.False(loginButton.gameObject.activeSelf);
            Assert.NotEqual("", PlayerPrefs.GetString("MF_FB_LOGIN_DATE", ""));

            // A one-byte picture file for this account lets the test see logout delete every
            // FBProfile_ file.
            File.WriteAllBytes(Path.Combine(dir, "FBProfile_" + id + ".png"), new byte[] { 1 });
            bool loggedOut = false;
            ELVOVEXGameSystem.OnLogoutComplete += () => loggedOut = true;
            panel.LogoutFacebook(button);
            TestWorld.Run(0.5f);
            Assert.True(loggedOut);
            Assert.False(ELVOVEXGameSystem.Instance.facebookService.IsUserLogin());
            Assert.Equal("Login", label.text);
            Assert.Empty(Directory.GetFiles(dir, "FBProfile_*"));
            // Logout also removes the login date stored at login.
            Assert.False(PlayerPrefs.HasKey("MF_FB_LOGIN_DATE"));
            Assert.False(Busy);
        }

        [Fact]
        public void RefusedLoginReportsFailureAndOfflineLoginShowsNoInternet()
        {
            TestWorld.Reset();
            bool? ok = null;
            ELVOVEXGameSystem.OnLoginComplete += r => ok = r;
            GUIEvents events = new GameObject("Events").AddComponent<GUIEvents>();
            events.FaceBookLogin(); // no account on the device
            Assert.True(Busy);
            // With no account, the login reports false and releases the blocker.
            Assert.True(TestWorld.RunUntil(() => ok != null));
            Assert.False(ok.Value);
            Assert.False(Busy);

            ok = null;
            // Offline, no login result arrives within a second, the blocker stays off and the
            // NoInternet dialog opens.
            Application.SetInternetReachability(NetworkReachability.NotReachable);
            events.FaceBookLogin();
            TestWorld.Run(1f);
            Assert.Null(ok);
            Assert.False(Busy);
            Assert.True(TestWorld.Find(Dialogs + "NoInternet").activeSelf);
        }

        // ---------------------------------------------------------------- server sync

        [Fact]
        public void AfterLoginTheServerPlayerIsPulledAndModifiedLevelsArePushed()
        {
            TestWorld.Reset();
            string id = NewId();
            // The server copy has more plays (9 against 2) and more spent gems (40 against 5), so
            // the pull takes it. Gems 33 and scores 900 and 700 replace local 12 and 100.
            Seed(id, 9, 40, 33, "1:900", "2:700");
            Local(2, 5, 12, 100);
            Login(id);
            bool? done = null;
            ELVOVEXDataServerService.onCompleted += () => done = true;
            ELVOVEXDataServerService.onFialed += () => done = false;
            // The pull follows a login. Both outcome events are recorded, and the test waits for
            // either.
            Data.dataServerService.PullDataFromServer();
            Assert.True(TestWorld.RunUntil(() => done != null));
            Assert.True(done.Value);
            Assert.Equal(new[] { 33, 900, 700 }, new[] { Data.matchFruitData.game_gems, LocalScore(1), LocalScore(2) });
            // Replacing the data and loading it back shows the pulled copy was saved, not only
            // held in memory.
            Data.matchFruitData = new ELVOVEXGameData.ELVOVEXMatchFruitData();
            Data.saveLoadData.Load();
            Assert.Equal(33, Data.matchFruitData.game_gems);

            Data.matchFruitData._dictionary_LevelSelect[3] = new Dictionary<string, int> { { "score", 450 }, { "star", 1 } };
            // Marking level 3 queues it. Saving while logged in pushes the queue, and the list
            // empties once the push is done, after which the server reports 450.
            Data.SetToListLevelModify(3);
            Data.saveLoadData.Save();
            Assert.True(TestWorld.RunUntil(() => Data.List_Level_Modify.Count == 0));
            Assert.Equal(450, ServerScore(id, 3));
        }

        /// <summary>
        /// Traced cases. The server wins with both more plays and more spent gems (9 and 40 against
        /// 2 and 5). Local wins when it leads in both or ties (4 and 40 each). When plays and
        /// spending disagree (local 9 plays but 5 spent, server 2 and 40), the conflict dialog
        /// decides: Ok takes the server copy, Close keeps the local one.
        /// </summary>
        [Theory]
        [InlineData(2, 5, 9, 40, null, true)]      // server played more and spent more
        [InlineData(9, 40, 2, 5, null, false)]     // local played more and spent more: pushed
        [InlineData(4, 40, 4, 40, null, false)]    // a tie goes to local
        [InlineData(9, 5, 2, 40, "Ok", true)]      // conflict: the player takes the server copy
        [InlineData(9, 5, 2, 40, "Close", false)]  // conflict: the player keeps the local copy
        public void ServerConflictRule(int localPlays, int localSpent, int serverPlays, int serverSpent, string button, bool serverWins)
        {
            TestWorld.Reset();
            string id = NewId();
            Seed(id, serverPlays, serverSpent, 33, "1:900");
            Local(localPlays, localSpent, 12, 111, 222);
            Login(id);
            bool pulled = false;
            ELVOVEXDataServerService.onCompleted += () => pulled = true;
            Data.dataServerService.PullDataFromServer();
            Assert.True(TestWorld.RunUntil(() => pulled));
            if (button != null)
            {
                // During a conflict, local gems stay at 12 until the player chooses.
                Assert.Equal(12, Data.matchFruitData.game_gems);
                TestWorld.Click(Dialogs + "CloudConflict/Image/" + button);
                TestWorld.Run(0.5f);
            }
            Assert.True(TestWorld.RunUntil(() => Data.List_Level_Modify.Count == 0)); // pushed
            // The chosen copy ends up on both sides. If the server wins, local takes 33 and 900;
            // otherwise the server takes 12 and 111, plus the local-only level 2 score of 222.
            Assert.Equal(serverWins ? 33 : 12, Data.matchFruitData.game_gems);
            Assert.Equal(serverWins ? 900 : 111, LocalScore(1));
            Assert.Equal(serverWins ? 33 : 12, (int)ServerPlayer(id)["boost"]["game_gems"]);
            Assert.Equal(serverWins ? 900 : 111, ServerScore(id, 1));
            if (!serverWins) Assert.Equal(222, ServerScore(id, 2));
        }

        [Fact]
        public void ServerCallbacksOfTheGameSystemGiveNewAccountsTheConfiguredGemsPlusBonus()
        {
            TestWorld.Reset();
            ELVOVEXGameSystem gs = ELVOVEXGameSystem.Instance;
            bool config = false;
            // The application configuration is loaded first; its connection must report success
            // before the callbacks run.
            Fenvivan.AppConfiguration.ELVOVEXAppConfigurationConnection.OnConnectingComplete += r => config = r;
            gs.appConfigConnection.StartConnection();
            Assert.True(TestWorld.RunUntil(() => config));
            // gemBonus is a static value the callbacks add to the gems.
            ELVOVEXBatchService.gemBonus = 4;
            Local(3, 3, 12, 100);
            // For an id the server does not know, the new-user callback replaces local progress.
            // Gems become the configured 15 plus the bonus of 4, which is 19, and local levels are
            // cleared.
            gs.serverParsingService.GetPlayerData(NewId(), "New", "new@mail.test", gs.GetDataFromServerForNewUserCallBcak);
            Assert.True(TestWorld.RunUntil(() => Data.matchFruitData.game_gems != 12));
            Assert.Equal(15 + 4, Data.matchFruitData.game_gems);
            Assert.Empty(Data.matchFruitData._dictionary_LevelSelect);

            string known = NewId();
            Seed(known, 9, 40, 33, "1:900");
            ELVOVEXBatchService.gemBonus = 2;
            gs.serverParsingService.GetPlayerData(known, "Old", "old@mail.test", gs.GetDataFromServerCallBack);
            // For a known player, the server's 33 gems plus a bonus of 2 give 35, level 1 takes
            // the server's 900, and the bonus is reset to 0.
            Assert.True(TestWorld.RunUntil(() => Data.matchFruitData.game_gems == 35));
            Assert.Equal(900, LocalScore(1));
            Assert.Equal(0, ELVOVEXBatchService.gemBonus);
        }

        [Fact]
        public void SyncSendsNothingOfflineOrLoggedOutAndKeepsPendingLevelsWhenThePushFails()
        {
            TestWorld.Reset();
            string id = NewId();
            Login(id);
            // Level 1 with score 300 is queued as modified before any sync.
            Local(1, 1, 12, 300);
            Data.SetToListLevelModify(1);
            int failed = 0;
            ELVOVEXDataServerService.onFialed += () => failed++;

            // Offline, saving pushes nothing and the pull raises one failure, so the server still
            // has no level 1.
            Application.SetInternetReachability(NetworkReachability.NotReachable);
            Data.saveLoadData.Save();
            Data.dataServerService.PullDataFromServer();
            TestWorld.Run(1f);
            Application.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
            Assert.Equal(1, failed);
            Assert.Equal(-1, ServerScore(id, 1));

            string server = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
            // With the base pointing at an address where no server answers, the push fails. The
            // finally block restores the base so later helper calls reach the server.
            Environment.SetEnvironmentVariable("UNITY_WWW_BASE", TestWorld.UnusedAddress());
            try
            {
                Data.saveLoadData.Save();
                // The always-false condition makes RunUntil simply run for two seconds.
                TestWorld.RunUntil(() => false, 2f); // the push is refused
            }
            finally { Environment.SetEnvironmentVariable("UNITY_WWW_BASE", server); }
            // A failed push leaves level 1 queued.
            Assert.Equal(new List<int> { 1 }, Data.List_Level_Modify);

            // Logged out, the pull fails again (count 2), and saving neither pushes nor drops the
            // queued level.
            ELVOVEXGameSystem.Instance.LogoutFacebook();
            Data.saveLoadData.Save();
            Data.dataServerService.PullDataFromServer();
            TestWorld.Run(1f);
            Assert.Equal(2, failed);
            Assert.Equal(-1, ServerScore(id, 1));
            Assert.Equal(new List<int> { 1 }, Data.List_Level_Modify);
        }

        // ---------------------------------------------------------------- cloud save

        static string Cloud(int plays, int spent, int gems, int score)
        {
            // The snapshot goes in a playgames folder under persistent data, and the environment
            // variable set here names that folder. The no-sign-in case clears the same variable.
            string dir = Path.Combine(Application.persistentDataPath, "playgames");
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("PLAYGAMES_STANDIN_DIR", dir);
            ELVOVEXGameData.ELVOVEXMatchFruitData d = new ELVOVEXGameData.ELVOVEXMatchFruitData
            {
                game_play_counter = plays, comsume_gems = spent, game_gems = gems,
                _dictionary_Boosts = new Dictionary<BoostType, int> { { BoostType.Bomb, 2 } },
                _dictionary_LevelSelect = new Dictionary<int, Dictionary<string, int>> { { 1, new Dictionary<string, int> { { "score", score }, { "star", 3 } } } }
            };
            // The snapshot is written with BinaryFormatter under KEY_CLOUD_DATA. It carries two
            // bombs and a three-star level 1.
            using (FileStream f = File.Create(Path.Combine(dir, ELVOVEXGameData.KEY_CLOUD_DATA)))
                new BinaryFormatter().Serialize(f, d);
            return dir;
        }

        [Fact]
        public void CloudInitializeSignsInAndTakesTheStoredSnapshot()
        {
            TestWorld.Reset();
            // The cloud copy has 7 plays and 20 spent against local 1 and 0, so it wins. Gems are
            // 44 plus the bonus of 3, which is 47, the play count is 7, level 1 scores 800, and
            // there are two bombs.
            Cloud(7, 20, 44, 800);
            Local(1, 0, 10, 50);
            ELVOVEXBatchService.gemBonus = 3;
            bool finished = false;
            SMPMFCloudService._onCloudFinishAction += () => finished = true;
            Data.cloudService.Initialize();
            Assert.True(TestWorld.RunUntil(() => finished));
            Assert.Equal(new[] { 47, 7, 800, 2 }, new[] { Data.matchFruitData.game_gems, Data.matchFruitData.game_play_counter, LocalScore(1), Data.matchFruitData._dictionary_Boosts[BoostType.Bomb] });
            // Level 1 taken from the cloud is queued for the server.
            Assert.Contains(1, Data.List_Level_Modify);
            // Reloading shows the restored data was saved.
            Data.matchFruitData = new ELVOVEXGameData.ELVOVEXMatchFruitData();
            Data.saveLoadData.Load();
            Assert.Equal(47, Data.matchFruitData.game_gems);
        }

        [Theory]
        [InlineData("timed out before")]
        [InlineData("no sign-in")]
        [InlineData("no snapshot")]
        [InlineData("no answer")]
        [InlineData("corrupt snapshot")]
        public void CloudKeepsLocalProgressAndReportsTheEnd(string situation)
        {
            TestWorld.Reset();
            string dir = Cloud(7, 20, 44, 800);
            // In every situation below, local gems of 10 and a level 1 score of 50 must survive.
            if (situation == "corrupt snapshot") File.WriteAllText(Path.Combine(dir, ELVOVEXGameData.KEY_CLOUD_DATA), "not a snapshot");
            if (situation == "no sign-in") Environment.SetEnvironmentVariable("PLAYGAMES_STANDIN_DIR", null);
            if (situation == "no snapshot") File.Delete(Path.Combine(dir, ELVOVEXGameData.KEY_CLOUD_DATA));
            // This situation sets the data's flag that a cloud timeout already happened.
            if (situation == "timed out before") Data.isIcloud_Time_out = true;
            if (situation == "no answer") Application.SetInternetReachability(NetworkReachability.NotReachable);
            Local(1, 0, 10, 50);
            bool finished = false, timedOut = false;
            SMPMFCloudService._onCloudFinishAction += () => finished = true;
            SMPMFCloudService._onCloudTimeOut += () => timedOut = true;
            Data.cloudService.Initialize();
            // Except with no answer, the finish event has fired by 14.5 s. With no answer, the
            // timeout and finish events both fire between 14.5 and 15.5 s.
            TestWorld.Run(14.5f);
            Assert.Equal(situation != "no answer", finished);
            TestWorld.Run(1f);
            Assert.True(finished);
            Assert.Equal(situation == "no answer", timedOut);
            Assert.Equal(new[] { 10, 50 }, new[] { Data.matchFruitData.game_gems, LocalScore(1) });
        }

        [Fact]
        public void CloudConflictDialogOnIOSKeepsLocalProgressOnClose()
        {
            TestWorld.Reset();
            Local(1, 0, 10, 50);
            ELVOVEXCloudiOSStrategy ios = new ELVOVEXCloudiOSStrategy();
            // The iOS strategy is built directly, with the shared resolve rule and a cloud copy
            // holding 44 gems.
            ios.SetConflictResolverStrategy(new SMPMFCloudResolveStrategy());
            ios._cloudData = new ELVOVEXGameData.ELVOVEXMatchFruitData { game_gems = 44 };
            bool local = false;
            ios.GetAwareDelegate().DetectConflictAndResolvedByTakingLocalData += () => local = true;
            ios.ShowDataConflictDialog();
            TestWorld.Run(1f);
            // Close on the conflict dialog raises the local-data event and leaves local gems at
            // 10.
            TestWorld.Click(Dialogs + "CloudConflict/Image/Close");
            TestWorld.Run(1f);
            Assert.True(local);
            Assert.Equal(10, Data.matchFruitData.game_gems);
        }

        /// <summary>
        /// Plays are compared first, spent gems second. 5 against 3 plays with 9 against 4 spent is
        /// local; 5 against 3 with 2 against 4 is a conflict. 3 against 5 with 4 and 4 spent is
        /// cloud; 3 against 5 with 4 against 2 is a conflict. All equal is local. Equal plays with
        /// 3 against 4 spent is cloud.
        /// </summary>
        [Theory]
        [InlineData(5, 9, 3, 4, ELVOVEXCloudConstant.CloudConflictResult.LOCAL_DATA_BIGGER)]
        [InlineData(5, 2, 3, 4, ELVOVEXCloudConstant.CloudConflictResult.CONFLICT_LOCAL_CLOUD)]
        [InlineData(3, 4, 5, 4, ELVOVEXCloudConstant.CloudConflictResult.CLOUD_DATA_BIGGER)]
        [InlineData(3, 4, 5, 2, ELVOVEXCloudConstant.CloudConflictResult.CONFLICT_LOCAL_CLOUD)]
        [InlineData(4, 4, 4, 4, ELVOVEXCloudConstant.CloudConflictResult.LOCAL_DATA_BIGGER)]
        [InlineData(4, 3, 4, 4, ELVOVEXCloudConstant.CloudConflictResult.CLOUD_DATA_BIGGER)]
        public void CloudConflictComparesPlayCountThenSpentGems(int plays, int spent, int cloudPlays, int cloudSpent, ELVOVEXCloudConstant.CloudConflictResult expected)
        {
            TestWorld.Reset();
            Local(plays, spent, 10);
            SMPMFCloudResolveStrategy rule = new SMPMFCloudResolveStrategy();
            Assert.Equal(expected, rule.FindConflict(new ELVOVEXGameData.ELVOVEXMatchFruitData { game_play_counter = cloudPlays, comsume_gems = cloudSpent }));
            // A missing cloud copy counts as local data bigger.
            Assert.Equal(ELVOVEXCloudConstant.CloudConflictResult.LOCAL_DATA_BIGGER, rule.FindConflict(null));
        }

        // ---------------------------------------------------------------- friends and leaderboard

        class MapScene
        {
            /// <summary>
            /// Parents of the avatar groups, the online list rows and the offline panel rows.
            /// </summary>
            public Transform Avatars, Rows, Offline;
            public ELVOVEXMapFriendsScoreList List;
            public LevelManager Level;
            public Button Me;
            public Text Facebook;

            public string[] RowTexts(Transform parent)
            {
                // Inactive rows are skipped. Each row reads as "rank name score".
                return parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<ELVOVEXMapFriendsScoreItem>())
                    .Select(i => i._textNo.text + " " + i._textName.text + " " + i._textScore.text).ToArray();
            }
        }

        /// <summary>The map scene's parts: five levels, the friends' avatars and the level's score list.</summary>
        static MapScene BuildMap()
        {
            // TestWorld resets plain static values only: the friend list and the score cache are collections.
            ELVOVEXMapFacebookUsers.facebookUserList.Clear();
            ClearStatic(typeof(ELVOVEXMapFriendsScoreList), "listTopScore");
            MapScene s = new MapScene();
            RectTransform map = Ui("Map");
            map.gameObject.AddComponent<LevelsMap>();
            for (int n = 1; n <= 5; n++)
            {
                MapLevel level = Ui<MapLevel>("Level" + n, map);
                level.Number = n;
                level.buttonLevel = Ui("Button", level.transform).gameObject;
                // Level n's button sits at (n, 2n); the friends test reads avatar positions
                // against these points.
                level.buttonLevel.transform.position = new Vector3(n, 2 * n, 0);
            }
            RectTransform group = Ui("AvatarGroup"), online = Ui("Online");
            // The avatar item template gets four picture slots; the online profile gets one
            // picture too.
            RectTransform[] slots = Enumerable.Range(0, 4).Select(i => Ui("Slot" + i, group)).ToArray();
            foreach (RectTransform slot in slots.Concat(new[] { online })) Ui<Image>("Picture", slot);
            ELVOVEXMapFriendUserItem item = group.gameObject.AddComponent<ELVOVEXMapFriendUserItem>();
            Set(item, "profileTrans", slots);
            // The item template, the avatar parent, and the offline and online profiles are wired
            // into the map's friend users component.
            Build<ELVOVEXMapFacebookUsers>("FacebookUsers", null, "_userItemPrefab", item, "_content", s.Avatars = Ui("Avatars"), "_userProfileOffline", Ui("OfflineProfile").gameObject, "_userProfileOnline", online.gameObject);

            s.Level = new GameObject("LevelManager").AddComponent<LevelManager>();
            ELVOVEXMapFriendsScoreItem row = Ui<ELVOVEXMapFriendsScoreItem>("ScoreItem");
            row._profileImage = Ui<Image>("Picture", row.transform);
            row._textNo = Ui<Text>("No", row.transform); row._textName = Ui<Text>("Name", row.transform); row._textScore = Ui<Text>("Score", row.transform);
            RectTransform scroll = Ui("Scroll");
            scroll.sizeDelta = new Vector2(200, 100);
            GridLayoutGroup grid = Ui<GridLayoutGroup>("Rows", scroll);
            grid.spacing = new Vector2(10, 0); // cells of 100 x 100 in columns of two
            grid.constraintCount = 2;
            s.Rows = grid.transform;
            // The list is wired to the row template, grid, scroll rect, the Me button, both panels
            // and the loading and social texts.
            s.List = Build<ELVOVEXMapFriendsScoreList>("ScoreList", null, "content", (RectTransform)s.Rows, "scoreItemPrefab", row, "grid", grid,
                "scrollRect", scroll.gameObject.AddComponent<ScrollRect>(), "buttonMe", s.Me = Ui<Button>("Me", scroll), "onlinePanel", Ui("OnlinePanel").gameObject,
                "offlinePanel", (s.Offline = Ui("OfflinePanel")).gameObject, "textLoading", Ui<Text>("Loading", scroll), "textFacebook", s.Facebook = Ui<Text>("Facebook", scroll));
            return s;
        }

        [Fact]
        public void FriendsAppearOnTheMapAndInTheLevelScoreListAfterLogin()
        {
            TestWorld.Reset();
            string id = NewId();
            // Friends a and b top out at level 2, c at level 5 and d at level 1. Their level 1
            // scores are 900, 800, 700 and 100.
            Seed(id + "a", 1, 1, 1, "1:900", "2:10");
            Seed(id + "b", 1, 1, 1, "1:800", "2:10");
            Seed(id + "c", 1, 1, 1, "1:700", "2:1", "3:1", "4:1", "5:1");
            Seed(id + "d", 1, 1, 1, "1:100");
            Local(1, 1, 10, 50);
            MapScene s = BuildMap();
            s.List.Initialize();
            TestWorld.Run(0.2f);
            // Before login, only the player's own row shows, in the offline panel, under the name
            // User.
            Assert.Equal(new[] { "1 User 50" }, s.RowTexts(s.Offline));

            Login(id, "\"email\",\"user_friends\"", id + "a:Bob:1", id + "b:Christopher Long:1", id + "c:Dee:1", id + "d:Eve:1");
            // Waits for all five rows and three avatar groups.
            Assert.True(TestWorld.RunUntil(() => s.RowTexts(s.Rows).Length == 5 && s.Avatars.childCount == 3));
            // Level 1 rows sort by score, and the player's local 50 joins them last. Names longer
            // than nine characters are cut to nine plus a dot.
            Assert.Equal(new[] { "1 Bob 900", "2 Christoph. 800", "3 Dee 700", "4 Eve 100", "5 Ann Playe. 50" }, s.RowTexts(s.Rows));
            // Beside the level after each friend's top level (the last level for a friend at the top), one group per level.
            Transform[] groups = s.Avatars.Cast<Transform>().OrderBy(t => t.position.x).ToArray();
            // d tops level 1, so its group is by level 2 at (2, 4). a and b top level 2, so they
            // share level 3 at (3, 6). c is at the last level, so it stays at (5, 10). Each group
            // is offset 0.45 in x.
            Assert.Equal(new[] { "2.45,4:1", "3.45,6:2", "5.45,10:1" },
                groups.Select(t => Math.Round(t.position.x, 2) + "," + t.position.y + ":" + t.Cast<Transform>().Count(c => c.gameObject.activeSelf)).ToArray());

            // The list scrolls to the player, alone in the third column, and its buttons to the top and back.
            TestWorld.Run(0.5f);
            Assert.True(s.Me.gameObject.activeSelf);
            // Expected content width and offset once the list has scrolled to the player.
            Assert.Equal(330f, ((RectTransform)s.Rows).sizeDelta.x, 1);
            Assert.Equal(-110f, ((RectTransform)s.Rows).anchoredPosition.x, 1);
            // GotoTopRank slides the content back to 0 and GotoMe returns it to -110, each within
            // 0.8 s.
            s.List.GotoTopRank(Ui("Top"));
            TestWorld.Run(0.8f);
            Assert.Equal(0f, ((RectTransform)s.Rows).anchoredPosition.x, 1);
            s.List.GotoMe((RectTransform)s.Me.transform);
            TestWorld.Run(0.8f);
            Assert.Equal(-110f, ((RectTransform)s.Rows).anchoredPosition.x, 1);

            // A group of two fans out when pressed and folds back.
            RectTransform second = (RectTransform)groups[1].GetChild(1);
            // The added button lets ExtendImage show that pressing is disabled while the group is
            // fanned out.
            Button press = groups[1].gameObject.AddComponent<Button>();
            groups[1].GetComponent<ELVOVEXMapFriendUserItem>().ExtendImage(press);
            TestWorld.Run(1f);
            // One second in, the button is off and the second picture sits at (69, 0). Two seconds
            // later it is back at (5, 5) and the button works again.
            Assert.False(press.interactable);
            Assert.Equal(new Vector2(69, 0), second.anchoredPosition);
            TestWorld.Run(2f);
            Assert.True(press.interactable);
            Assert.Equal(new Vector2(5, 5), second.anchoredPosition);
        }

        [Fact]
        public void ScoreListKeepsTheLastFiveLevelsAndAsksForTheFriendsPermission()
        {
            TestWorld.Reset();
            string id = NewId();
            // Friend a scores ten times the level on levels 1 to 6; the player has score 1 on
            // each.
            Seed(id + "a", 1, 1, 1, "1:10", "2:20", "3:30", "4:40", "5:50", "6:60");
            Local(1, 1, 10, 1, 1, 1, 1, 1, 1);
            MapScene s = BuildMap();
            s.List.Initialize();
            // Without user_friends, the rebuilt list shows only the player offline and asks for
            // that permission.
            Login(id, "\"email\"", id + "a:Bob:1");
            Assert.True(TestWorld.RunUntil(() => s.RowTexts(s.Rows).Length == 1)); // the login's own list request answered
            s.List.Initialize();
            TestWorld.Run(0.1f);
            Assert.Equal("See your friends", s.Facebook.text);
            Assert.Equal(new[] { "1 Ann Playe. 1" }, s.RowTexts(s.Offline));

            // The account now grants user_friends, and logging in from the list's button picks the
            // grant up.
            Account(id, "\"email\",\"user_friends\"", id + "a:Bob:1"); // this time the player grants it
            s.List.LoginFacebook(Ui("Login"));
            Assert.True(TestWorld.RunUntil(() => ELVOVEXGameSystem.Instance.facebookService.ContainsPermission("user_friends")));
            TestWorld.Run(0.5f);
            // show sets the current level, rebuilds the list, waits for two rows and returns the
            // top row.
            Func<int, string> show = level =>
            {
                s.Level.currentLevel = level;
                s.List.Initialize();
                TestWorld.Run(0.05f);
                Assert.True(TestWorld.RunUntil(() => s.RowTexts(s.Rows).Length == 2));
                return s.RowTexts(s.Rows)[0];
            };
            // Levels 2 to 6 are each fetched, so Bob's score is ten times the level.
            for (int level = 2; level <= 6; level++) Assert.Equal("1 Bob " + level * 10, show(level));
            // The server scores change to 11 and 21; only levels that are not cached see the
            // change.
            Seed(id + "a", 1, 1, 1, "1:11", "2:21");
            Assert.Equal("1 Bob 20", show(2)); // still cached
            // Level 1 was cached first, so it was dropped when level 6 made six cached levels.
            Assert.Equal("1 Bob 11", show(1)); // dropped as the sixth level came in

            // A request that fails ends the loading text and frees the buttons.
            Environment.SetEnvironmentVariable("UNITY_WWW_BASE", TestWorld.UnusedAddress());
            // The base now points where no server answers, and level 7 is not cached, so its
            // request fails.
            s.Level.currentLevel = 7;
            s.List.Initialize();
            Assert.True(TestWorld.RunUntil(() => !TestWorld.Find("Scroll/Loading").activeSelf, 5f));
            RectTransform top = Ui("Top");
            s.List.GotoTopRank(top);
            // The top button animates, which shows the list accepts input again.
            Assert.True(LeanTween.isTweening(top.gameObject));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LeaderboardAsksForPublishPermissionThenRanksFriendsWithCrowns(bool yes)
        {
            TestWorld.Reset();
            // Three friends with scores 300, 50 and 900, plus the player's own account score of
            // 120.
            Login(NewId(), "\"email\",\"user_friends\",\"publish_actions\"", "f1:Bob:300", "f2:Cyd:50", "f3:Dee Has A Very Long Given Name:900");
            // Sets the answer the publish permission dialog receives.
            DialogManager.StandInAnswer = yes;
            ELVOVEXFacebookLeaderboardItem item = Ui<ELVOVEXFacebookLeaderboardItem>("Row");
            item.sp_img = Ui<Image>("Picture", item.transform);
            Image[] crowns = Enumerable.Range(1, 3).Select(i => Ui<Image>("Crown" + i, item.sp_img.transform)).ToArray();
            Set(item.sp_img.gameObject.AddComponent<ELVOVEXCrown>(), "crown", crowns);
            item.rank_num_text = Ui<Text>("Rank", item.transform); item.name_text = Ui<Text>("Name", item.transform); item.score_text = Ui<Text>("Score", item.transform);
            GridLayoutGroup grid = Ui<GridLayoutGroup>("Board");
            int backs = 0;
            // Pressing back on this screen should call this callback, counted in backs.
            ELVOVEXGameSystem.Instance._navigator.SetGameStateWithCallBack(ELVOVEXNavigator.GameState.MAP, () => backs++);
            Build<ELVOVEXFacebookLeaderboard>("Leaderboard", null, "item_prefab", item, "layout_group", grid, "back_button", Ui("Back"));
            // Waits up to three seconds for four rows; after No, none come.
            TestWorld.RunUntil(() => grid.transform.childCount == 4, 3f);
            ELVOVEXFacebookLeaderboardItem[] rows = grid.GetComponentsInChildren<ELVOVEXFacebookLeaderboardItem>();
            if (!yes)
            {
                // After "No" the navigator is no longer busy: back works.
                Assert.Empty(rows);
                TestWorld.PressBack();
                Assert.Equal(1, backs);
                return;
            }
            // Rows are ranked by score: 900, 300, 120, 50. The long name is cut and followed by "
            // ... ".
            Assert.Equal(new[] { "#1 Dee Has A Very Long  ... 900  \tLEVELS", "#2 Bob 300  \tLEVELS", "#3 Ann Player 120  \tLEVELS", "#4 Cyd 50  \tLEVELS" },
                rows.Select(r => r.rank_num_text.text + " " + r.name_text.text + " " + r.score_text.text).ToArray());
            // Crowns by rank: crown one for rank 1, crown two for rank 2, crown three for rank 3,
            // none for rank 4.
            Assert.Equal(new[] { "100", "010", "001", "000" },
                rows.Select(r => string.Concat(r.sp_img.transform.Cast<Transform>().Select(c => c.gameObject.activeSelf ? "1" : "0"))).ToArray());
        }

        // ---------------------------------------------------------------- prices and share

        [Fact]
        public void PricesInTheAccountCurrencyAndShareLink()
        {
            TestWorld.Reset();
            ELVOVEXFacebookExchangeCurrency prices = new GameObject("Prices").AddComponent<ELVOVEXFacebookExchangeCurrency>();
            prices.Initialize(); // logged out: nothing is asked
            TestWorld.Run(0.5f);
            // A price not yet loaded reads "?", as does an unknown product id.
            Assert.Equal("?", prices.GetPriceByName("com.fenvivan.matchfruit.gempack1"));
            Login(NewId());
            prices.Initialize();
            // After login, prices arrive in the account's currency, EUR.
            Assert.True(TestWorld.RunUntil(() => prices.GetPriceByName("com.fenvivan.matchfruit.gempack1") != "?"));
            Assert.Equal(0.9f + "EUR", prices.GetPriceByName("com.fenvivan.matchfruit.gempack1"));
            Assert.Equal(4.54f + "EUR", prices.GetPriceByName("com.fenvivan.matchfruit.gempack2"));
            Assert.Equal("?", prices.GetPriceByName("unknown.pack"));

            // Logged collects log output for 0.5 s; sharing writes a share dialog line carrying
            // the link and a quoted title.
            Assert.Contains("share dialog: http://www.studio.example/app/1word/ \"Triangle\"", Logged(() => new ELVOVEXFacebookShare().ShareLink(), 0.5f));
        }
    }
}
