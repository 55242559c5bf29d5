/*
 * Builds and owns the game's runtime services as a singleton that survives scene loads, and routes
 * login and server-sync results into ELVOVEXGameData. Instance creates a "GameSystem" object on
 * first access; Initialize adds the MonoBehaviour services as child objects and creates the rest
 * as plain objects. Login and logout check reachability, set the navigator busy, and clear it from
 * the completion or failure callback before raising the static OnLoginComplete or
 * OnLogoutComplete. Server callbacks convert the server model into data_from_server, pick server,
 * local or player-chosen data, copy the winner into the game data, queue levels as modified and
 * refresh the level map.
 */
using System.Collections.Generic;
using System.Collections;
using System;


using UnityEngine;
using Fenvivan.Common;
using UnityEngine.Monetization;
using Fenvivan.AppConfiguration;
using Fenvivan.LanguageDetection;
using Fenvivan.Advertise;
using Fenvivan.HelpModule;

public class ELVOVEXGameSystem : MonoBehaviour
{
    public ELVOVEXShopStoreKitService shopStoreKitService;
    public ELVOVEXPurchaseService purchaseService;
    public ELVOVEXFacebookService facebookService;
    public ShowVideo videoAds;
    public GameCenterService gameCenterService;
    public ELVOVEXBatchService batchService;
    public ELVOVEXFlurryService _flurryService;
    public ELVOVEXLanguageManager _gameLanguage;
    public ELVOVEXMopubService _mopubService;
    public ELVOVEXHelpManager _helpService;
    public ELVOVEXNavigator _navigator;
    public bool _isAllowPushToCloud = false;
    public ELVOVEXInterstialSystem interstitialSystem;
    public ELVOVEXAppConfigurationConnection appConfigConnection;
    public ELVOVEXServerParsingService serverParsingService;
    public ELVOVEXSerailizeDataFromSever serializeDataFromServer;
    public ELVOVEXDeserailizeDataFromServer deserailizeDataFromServer;
    public ELVOVEXResolveConflictFromServer resolveConflictFromServer;
    public ELVOVEXDetectLevelsNeedToPush detechLevelsNeedToPush;
    public FrantGardenVersionUpdateManager _frantGardenVersionUpdateManager;
    public int _old_Version = 0;

