/*
 * Builds the upload payload from local progress and tracks which levels need uploading. PushData
 * fills the shared push model with the user's ID and name, the gem and play counters, every boost
 * count, and only the levels listed in List_Level_Modify. It then hands the model to the parsing
 * service's PushPlayerData. ELVOVEXDetectLevelsNeedToPush maintains that modified-level list and
 * filters the local level dictionary against it.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Linq;
using Newtonsoft.Json;
public class ELVOVEXDeserailizeDataFromServer

{

    public ELVOVEXModelPushToServer _modelPushToServer;


    public ELVOVEXDeserailizeDataFromServer()
    {
        _modelPushToServer = new ELVOVEXModelPushToServer();
    }

    /// <summary>
    /// The same model instance is refilled on every push, and oncomplete receives the push result
    /// as a bool.
    /// </summary>
    public void PushData(System.Action<bool> oncomplete)
    {
        _modelPushToServer = ConvertDataLocalTo(_modelPushToServer, ELVOVEXGameData.Instance.matchFruitData);
        ELVOVEXGameSystem.Instance.serverParsingService.PushPlayerData(_modelPushToServer, oncomplete);

    }


    private ELVOVEXModelPushToServer ConvertDataLocalTo(ELVOVEXModelPushToServer modelPushToServer, ELVOVEXGameData.ELVOVEXMatchFruitData dataLocal)
    {
        if (modelPushToServer == null)
        {
            modelPushToServer = new ELVOVEXModelPushToServer();
        }
        // The identity fields come from the current game data, not from dataLocal.
        modelPushToServer.social_id = ELVOVEXGameData.Instance.User_ID;
        modelPushToServer.name = ELVOVEXGameData.Instance.User_Name;

        //convert boost
        modelPushToServer = ConvertBoostDictionary(modelPushToServer, dataLocal);
        //convert level

        modelPushToServer = ConvertCurrentLevelToDataSever(modelPushToServer, dataLocal._dictionary_LevelSelect);
     

        return modelPushToServer;
    }

    private ELVOVEXModelPushToServer ConvertBoostDictionary(ELVOVEXModelPushToServer modelPushToServer, ELVOVEXGameData.ELVOVEXMatchFruitData dataLocal)
    {
        modelPushToServer.boost.game_gems = dataLocal.game_gems;
        modelPushToServer.boost.consume_gems = dataLocal.comsume_gems;
        modelPushToServer.boost.game_play_counter = dataLocal.game_play_counter;
        modelPushToServer.boost.bomb = dataLocal._dictionary_Boosts.GetValue(BoostType.Bomb);
        modelPushToServer.boost.colorful_bomb = dataLocal._dictionary_Boosts.GetValue(BoostType.Colorful_bomb);
        modelPushToServer.boost.extra_moves = dataLocal._dictionary_Boosts.GetValue(BoostType.ExtraMoves);
        modelPushToServer.boost.extra_times = dataLocal._dictionary_Boosts.GetValue(BoostType.ExtraTime);
        modelPushToServer.boost.packages = dataLocal._dictionary_Boosts.GetValue(BoostType.Packages);
        modelPushToServer.boost.random_color = dataLocal._dictionary_Boosts.GetValue(BoostType.Random_color);
        modelPushToServer.boost.stripes = dataLocal._dictionary_Boosts.GetValue(BoostType.Stripes);
        modelPushToServer.boost.hand = dataLocal._dictionary_Boosts.GetValue(BoostType.Hand);
        return modelPushToServer;
    }

    private ELVOVEXModelPushToServer ConvertCurrentLevelToDataSever(ELVOVEXModelPushToServer modelPushToServer, Dictionary<int, Dictionary<string, int>> dict_level)
    {
        
        List<Levels> pushedLevels = new List<Levels>();
        Dictionary<int, Dictionary<string, int>> modifiedLevels = ELVOVEXGameSystem.Instance.detechLevelsNeedToPush.DetectLevel(dict_level);
        // Each inner dictionary finds its level number by comparing dictionary references against
        // the filtered entries. Each inner dictionary must hold "score" and "star" keys, or the
        // indexer throws.
        foreach (Dictionary<string, int> levelData in modifiedLevels.Values)
        {
            Levels level = new Levels();
            level.number = modifiedLevels.Where(e => e.Value == levelData).First().Key;
            level.score = levelData["score"];
            level.star = levelData["star"];
            pushedLevels.Add(level);

        } 

        modelPushToServer.levels = pushedLevels;
        return modelPushToServer;
    }



}



public class ELVOVEXDetectLevelsNeedToPush
{
    public ELVOVEXDetectLevelsNeedToPush()
    {

    }

    /// <summary>
    /// Returns the levels that appear both in List_Level_Modify and in dict_level. A level listed
    /// twice is added once, and listed levels missing from dict_level are skipped. The inner
    /// dictionaries are shared with dict_level.
    /// </summary>
    public Dictionary<int, Dictionary<string, int>> DetectLevel(Dictionary<int, Dictionary<string, int>> dict_level)
    {
        Dictionary<int, Dictionary<string, int>> _dictionary_from_data = new Dictionary<int, Dictionary<string, int>>();
        foreach (var item in ELVOVEXGameData.Instance.List_Level_Modify)
        {
            if (dict_level.ContainsKey(item) )
            {
                if (!_dictionary_from_data.ContainsKey(item))
                {
                    _dictionary_from_data.Add(item, dict_level[item]);
                }
                
            }

        }


       

        return _dictionary_from_data;
    }

    
    /// <summary>
    /// Adding a level does not persist it; only RemoveLevelModify writes the list to PlayerPrefs.
    /// </summary>
    public void AddLevelModify(int level)
    {
        if (!ELVOVEXGameData.Instance.List_Level_Modify.Contains(level))
        {
            ELVOVEXGameData.Instance.List_Level_Modify.Add(level);
        }
    }
    /// <summary>
    /// Stores the remaining list as JSON under the levelModify key, without calling
    /// PlayerPrefs.Save.
    /// </summary>
    public void RemoveLevelModify(int level)
    {
        ELVOVEXGameData.Instance.List_Level_Modify.Remove(level);
        PlayerPrefs.SetString("levelModify", JsonConvert.SerializeObject(ELVOVEXGameData.Instance.List_Level_Modify));
        
    }


    /// <summary>
    /// Clears only the stored PlayerPrefs value and saves it; the in-memory List_Level_Modify is
    /// left as it is.
    /// </summary>
    public void RemoveAll()
    {
        PlayerPrefs.SetString("levelModify", string.Empty);
        PlayerPrefs.Save();
    }
}
