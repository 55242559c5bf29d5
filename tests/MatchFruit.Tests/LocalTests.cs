/*
 * Checks the game's on-device features through TestWorld. Each test resets the world first, and
 * the world supplies the data folder, player prefs, a web server, a mail log and the frame loop.
 * Progress tests write game data, rebuild the loading scene over the same folder through Restart,
 * and compare what comes back. Version tests seed an installed version number and listen to the
 * static migration event. UI tests assemble small component trees with the Ui and Build helpers,
 * drive them with calls, lifecycle messages or TestWorld.Run, and then read texts, sprites, prefs,
 * scheduled reminders and the last opened URL. Several tests set environment variables before the
 * world reads them, such as the device language, the data path and the web base address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Fenvivan.AppConfiguration;
using Fenvivan.Common;
using Fenvivan.HelpModule;
using Fenvivan.VersionManagerFramework;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MatchFruit.Tests.TestWorld;

namespace MatchFruit.Tests
{
    /// <summary>
    /// Local features: progress file, version migration, settings toggles, texts, rate prompt, help mail,
    /// reminders and the app configuration download.
    /// </summary>
    public class LocalTests
    {
        // ---- helpers ----
        /// <summary>The app started again on the same device: a new world over the same data folder.</summary>
        static void Restart(string dir)
        {
            // Reset clears the whole world. Setting the data path after it points the new world
            // back at the earlier folder, so only what was written to disk carries over.
            TestWorld.Reset();
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        }

        /// <summary>
        /// The progress tests write this path directly, so they can plant a file the loader must
        /// refuse or read text straight back.
        /// </summary>
        static string SaveFile { get { return Application.persistentDataPath + "/MatchFruitData"; } }

        // ---- local progress ----
        [Fact]
        public void Progress_SavedInOneStart_IsLoadedByTheNext()
        {
            // The folder Reset hands out is kept so the second start can be pointed back at it.
            string dir = TestWorld.Reset();
            // Building the loading scene first gives the data the same start a real launch has
            // before any value is changed.
            Scenes.BuildLoading();
            ELVOVEXGameData data = ELVOVEXGameData.Instance;
            data.matchFruitData.game_gems = 42;
            data.matchFruitData.comsume_gems = 7;
            data.matchFruitData.game_play_counter = 3;
            // Level 1 gets 1500 points and 2 stars. This is the only level entry, so after the
            // restart TotalScore is expected to equal its 1500.
            data.matchFruitData._dictionary_LevelSelect[1] = new Dictionary<string, int> { { "score", 1500 }, { "star", 2 } };
            data.SetToListLevelModify(1);
            // Marks level 3's in-game tutorial as no longer available and leaves level 4
            // untouched. After the restart, level 3 reads false and level 4 reads true.
            data.saveLoadData.SaveInGameTutorialWithLevel(3, false);
            // The same boost is saved twice. The later value, 2, replaces the 4 instead of adding
            // to it, as the check after the restart shows.
            data.saveLoadBoostElement.SaveBoost(BoostType.Bomb, 4);
            data.saveLoadBoostElement.SaveBoost(BoostType.Bomb, 2);
            // Everything held in memory is dropped here, so only values that reached the data
            // folder through the calls above can pass the checks.
            Restart(dir);
            Scenes.BuildLoading();
            data = ELVOVEXGameData.Instance;
            // Gems, spent gems and the play counter are compared as one array, so a failure shows
            // all three at once.
            Assert.Equal(new[] { 42, 7, 3 }, new[] { data.matchFruitData.game_gems, data.matchFruitData.comsume_gems, data.matchFruitData.game_play_counter });
            Assert.Equal(1500, data.TotalScore);
            Assert.Equal(2, data.saveLoadBoostElement.GetBoostcount(BoostType.Bomb));
            // Level 1, recorded as modified through SetToListLevelModify, must also survive the
            // restart.
            Assert.Equal(new List<int> { 1 }, data.List_Level_Modify);
            Assert.False(data.saveLoadData.LoadInGameTutorialAvailableWithLevel(3));
            Assert.True(data.saveLoadData.LoadInGameTutorialAvailableWithLevel(4));
        }

        [Fact]
        public void Progress_MissingFileIsANewPlayer_ForeignFileIsRefused()
        {
            TestWorld.Reset();
            ELVOVEXGameData data = ELVOVEXGameData.Instance;
            data.matchFruitData.game_play_counter = 2;
            // A fresh world has no save file, so the data reports itself as a new player.
            Assert.True(data.saveLoadData.IsNewLocalData);
            // Loading with no file sets the gems to DEFAULT_GEM and leaves boosts at 0, but keeps
            // the play counter set just before at 2.
            data.saveLoadData.Load();
            Assert.Equal(ELVOVEXGameData.DEFAULT_GEM, data.matchFruitData.game_gems);
            Assert.Equal(2, data.matchFruitData.game_play_counter);
            Assert.Equal(0, data.saveLoadBoostElement.GetBoostcount(BoostType.Bomb));
            // A file holding a serialized list instead of the game's data must make Load throw
            // SerializationException.
            using (FileStream file = File.Create(SaveFile)) new BinaryFormatter().Serialize(file, new List<int> { 999 });
            Assert.Throws<SerializationException>(() => data.saveLoadData.Load());
            // The failed load leaves the gem value unchanged, so a foreign file does not wipe the
            // defaults.
            Assert.Equal(ELVOVEXGameData.DEFAULT_GEM, data.matchFruitData.game_gems);
            // Text beyond ASCII comes back as it was written.
            ELVOVEXBinaryDataHelper.WriteBinaryData(SaveFile, "{\"name\":\"Zoë 李\"}");
            Assert.Equal("{\"name\":\"Zoë 李\"}", ELVOVEXBinaryDataHelper.LoadFromBinaryToString(SaveFile));
        }

        // ---- version migration ----
        [Theory]
        [InlineData(100, STATEVERSION.VERSION_100)]
        [InlineData(200, STATEVERSION.VERSION_200)]
        [InlineData(210, STATEVERSION.VERSION_210)]
        [InlineData(300, STATEVERSION.VERSION_300)]
        public void Start_MigratesAnOldInstallTo400(int installed, STATEVERSION state)
        {
            // Each case seeds an older installed version and lets the loading scene run the
            // upgrade to 400.
            TestWorld.Reset();
            ELVOVEXVersionManager vm = new ELVOVEXVersionManager();
            vm.Initialize();
            // Writes the version number that the loading scene reads as the previous install.
            vm.CreateOrUpdateVersionNumber(installed);
            List<bool> migrated = new List<bool>();
            // OnCompletedMigration is static, so the list also collects what the loading scene's
            // own manager reports.
            ELVOVEXVersionManager.OnCompletedMigration += migrated.Add;
            // Logged captures the log output while the loading scene runs. The migration is
            // expected to write a line naming both versions, e.g. V210 To Unity V400 for the 210
            // case.
            string log = Logged(Scenes.BuildLoading);
            Assert.Contains("V" + installed + " To Unity V400", log);
            // A single true means exactly one migration ran and reported success.
            Assert.Equal(new List<bool> { true }, migrated);
            Assert.Equal(400, vm.GetInstalledVersion());
            // The game system keeps the old number and maps it to a STATEVERSION, e.g. 210 to
            // VERSION_210.
            Assert.Equal(installed, ELVOVEXGameSystem.Instance._old_Version);
            Assert.Equal(state, ELVOVEXGameSystem.Instance._versionController._stateVersion);
        }

        /// <summary>
        /// Counts calls to DidInstallVerified. The test below expects one call only when the
        /// installed version already equals 400.
        /// </summary>
        class Verified : SMPIVersionManagerEventAware
        {
            public int Calls;
            public void DidInstallVerified() { Calls++; }
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(250)]
        [InlineData(400)]
        public void VersionManager_NewPlayerUnknownOrSameVersion_RunsNoStrategy(int installed)
        {
            TestWorld.Reset();
            ELVOVEXVersionManager vm = new ELVOVEXVersionManager();
            vm.Initialize();
            // With -1 no version is written at all, as on a first install.
            if (installed != -1) vm.CreateOrUpdateVersionNumber(installed);
            // Only the 300-to-400 strategy is registered. The 250 case has no matching strategy,
            // and the -1 and 400 cases need none.
            vm.AddMigrationStrategy(new StrategyUnity300ToUnityV400());
            Verified verified = new Verified();
            vm.SetVersionManagerEventAware(verified);
            List<bool> migrated = new List<bool>();
            ELVOVEXVersionManager.OnCompletedMigration += migrated.Add;
            // In all three cases the event reports false, and the installed number still ends at
            // 400.
            vm.PerformMigrationIfNecessary();
            Assert.Equal(new List<bool> { false }, migrated);
            Assert.Equal(400, vm.GetInstalledVersion());
            // Only an install already at 400 counts as verified. A first install and 250 get no
            // call.
            Assert.Equal(installed == 400 ? 1 : 0, verified.Calls);
            ELVOVEXVersionController controller = new ELVOVEXVersionController();
            // SetGameStateVersion leaves NONE for -1, 250 and 400, none of which is one of the
            // four old versions mapped in the migration test above.
            controller.SetGameStateVersion(installed);
            Assert.Equal(STATEVERSION.NONE, controller._stateVersion);
        }

        // ---- settings ----
        static ELVOVEXSoundUI SoundButton(ELVOVEXSoundController controller, BUTTONSOUNDTYPE type)
        {
            // Builds a toggle whose board image holds the Checked and UnChecked marks. Build fills
            // the named fields in name and value pairs, so every name must match a field of
            // ELVOVEXSoundUI.
            Image board = Ui<Image>(type + "Board");
            return Build<ELVOVEXSoundUI>(type + "Button", board.transform, "buttonSoundType", type, "soundController", controller,
                "_checked", Ui<Image>("Checked", board.transform), "_unChecked", Ui<Image>("UnChecked", board.transform), "_boradImage", board);
        }

        [Fact]
        public void SettingsButtons_FlipAndSaveSoundMusicAndNotifications()
        {
            string dir = TestWorld.Reset();
            // A bare AudioSource on an object named Music is the source the controller mutes. Its
            // volume is checked dropping to 0 and returning to 0.6.
            AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
            SoundBase sound = new GameObject("SoundBase").AddComponent<SoundBase>();
            // 0.6 is the volume the music is expected to return to when switched back on.
            sound.maxMusicVolume = 0.6f;
            ELVOVEXSoundController controller = new GameObject("Settings").AddComponent<ELVOVEXSoundController>();
            ELVOVEXSoundUI musicButton = SoundButton(controller, BUTTONSOUNDTYPE.MUSIC);
            ELVOVEXSoundUI soundButton = SoundButton(controller, BUTTONSOUNDTYPE.SOUND);
            // Music starts on, so the checked mark shows before any click.
            Assert.True(musicButton._checked.gameObject.activeSelf);
            Sprite[] ticks = Sprites(2);
            Image tick = Ui<Image>("Tick");
            // The notification toggle shows ticks[0] while on and ticks[1] once switched off.
            ELVOVEXNotificationUI notification = Build<ELVOVEXNotificationUI>("Notification", null, "tick", tick, "tickSprite", ticks);
            Button notificationButton = Ui<Button>("NotificationButton");
            Assert.Same(ticks[0], tick.sprite);
            // Each OnProgress flips one setting, so music and then sound both go off here.
            controller.OnProgress(musicButton);
            controller.OnProgress(soundButton);
            notification.OnButtonClick(notificationButton.GetComponent<RectTransform>());
            // The click disables the notification button until its switch finishes, and the run
            // below lets the switch finish so the button is enabled again.
            Assert.False(notificationButton.enabled);
            // Half a second of frames lets every toggle finish before the saved flags, volumes and
            // images are read.
            TestWorld.Run(0.5f);
            Assert.False(ELVOVEXGameData.Instance.IsMusic);
            Assert.Equal(0f, music.volume);
            Assert.True(musicButton._unChecked.gameObject.activeSelf);
            // In the off state the board image is dimmed to alpha 0.7.
            Assert.Equal(0.7f, musicButton._boradImage.color.a, 3);
            Assert.False(ELVOVEXGameData.Instance.IsSound);
            Assert.Equal(0f, sound._audioSource.volume);
            Assert.False(ELVOVEXGameData.Instance.IsNotification);
            Assert.Same(ticks[1], tick.sprite);
            Assert.True(notificationButton.enabled);
            // A second flip turns only music back on, and its volume returns to 0.6.
            controller.OnProgress(musicButton);
            TestWorld.Run(0.5f);
            Assert.True(ELVOVEXGameData.Instance.IsMusic);
            Assert.Equal(0.6f, music.volume, 3);
            // After the restart music is on while sound and notifications stay off, which shows
            // each toggle is saved on its own.
            Restart(dir);
            Assert.True(ELVOVEXGameData.Instance.IsMusic);
            Assert.False(ELVOVEXGameData.Instance.IsSound);
            Assert.False(ELVOVEXGameData.Instance.IsNotification);
        }

        // ---- texts ----
        [Theory]
        [InlineData("English", Language.ENGLISH)]
        [InlineData("French", Language.FRENCH)]
        [InlineData("Spanish", Language.SPANISH)]
        [InlineData("German", Language.ENGLISH)]
        public void GameLanguage_FillsEveryTextInTheDeviceLanguage(string device, Language expected)
        {
            // A device language the game does not offer, such as German, is expected to fall back
            // to English.
            TestWorld.Reset();
            // The device language is set before the game data first builds its text table.
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", device);
            ELVOVEXGameLanguage lang = ELVOVEXGameData.Instance.gameLanguage;
            Assert.Equal(expected, ELVOVEXGameData.Instance.language);
            // Reflection gathers every public string field of the text table, so a text added
            // without a value in some language fails this test.
            FieldInfo[] fields = typeof(ELVOVEXGameLanguage).GetFields().Where(f => f.FieldType == typeof(string)).ToArray();
            Assert.All(fields, f => Assert.False(string.IsNullOrEmpty((string)f.GetValue(lang)), f.Name));
            Assert.All(lang.tip_tutorial_levels, t => Assert.False(string.IsNullOrEmpty(t)));
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "English");
            ELVOVEXGameLanguage english = new ELVOVEXGameLanguage();
            // Counts the texts that differ from a fresh English table. English must match in all
            // of them, and another language must differ in more than half.
            int differing = fields.Count(f => (string)f.GetValue(lang) != (string)f.GetValue(english));
            if (expected == Language.ENGLISH) Assert.Equal(0, differing);
            else Assert.True(differing > fields.Length / 2, device + " differs from English in " + differing + " texts");
        }

        [Fact]
        public void Labels_AreSetOnceByName_MoveLabelFollowsTheLimit()
        {
            TestWorld.Reset();
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Spanish");
            ELVOVEXGameLanguage lang = ELVOVEXGameData.Instance.gameLanguage;
            // The move label follows the level's limit: TIME shows the time text, and MOVES shows
            // the move text.
            LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
            level.limitType = LIMIT.TIME;
            // Each label starts at size 30 and carries the component that picks its text by the
            // object's name.
            Text Label(string name)
            {
                Text text = Ui<Text>(name);
                text.fontSize = 30;
                text.gameObject.AddComponent<ELVOVEXLabelText>();
                return text;
            }
            Text score = Label("lblScore"), next = Label("lblNext"), move = Label("lblMove"), other = Label("lblOther");
            // A short run lets the labels' start code fill in the texts.
            TestWorld.Run(0.1f);
            Assert.Equal(lang.score + ":", score.text);
            // The label component is gone after filling the text, so a later language change does
            // not rewrite this label.
            Assert.Null(score.GetComponent<ELVOVEXLabelText>());
            Assert.Equal(lang.next, next.text);
            // The next label also has its font size lowered from 30 to 24.
            Assert.Equal(24, next.fontSize);
            // A name with no matching text gets a marker followed by the name instead of an empty
            // label.
            Assert.Equal("?$?lblOther", other.text);
            Assert.Equal(lang.time, move.text);
            // Switching to MOVES and then toggling the object off and on makes the label read the
            // limit again, so it updates when enabled.
            level.limitType = LIMIT.MOVES;
            move.gameObject.SetActive(false);
            move.gameObject.SetActive(true);
            Assert.Equal(lang.move, move.text);
        }

        [Theory]
        [InlineData("ShowDialogQuit", "Quit", "confirm_exit")]
        [InlineData("ShowDialogNoInternet", "NoInternet", "dialog_no_internet_connection")]
        [InlineData("ShowDialogStoreNotAvailable", "StoreNotAvailable", "dialog_store_not_available")]
        public void Dialogs_ShowTheirTextsInTheDeviceLanguage(string show, string dialog, string message)
        {
            TestWorld.Reset();
            Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "French");
            ELVOVEXNavigator navigator = ELVOVEXGameSystem.Instance._navigator;
            // Reflection calls the navigator's show method named by the case, e.g. ShowDialogQuit.
            typeof(ELVOVEXNavigator).GetMethod(show).Invoke(navigator, null);
            TestWorld.Run(0.1f);
            ELVOVEXGameLanguage lang = ELVOVEXGameData.Instance.gameLanguage;
            // The dialog is found by name under the navigator's first child, with its Title,
            // description and Ok parts under Image.
            Transform image = navigator.transform.GetChild(0).Find(dialog + "/Image");
            Assert.Equal(lang.game_title, image.Find("Title").GetComponent<Text>().text);
            // The expected description is looked up by the case's field name, e.g. confirm_exit
            // for the Quit dialog.
            Assert.Equal(typeof(ELVOVEXGameLanguage).GetField(message).GetValue(lang), image.Find("Text_Discription").GetComponent<Text>().text);
            Assert.Equal(lang.dialog_native_ok, image.Find("Ok/Text").GetComponent<Text>().text);
        }

        [Fact]
        public void LevelDialogTitle_WrapsTheLevelNumber()
        {
            TestWorld.Reset();
            ELVOVEXGameLanguage lang = ELVOVEXGameData.Instance.gameLanguage;
            GameObject title = Ui("MenuFailed/Panel/Frame/Title").gameObject;
            // The current-text component is added first. Setting the dialog text to 12 then yields
            // the level word, 12, the failed word and an exclamation mark, so only the bare number
            // is given.
            title.AddComponent<ELVOVEXCurrentText>();
            title.AddComponent<ELVOVEXTextDialogLevel>().text = "12";
            Assert.Equal(lang.level + " 12 " + lang.failed + " !", title.GetComponent<ELVOVEXTextDialogLevel>().text);
        }

        [Theory]
        [InlineData("fr_CA", SystemLanguage.French)]
        [InlineData("es_MX", SystemLanguage.Spanish)]
        [InlineData("de_DE", SystemLanguage.English)]
        public void FacebookLocale_MapsToTheGameLanguage(string locale, SystemLanguage expected)
        {
            TestWorld.Reset();
            // An account with the case's locale is set up first, because the language is read from
            // the logged-in profile.
            TestWorld.SetAccount("{\"id\":\"1001\",\"name\":\"Ann\",\"locale\":\"" + locale + "\",\"grants\":[\"public_profile\"]}");
            ELVOVEXFacebookService facebook = ELVOVEXGameSystem.Instance.facebookService;
            bool loggedIn = false;
            // Login completes through callbacks, so RunUntil drives frames for up to 5 seconds
            // until it reports success.
            facebook.PerformFacebookLogin(r => loggedIn = r.IsSuccessful);
            Assert.True(TestWorld.RunUntil(() => loggedIn, 5f));
            List<KeyValuePair<SystemLanguage, bool>> answers = new List<KeyValuePair<SystemLanguage, bool>>();
            // Each answer pairs a language with a success flag. Exactly one answer is expected,
            // and de_DE maps to English with success true.
            new ELVOVEXGetLanguageFromFacebook().GetLanguage((l, ok) => answers.Add(new KeyValuePair<SystemLanguage, bool>(l, ok)));
            Assert.True(TestWorld.RunUntil(() => answers.Count > 0, 5f));
            Assert.Equal(new KeyValuePair<SystemLanguage, bool>(expected, true), answers.Single());
        }

        // ---- rate prompt ----
        static RateSystem RatePrompt(out GameObject dialog)
        {
            // Reuses the Quit dialog prefab as the rate dialog, renamed and hidden. The prompt
            // needs only its Image, Text_Discription and Ok parts.
            dialog = UnityEngine.Object.Instantiate(Resources.Load("PrefabDialog/Quit")) as GameObject;
            dialog.name = "Rate";
            dialog.SetActive(false);
            return Build<RateSystem>("RateSystem", null, "dialog_rate", dialog.GetComponent<RectTransform>());
        }

        [Fact]
        public void RatePrompt_ShowsOnTheFifthLaunch_SureOpensTheStore()
        {
            TestWorld.Reset();
            GameObject dialog;
            RateSystem rate = RatePrompt(out dialog);
            // Four launches are logged without the dialog showing, and the fifth one shows it.
            for (int i = 0; i < 4; i++) rate.LogRate();
            Assert.False(dialog.activeSelf);
            rate.LogRate();
            TestWorld.Run(0.1f);
            Assert.True(dialog.activeSelf);
            Assert.True(RateSystem.IsDialogRateShowing);
            ELVOVEXGameLanguage lang = ELVOVEXGameData.Instance.gameLanguage;
            Assert.Equal(lang.rate_message, dialog.transform.Find("Image/Text_Discription").GetComponent<Text>().text);
            // SURE opens the store page and closes the dialog.
            rate.SURE(dialog.transform.Find("Image/Ok").GetComponent<RectTransform>());
            TestWorld.Run(1f);
            // Only the start of the store address is checked, since the app id follows it.
            Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.LastOpenedURL);
            Assert.False(RateSystem.IsDialogRateShowing);
            Assert.False(dialog.activeSelf);
            // After SURE, another launch does not bring the dialog back.
            rate.LogRate();
            Assert.False(dialog.activeSelf);
        }

        [Theory]
        [InlineData(false, 6, false)]
        [InlineData(false, 7, true)]
        [InlineData(true, 19, false)]
        [InlineData(true, 20, true)]
        public void RatePrompt_ComesBackAfter7DaysUnratedOr20Rated(bool rated, int daysAgo, bool shows)
        {
            // The prompt returns 7 days after the last one when not rated and 20 days after when
            // rated. The 6 and 19 cases sit one day short.
            TestWorld.Reset();
            GameObject dialog;
            RateSystem rate = RatePrompt(out dialog);
            void LastPrompt()
            {
                // Seeds the prefs as after an earlier prompt: first prompt done, the rated flag,
                // and the prompt date stored as an OLE automation date string.
                PlayerPrefs.SetInt("ELVOVEX_First_Rate", 1);
                PlayerPrefs.SetInt("ELVOVEX_Rate_Ready", rated ? 1 : 0);
                PlayerPrefs.SetString("ELVOVEX_Date_Rated", DateTime.Today.AddDays(-daysAgo).ToOADate().ToString());
            }
            LastPrompt();
            rate.LogRate();
            Assert.Equal(shows, dialog.activeSelf);
            // LogRate has already run once, so the prefs are seeded again before isRateShow is
            // asked directly.
            LastPrompt();
            Assert.Equal(shows, rate.isRateShow());
            // Where the first call answered true, a second call without reseeding answers false,
            // so a true answer also updates the stored prompt state.
            Assert.False(rate.isRateShow());
        }

        // ---- help mail ----
        [Fact]
        public void HelpButton_OpensAMailWithSubjectBuildAndDevice()
        {
            TestWorld.Reset();
            new GameObject("SoundBase").AddComponent<SoundBase>();
            GameObject menu = new GameObject("CanvasMenu");
            menu.SetActive(false);
            ELVOVEXMenuControls controls = menu.AddComponent<ELVOVEXMenuControls>();
            controls.SendMail(Ui("Help"));
            TestWorld.Run(0.5f);
            // The mailto URL is split at ? and & into address, subject and body. Spaces and plus
            // signs must appear escaped, so each part is unescaped before its text is checked.
            string[] parts = Application.LastOpenedURL.Split('?', '&');
            Assert.StartsWith("mailto:", parts[0]);
            Assert.DoesNotContain(" ", Application.LastOpenedURL);
            Assert.DoesNotContain("+", Application.LastOpenedURL);
            Assert.StartsWith("subject=" + ELVOVEXGameData.Instance.gameLanguage.game_title, Uri.UnescapeDataString(parts[1]));
            string body = Uri.UnescapeDataString(parts[2]);
            // The body must carry the build version, build number, operating system and device
            // model lines.
            foreach (string line in new[] { "Build Version : 4.0.0", "Build Number : 400", "OS : Android", "Model : " + SystemInfo.deviceModel })
                Assert.Contains(line, body);
        }

        [Fact]
        public void WebGLMail_ReachesTheMailer()
        {
            TestWorld.Reset();
            // The count is taken before sending, so the wait detects the new mail whatever the
            // server list already holds.
            int before = TestWorld.Server.Mails.Count;
            // The subject holds an ampersand, which must arrive whole instead of splitting the
            // sent fields.
            new ELVOVEXWebGLMailFramework().SendMail(new ELVOVEXHelpInfo { _mailAddress = "help@studio.example", _subject = "Need help & more", _content = "Stuck on level 12" });
            // The mail goes out over the web, so up to 60 seconds of frames are run until it
            // arrives.
            Assert.True(TestWorld.RunUntil(() => TestWorld.Server.Mails.Count > before, 60f));
            Dictionary<string, string> mail = TestWorld.Server.Mails.Last();
            Assert.Equal("help@studio.example", mail["mailTo"]);
            Assert.Equal("Need help & more", mail["subject"]);
            Assert.Equal("Stuck on level 12", mail["content"]);
        }

        [Fact]
        public void SupportMailButton_OpensItsMailto()
        {
            TestWorld.Reset();
            // Build sets the button's address. The resulting mailto has an empty subject, and the
            // body ends with the device model line.
            SendEmail button = Build<SendEmail>("Support", null, "email", "care@studio.example");
            button.SendEmailTO(Ui("Mail"));
            TestWorld.Run(0.5f);
            Assert.StartsWith("mailto:care@studio.example?subject=&body=", Application.LastOpenedURL);
            Assert.DoesNotContain(" ", Application.LastOpenedURL);
            // After unescaping, only the tail of the model line is matched, so the text before it
            // can vary.
            Assert.EndsWith("d : " + SystemInfo.deviceModel, Uri.UnescapeDataString(Application.LastOpenedURL));
        }

        // ---- reminders ----
        [Fact]
        public void Background_SchedulesThreeDaysOfReminders_StartAndResumeCancelThem()
        {
            TestWorld.Reset();
            // A reminder left from an earlier run must be cancelled when the game starts.
            LocalNotifications.Schedule(DateTime.Now.AddDays(1), "old", "old");
            List<bool> pauses = new List<bool>();
            // Collects each pause flag the manager passes on: true when leaving and false when
            // coming back.
            ELVOVEXMatchFruitManager.OnApllicationPause += pauses.Add;
            Scenes.BuildLoading();
            TestWorld.Run(0.1f);
            Assert.Empty(LocalNotifications.Scheduled);
            // Going to the background schedules one reminder per day for the next three days, each
            // titled with the game title.
            PlayerLoop.SendApplicationPause(true);
            ELVOVEXGameLanguage lang = ELVOVEXGameData.Instance.gameLanguage;
            List<LocalNotifications.Entry> reminders = LocalNotifications.Scheduled;
            // Days are rounded because scheduling and this check read DateTime.Now at slightly
            // different moments, e.g. 0.9999 days rounds to 1.
            Assert.Equal(new[] { 1, 2, 3 }, reminders.Select(r => (int)Math.Round((r.time - DateTime.Now).TotalDays)));
            Assert.All(reminders, r => Assert.Equal(lang.game_title, r.title));
            // Each day picks one of its own message texts, so only membership in that day's set is
            // checked.
            Assert.Contains(reminders[0].message, new[] { lang.noti_1_body_1, lang.noti_1_body_2, lang.noti_1_body_3, lang.noti_1_body_4 });
            Assert.Contains(reminders[2].message, new[] { lang.noti_3_body_1, lang.noti_3_body_2, lang.noti_3_body_3 });
            // Resuming cancels every scheduled reminder.
            PlayerLoop.SendApplicationPause(false);
            Assert.Empty(LocalNotifications.Scheduled);
            Assert.Equal(new List<bool> { true, false }, pauses);
            // With notifications switched off, a pause schedules nothing.
            ELVOVEXGameData.Instance.IsNotification = false;
            PlayerLoop.SendApplicationPause(true);
            Assert.Empty(LocalNotifications.Scheduled);
        }

        // ---- app configuration ----
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AppConfiguration_OfflineOrAnErrorPage_ReportsFalseAndKeepsTheDefaults(bool offline)
        {
            TestWorld.Reset();
            List<bool> results = new List<bool>();
            // OnConnectingComplete is static, so the list collects the result of the game system's
            // own connection.
            ELVOVEXAppConfigurationConnection.OnConnectingComplete += results.Add;
            ELVOVEXAppConfigurationConnection connection = ELVOVEXGameSystem.Instance.appConfigConnection;
            using (System.Net.HttpListener site = new System.Net.HttpListener())
            {
                if (offline) Application.SetInternetReachability(NetworkReachability.NotReachable);
                else
                {
                    // A site that answers with an error page.
                    string url = TestWorld.UnusedAddress();
                    // UnusedAddress gives a free local prefix. The web base is pointed at it
                    // below, so the download reaches this listener.
                    site.Prefixes.Add(url + "/");
                    site.Start();
                    // BeginGetContext serves a single request with HTML text instead of
                    // configuration data.
                    site.BeginGetContext(r =>
                    {
                        System.Net.HttpListenerResponse page = site.EndGetContext(r).Response;
                        byte[] body = System.Text.Encoding.UTF8.GetBytes("<html><body>Service unavailable</body></html>");
                        page.OutputStream.Write(body, 0, body.Length);
                        page.Close();
                    }, null);
                    Environment.SetEnvironmentVariable("UNITY_WWW_BASE", url);
                }
                connection.StartConnection();
                // Waits up to 10 seconds of frames for the completion report.
                Assert.True(TestWorld.RunUntil(() => results.Count > 0, 10f));
                // A short extra run gives the connection time to act on its result before it is
                // inspected.
                TestWorld.Run(0.1f);
            }
            Assert.Equal(new List<bool> { false }, results);
            // When offline, the connection object ends up destroyed, which Unity's null comparison
            // reports as null. After an error page it stays.
            Assert.Equal(offline, connection == null);
            // The default gem value 10 is kept in both cases.
            Assert.Equal(10, ELVOVEXGameData.Instance.appConfigurationData.defaultGem);
        }
    }
}