    public ELVOVEXVersionController _versionController;
    static ELVOVEXGameSystem ins;
    public static ELVOVEXGameSystem Instance
    {
        get
        {
            if (ins == null)
            {
                GameObject _gameSystem = new GameObject("GameSystem");
                ins = _gameSystem.AddComponent<ELVOVEXGameSystem>();
                DontDestroyOnLoad(_gameSystem);
                ins.Initialize();

            }
            return ins;
        }
    }
    /// <summary>
    /// Reused across server callbacks: ConvertData receives it and its return value replaces it,
    /// and it is kept so ResolveTakeCloudData can apply it after the conflict dialog closes.
    /// </summary>
    ELVOVEXGameData.ELVOVEXMatchFruitData data_from_server = new ELVOVEXGameData.ELVOVEXMatchFruitData();
    private void Initialize()
    {
        // Single-touch input is set once here for the whole app.
        Input.multiTouchEnabled = false;

        //Shop Service
        GameObject _Shop = new GameObject("ShopService");
        _Shop.AddComponent<ELVOVEXShopStoreKitService>();
        shopStoreKitService = _Shop.GetComponent<ELVOVEXShopStoreKitService>();
        // PullItem runs right after the shop component is attached, before its object is parented
        // under GameSystem.
        shopStoreKitService.PullItem();
        _Shop.transform.SetParent(this.transform);

        //Video ads
        GameObject _videoListener = new GameObject("VideoAdsService");
        videoAds = _videoListener.AddComponent<ShowVideo>();
       _videoListener.AddComponent<ELVOVEXVideoListener>();
        _videoListener.transform.SetParent(this.transform);

        //GameCenterService
        GameObject _gameCenter = new GameObject("GameCenter");
        _gameCenter.AddComponent<GameCenterService>();
        gameCenterService = _gameCenter.GetComponent<GameCenterService>();
        _gameCenter.transform.SetParent(this.transform);

        // MoreGame
        GameObject _moregame = new GameObject("MoreGameService");
        _moregame.AddComponent<ELVOVEXMoregameJSonConnection>();
        _moregame.transform.SetParent(this.transform);

        //batchService
        GameObject _batchs = new GameObject("BatchService");
        _batchs.transform.SetParent(this.transform);
        batchService =_batchs.AddComponent<ELVOVEXBatchService>();

        //Flurry
        GameObject _flurry = new GameObject("FlurryService");
        _flurry.AddComponent<ELVOVEXFlurryController>();
        _flurry.transform.SetParent(this.transform);
        _flurryService = new ELVOVEXFlurryService();



        detechLevelsNeedToPush = new ELVOVEXDetectLevelsNeedToPush();
        // Takes the shop service created above, so the shop block has to stay ahead of this line.
        purchaseService = new ELVOVEXPurchaseService(shopStoreKitService);
        facebookService = new ELVOVEXFacebookService();
        // Success goes through LoginCompletedCallBack and failure through LoginFailCallBack; both
        // paths end by clearing the busy state.
        facebookService.LoginCompletedCallBack += LoginCompletedCallBack;
        facebookService.LoginFailCallBack += LoginFailCallBack;
        _gameLanguage = new ELVOVEXLanguageManager();
        // The language strategy is set before _helpService.Initialize receives this manager a few
        // steps below.
        _gameLanguage.SetStrategy(LANGUAGESTRATEGY.PLAYERPREF);
        _helpService = new ELVOVEXHelpManager();
        GameObject _mopub = new GameObject("MopubService");
        _mopub.transform.SetParent(this.transform);
        _mopubService = _mopub.AddComponent<ELVOVEXMopubService>();
        GameObject _navigator_ = new GameObject("Navigator");
        _navigator_.transform.SetParent(this.transform);
        _navigator = _navigator_.AddComponent<ELVOVEXNavigator>();
        _helpService.Initialize(_gameLanguage);
        interstitialSystem = new ELVOVEXInterstialSystem();
        //AppConfiguration
        GameObject _appConfigConnection = new GameObject("AppConfigConnection");
        _appConfigConnection.transform.SetParent(this.transform);
        appConfigConnection =_appConfigConnection.AddComponent<ELVOVEXAppConfigurationConnection>();



        //CONFLICT RESULT
        serializeDataFromServer = new ELVOVEXSerailizeDataFromSever();

        deserailizeDataFromServer =new ELVOVEXDeserailizeDataFromServer();

        resolveConflictFromServer = new ELVOVEXResolveConflictFromServer();

         _versionController = new ELVOVEXVersionController();

        GameObject _serverParsing = new GameObject("ServerParsingService");
        serverParsingService = _serverParsing.AddComponent<ELVOVEXServerParsingService>();
        _serverParsing.transform.SetParent(this.transform);

    }


    /// <summary>
    /// Runs action after time seconds as a coroutine on this object, which survives scene loads; a
    /// null action is skipped. The overload below waits 0.35 s.
    /// </summary>
    public void WaittingForAction(float time,Action action)
    {
        StartCoroutine(IEButtonAction( time, action));
    }

    public void WaittingForAction(Action action)
    {
        StartCoroutine(IEButtonAction(0.35f, action));
    }

    IEnumerator IEButtonAction(float time,Action action)
    {
        yield return new WaitForSeconds(time);
        if (action != null) { action.Invoke(); }
    }

    #region LOGIN/ LOGOUT FACEBOOK

