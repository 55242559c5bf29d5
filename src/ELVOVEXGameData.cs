/*
 * Holds the game's persistent player state as a singleton that survives scene loads. Instance
 * creates a "GameData" object on first access, and Initailize then builds the helper services, an
 * ELVOVEXMatchFruitData with empty dictionaries, and the cloud service. Settings, lives and user
 * profile values are read from and written to PlayerPrefs on each property access, while gems,
 * boosts and per-level data live in matchFruitData. Levels whose data changed are queued as a JSON
 * list under "levelModify", and a cloud conflict settled by taking cloud data queues every current
 * level key.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Text;
using Fenvivan.AppConfiguration;
using Fenvivan.Cloud;
using Fenvivan.Advertise;
public class ELVOVEXGameData : MonoBehaviour
{
    #region CONSTANCE
    public const string KEY_CLOUD_DATA = "MatchFruitData_Cloud";
    //CONSTANT
    public const int DEFAULT_GEM = 10;
    /// <summary>
    /// Also the fallback life count when no "Lifes" value is saved in PlayerPrefs.
    /// </summary>
    public const int DEFAULT_MAX_LIFE = 5;
    public const int DEFAULT_LIFE_HOURSE = 0;
    public const int DEFAULT_LIFE_MINUTE = 15;
    public const int DEFAULT_LIFE_SECOND = 0;


    //KEY
    public const string KEY_DATE_EXIT = "DateOfExit";
    public const string KEY_RESET_TIME_COUNTER = "CurrentCount_ResetLifeTimer";
    #endregion


    #region INSTANCE

    public ELVOVEXAppConfigurationData appConfigurationData;
    public ELVOVEXGameLanguage gameLanguage;
    public Language language;
    public SMPICloudController icloudController;
    public iCloudEventListener icloudEventListener;
    public ELVOVEXSaveLoadData saveLoadData;
    public ELVOVEXSaveLoadBoostElement saveLoadBoostElement;
    public  bool isIcloud_Time_out { get; set; }
    public ELVOVEXCloudManager cloudManager;
    public SMPMFCloudService cloudService;
    public ELVOVEXDataServerService dataServerService;
    public int _move_counter = 0;

    #endregion




    #region ACTION GAMEDATE

    /// <summary>
    /// Serializable container for gems, play count, boosts and per-level values; Initailize creates
    /// both dictionaries empty, so readers such as TotalScore can enumerate them without null
    /// checks.
    /// </summary>
    [Serializable]
    public class ELVOVEXMatchFruitData
    {
        public int game_gems { get; set; }
        public int comsume_gems { get; set; }

        public int game_play_counter { get; set; }

        /// <summary>
        /// Keyed by level; each inner dictionary maps a field name to a value, and TotalScore needs
        /// a "score" entry in every inner dictionary.
        /// </summary>
        public Dictionary<int, Dictionary<string, int>> _dictionary_LevelSelect;
        public Dictionary<BoostType, int> _dictionary_Boosts;

    }

    public ELVOVEXMatchFruitData matchFruitData;
    #endregion



    #region KIEM TRA MOT SO DieU KIEN

    /// <summary>
    /// Stored as 1 or 0 under "lastLevel"; a missing key reads as false.
    /// </summary>
    public bool IslastLevel
    {
        get
        {
            if (PlayerPrefs.GetInt("lastLevel", 0) == 1) { return true; }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("lastLevel", 1);
            }
            else
            {
                PlayerPrefs.SetInt("lastLevel", 0);
            }
        }
    }



    /// <summary>
    /// Adds up the "score" value of every level entry, so levels holding 120 and 80 give 200. An
    /// empty dictionary gives 0, and an entry without "score" throws KeyNotFoundException.
    /// </summary>
    public int TotalScore
    {
        get
        {

            return matchFruitData._dictionary_LevelSelect.AsEnumerable().Sum(e => { return e.Value["score"]; });
        }
    }


    /// <summary>
    /// The sound, music and notification flags read as on (1) when never saved; IsRemoveAds below
    /// reads as off by default.
    /// </summary>
    public bool IsSound
    {
        get
        {
            return PlayerPrefs.GetInt("ELVOVEX_SOUND", 1) == 1 ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt("ELVOVEX_SOUND", value ? 1 : 0);
        }
    }

    public bool IsMusic
    {
        get
        {
            return PlayerPrefs.GetInt("ELVOVEX_MUSIC", 1) == 1 ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt("ELVOVEX_MUSIC", value ? 1 : 0);
        }
    }

    public bool IsNotification
    {
        get
        {
            return PlayerPrefs.GetInt("ELVOVEX_NOTIFICATION", 1) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("ELVOVEX_NOTIFICATION", value ? 1 : 0);
        }
    }

    public bool IsRemoveAds
    {
        get
        {
            return PlayerPrefs.GetInt("ELVOVEX_IS_ADS", 0) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("ELVOVEX_IS_ADS", value ? 1 : 0);
        }
    }

    #endregion


    #region LIFE COUNTER
    /// <summary>
    /// -1 marks the cached value as not yet loaded from PlayerPrefs.
    /// </summary>
    int _life_counter_ = -1;
    public int _life_counter
    {
        get
        {
            // The first read loads "Lifes" through the setter, so the default is written back too:
            // with nothing saved, the first read stores and returns 5.
            if (_life_counter_ == -1)
            {
                _life_counter = PlayerPrefs.GetInt("Lifes", DEFAULT_MAX_LIFE);
            }
            return _life_counter_;
        }
        set
        {
            _life_counter_ = value;
            PlayerPrefs.SetInt("Lifes", _life_counter_);
        }
    }

    #endregion

    static ELVOVEXGameData ins;

    public static ELVOVEXGameData Instance
    {
        get
        {
            // Builds the instance on first access; DontDestroyOnLoad keeps it and its child
            // objects, such as CloudService, across scene loads.
            if (ins == null)
            {
                GameObject _gameData = new GameObject("GameData");
                ins = _gameData.AddComponent<ELVOVEXGameData>();
                DontDestroyOnLoad(_gameData);
                ins.Initailize();
            }
            return ins;
        }
    }

    private void Initailize()
    {
        dataServerService = new ELVOVEXDataServerService();
        appConfigurationData = new ELVOVEXAppConfigurationData();
        gameLanguage = new ELVOVEXGameLanguage();
        saveLoadData = new ELVOVEXSaveLoadData();
        saveLoadBoostElement = new ELVOVEXSaveLoadBoostElement();
        // The dictionaries are created before InitCloudService because the conflict handler
        // registered there enumerates _dictionary_LevelSelect.
        matchFruitData = new ELVOVEXMatchFruitData();
        matchFruitData._dictionary_LevelSelect = new Dictionary<int, Dictionary<string, int>>();
        matchFruitData._dictionary_Boosts = new Dictionary<BoostType, int>();

        InitCloudService();
    }

    #region KIEM TRA VA THEM VOI NHUNG DU LIEU CAN MODIFY 

    private List<int> _list_level_modify;


    private string _user_id;

    /// <summary>
    /// The user getters reread PlayerPrefs on every call, so the private fields only mirror the
    /// last read or write; the setters call PlayerPrefs.Save at once.
    /// </summary>
    public string User_ID
    {
        get
        {
            _user_id = PlayerPrefs.GetString("userID", string.Empty);
            return _user_id;
        }
        set
        {
            _user_id = value;
            PlayerPrefs.SetString("userID", _user_id);
            PlayerPrefs.Save();
        }
    }

    private string _user_name;

    public string User_Name
    {
        get
        {
            _user_name = PlayerPrefs.GetString("userName", string.Empty);
            return _user_name;
        }
        set
        {
            _user_name = value;
            PlayerPrefs.SetString("userName", _user_name);
            PlayerPrefs.Save();
        }
    }
    private string _user_email;
    public string User_Email
    {
        get
        {
            _user_email = PlayerPrefs.GetString("userEmail", string.Empty);
            return _user_email;
        }
        set
        {
            _user_email = value;
            PlayerPrefs.SetString("userEmail", _user_email);
            PlayerPrefs.Save();
        }
    }


    public string User_ProfileURL
    {
        get
        {
            return PlayerPrefs.GetString("userProfileURL", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("userProfileURL", value);
            PlayerPrefs.Save();
        }
    }
    public List<int> List_Level_Modify
    {
        get
        {
            // When the stored JSON yields null, an empty list is returned instead. Each call
            // returns a newly deserialized list, so editing it does not change what is stored.
            _list_level_modify = JsonConvert.DeserializeObject<List<int>>(PlayerPrefs.GetString("levelModify", string.Empty));
            if (_list_level_modify == null)
            {
                _list_level_modify = new List<int>();
            }
            return _list_level_modify;
        }
    }

    /// <summary>
    /// Appends one level to the stored JSON list by reading it, adding to it and rewriting it.
    /// Duplicates are kept, so two calls for level 3 on an empty list store [3,3]. Unlike the user
    /// setters, it does not call PlayerPrefs.Save.
    /// </summary>
    public void SetToListLevelModify(int level)
    {
        _list_level_modify = JsonConvert.DeserializeObject<List<int>>(PlayerPrefs.GetString("levelModify", string.Empty));
        if (_list_level_modify == null)
        {
            _list_level_modify = new List<int>();
        }
        _list_level_modify.Add(level);
        string _json_levelModify = JsonConvert.SerializeObject(_list_level_modify);
        PlayerPrefs.SetString("levelModify", _json_levelModify);

    }


    #endregion



    /// <summary>
    /// Gives the cloud manager a resolver strategy and hands it to a CloudService component
    /// parented under this object, so that component shares this object's lifetime.
    /// </summary>
    private void InitCloudService()
    {
        cloudManager = new ELVOVEXCloudManager();
        cloudManager.InitialisationWithDelegateAndResolverStrategy(new SMPMFCloudResolveStrategy());
        cloudService = new GameObject("CloudService").AddComponent<SMPMFCloudService>();
        cloudService.transform.SetParent(this.transform);
        cloudService.SetCloudManager(cloudManager);
        // When the manager raises this event, every level key present at that moment is queued as
        // modified; the handler reads matchFruitData when it fires, not when it is registered.
        cloudManager.awareDelegate.DetectConflictAndResolvedByTakingCloudData += () =>
        {
            foreach (var i in matchFruitData._dictionary_LevelSelect.Keys)
            {
                SetToListLevelModify(i);
            }
        };
      
    }

}