    public void LoginFacebook()
    {
        // With no network, only a dialog is shown and the busy state is left untouched, so no
        // callback follows.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            _navigator.ShowDialogNoInternet();
        }
        else
        {
            _navigator.SetBusy(true);
            facebookService.PerformLogin();
        }
       
    }

    public void LogoutFacebook()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            _navigator.ShowDialogNoInternet();
        }
        else
        {
            _navigator.SetBusy(true);
            // LogoutCompleted is passed as the callback that later clears the busy state.
            facebookService.PerformFacebookLogout(LogoutCompleted);
        }
       
        
    }

    void LogoutCompleted()
    {
        // Subscribers hear about the logout before the profile image cache and the saved login
        // date are cleared.
        if (OnLogoutComplete != null) { OnLogoutComplete.Invoke(); }
        facebookService.ClearProfilesImageCache();
        PlayerPrefs.DeleteKey("MF_FB_LOGIN_DATE");
        _navigator.SetBusy(false);
    }
    void LoginCompletedCallBack()
    {

        // The name request starts one second after login succeeds. Its callback, ComplteteLogin,
        // is what raises OnLoginComplete(true) and ends the busy state.
        WaittingForAction(1,() => 
        {
            facebookService.GetName(ComplteteLogin);
        });
         GetLanugeFromFacebookWebGL();
        // The login date is kept as a short date string in the current culture; LogoutCompleted
        // deletes it.
        PlayerPrefs.SetString("MF_FB_LOGIN_DATE",DateTime.Now.ToShortDateString());
        PlayerPrefs.Save();
    }
    void ComplteteLogin()
    {
        InvokeLogInCallBack(true);
        _navigator.SetBusy(false);
    }
    void LoginFailCallBack()
    {
        InvokeLogInCallBack(false);
        _navigator.SetBusy(false);
    }
    void InvokeLogInCallBack(bool isSuccess)
    {
        if(OnLoginComplete != null) { OnLoginComplete.Invoke(isSuccess); }

    }

    /// <summary>
    /// Static, so subscribers stay registered independently of the GameSystem instance.
    /// </summary>
    public static Action<bool> OnLoginComplete;
    public static Action OnLogoutComplete;
    public void GetLanugeFromFacebookWebGL()
    {
    }
    #endregion

    #region GET DATA FROM SERVER

    /// <summary>
    /// Applies server progress by conflict result: server wins (local gems bonus kept and saved
    /// only locally), local data wins (all levels marked to push and saved), or the player chooses
    /// through a dialog.
    /// </summary>
    public void GetDataFromServerCallBack(ELVOVEXDataServerModel results)
    {
        if (results != null)
        {

            //Serialize
            data_from_server = serializeDataFromServer.ConvertData(data_from_server, results);
            
            // When ConvertData returns null, the conflict check is skipped, but ResetMapUserData
            // below still runs.
            if (data_from_server != null)
            {
                //Check Conflict
                SERVERCONFLICTRESULTS _result = resolveConflictFromServer.FindConflict(data_from_server);
                // Server wins: SetGameData has already saved, then the pending gem bonus is added
                // and written with SaveLocal. For example, 30 server gems with a bonus of 5 give
                // 35, and zeroing the bonus keeps a later callback from adding it again.
                if (_result == SERVERCONFLICTRESULTS.SERVER_DATA)
                {
                    SetGameData(ELVOVEXGameData.Instance, data_from_server);
                    ELVOVEXGameData.Instance.matchFruitData.game_gems += ELVOVEXBatchService.gemBonus;
                    ELVOVEXBatchService.gemBonus = 0;
                    ELVOVEXGameData.Instance.saveLoadData.SaveLocal();
                }
                else if (_result == SERVERCONFLICTRESULTS.LOCAL_DATA)
                {
                    // Local wins: every local level is queued in the modify list before Save.
                    foreach (var i in ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect.Keys)
                    {
                        ELVOVEXGameData.Instance.SetToListLevelModify(i);
                    }

                    ELVOVEXGameData.Instance.saveLoadData.Save();
                }
                else if (_result == SERVERCONFLICTRESULTS.CONFLICT_LOCAL_SERVER)
                {
                    // Nothing is applied yet. The dialog later calls ResolveTakeCloudData or
                    // ResolveTakeLocalData, which read data_from_server at that time.
                    _navigator.ShowDialogCloudConflict(ResolveTakeCloudData, ResolveTakeLocalData);
                }
            }
            // Runs for every non-null result, including while the conflict dialog is still open.
            ResetMapUserData();
        }
    }

    void ResetMapUserData()
    {

        // Acts only when a level map exists. In play-ground state the character is flagged to
        // move; otherwise the old user map is cleared.
        if (Assets.Plugins.SmartLevelsMap.Scripts.LevelsMap.Instance != null)
        {
            if (_navigator.IsPlayGroundState)
            {
                Assets.Plugins.SmartLevelsMap.Scripts.LevelsMap.Instance.IsForceMoveCharacter = true;
            }
            else
            {
                Assets.Plugins.SmartLevelsMap.Scripts.LevelsMap.Instance.ClearOldUserMap();
            }
        }
    }

    public void GetDataFromServerForNewUserCallBcak(ELVOVEXDataServerModel results)
    {
        if (results != null)
        {
            //Serialize
            data_from_server = serializeDataFromServer.ConvertData(data_from_server, results);
            if (data_from_server != null)
            {
                
                // Server data is always applied here, with no conflict check.
                SetGameData(ELVOVEXGameData.Instance, data_from_server);

                if (isNewUser(results))
                {
                    // A new user gets the configured default plus any pending bonus, so defaultGem
                    // 10 and a bonus of 3 give 13; for an existing user the server gems stay.
                    ELVOVEXGameData.Instance.matchFruitData.game_gems = ELVOVEXGameData.Instance.appConfigurationData.defaultGem + ELVOVEXBatchService.gemBonus;
                    ELVOVEXBatchService.gemBonus = 0;

                }


                // All levels, including the ones just taken from the server, are queued before
                // saving.
                foreach (var i in ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect.Keys)
                {
                    ELVOVEXGameData.Instance.SetToListLevelModify(i);
                }
                
                ELVOVEXGameData.Instance.saveLoadData.Save();
                ResetMapUserData();
            }
        }
    }

    /// <summary>
    /// Copies the counters and assigns the server dictionaries by reference, so the game data and
    /// dataFromServer share the same dictionary instances afterwards.
    /// </summary>
    public void SetGameData(ELVOVEXGameData gameData, ELVOVEXGameData.ELVOVEXMatchFruitData dataFromServer)
    {
        gameData.matchFruitData.comsume_gems = dataFromServer.comsume_gems;
        gameData.matchFruitData.game_gems = dataFromServer.game_gems;
        gameData.matchFruitData.game_play_counter = dataFromServer.game_play_counter;
        gameData.matchFruitData._dictionary_Boosts = dataFromServer._dictionary_Boosts;
        gameData.matchFruitData._dictionary_LevelSelect = dataFromServer._dictionary_LevelSelect;

        // Null dictionaries from the server are replaced with empty ones, so TotalScore and the
        // queueing loops never enumerate null.
        if (gameData.matchFruitData._dictionary_Boosts == null)
        {
            gameData.matchFruitData._dictionary_Boosts = new Dictionary<BoostType, int>();
        }
        if (gameData.matchFruitData._dictionary_LevelSelect == null)
        {
            gameData.matchFruitData._dictionary_LevelSelect = new Dictionary<int, Dictionary<string, int>>();
        }

        // Each caller therefore saves once here; callers that change gems afterwards save again
        // themselves.
        gameData.saveLoadData.Save();

    }

    private bool isNewUser(ELVOVEXDataServerModel dataModel) 
    {
        // True only when every server counter and boost count is zero and the level list is empty;
        // any single non-zero value marks an existing user.
        if(
            dataModel.boost.game_gems == 0
          &&dataModel.boost.consume_gems == 0
          &&dataModel.boost.game_play_counter == 0
          &&dataModel.boost.bomb == 0
          &&dataModel.boost.colorful_bomb == 0
          &&dataModel.boost.extra_moves == 0
          &&dataModel.boost.extra_times == 0
          &&dataModel.boost.hand == 0
          &&dataModel.boost.packages == 0
          &&dataModel.boost.random_color == 0
          &&dataModel.boost.stripes == 0
          &&dataModel.levels.Count == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Player picked cloud data: it is applied only if data_from_server is still set, then saved
    /// with SaveLocal, and the map is refreshed.
    /// </summary>
    void ResolveTakeCloudData()
    {
        if (data_from_server != null)
        {
            SetGameData(ELVOVEXGameData.Instance, data_from_server);
            ELVOVEXGameData.Instance.saveLoadData.SaveLocal();
            ResetMapUserData();
        }
    }

    /// <summary>
    /// Player picked local data: the local levels are queued and saved, and the map is not reset
    /// here.
    /// </summary>
    void ResolveTakeLocalData()
    {
        foreach (var i in ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect.Keys)
        {
            ELVOVEXGameData.Instance.SetToListLevelModify(i);
        }
        ELVOVEXGameData.Instance.saveLoadData.Save();
    }

    #endregion
}
