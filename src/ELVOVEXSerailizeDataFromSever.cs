/*
 * Turns a server response model into the game's local match-fruit data. GetDataJson works from raw
 * JSON, and ConvertData works from an already parsed model. ConvertData copies the gem and play
 * counters, then rebuilds the boost and level dictionaries, reusing the existing dictionary
 * objects when they are present.
 */
using UnityEngine;
using System.Collections.Generic;

using Newtonsoft.Json;
public class ELVOVEXSerailizeDataFromSever
{
    public ELVOVEXDataServerModel _dataServerModel;

    public ELVOVEXSerailizeDataFromSever()
    {
        _dataServerModel = new ELVOVEXDataServerModel();
    }



    /// <summary>
    /// If deserialization yields null, a new unfilled data object is returned rather than null.
    /// </summary>
    public ELVOVEXGameData.ELVOVEXMatchFruitData GetDataJson(string json)
    {
        ELVOVEXDataServerModel jsonResponse = JsonConvert.DeserializeObject<ELVOVEXDataServerModel>(json);
        ELVOVEXGameData.ELVOVEXMatchFruitData data = new ELVOVEXGameData.ELVOVEXMatchFruitData();
        if (jsonResponse != null)
        {
            data = ConvertData(data, jsonResponse);
        }

        return data;
    }

    /// <summary>
    /// The passed data object is changed and also returned, and callers such as the pull service
    /// assign the result back. dataServerModel.boost must be non-null.
    /// </summary>
    public ELVOVEXGameData.ELVOVEXMatchFruitData ConvertData(ELVOVEXGameData.ELVOVEXMatchFruitData data, ELVOVEXDataServerModel dataServerModel)
    {
        data.game_gems = dataServerModel.boost.game_gems;
        data.game_play_counter = dataServerModel.boost.game_play_counter;
        data.comsume_gems = dataServerModel.boost.consume_gems;

        data._dictionary_Boosts = ConvertToBoostData(data._dictionary_Boosts, dataServerModel);
        data._dictionary_LevelSelect = ConvertToLevelSelectData(data._dictionary_LevelSelect, dataServerModel);


        return data;
    }

    private Dictionary<BoostType, int> ConvertToBoostData(Dictionary<BoostType, int> boostData_convert, ELVOVEXDataServerModel dataServerModel)
    {
        if (boostData_convert == null)
        {
            boostData_convert = new Dictionary<BoostType, int>();
        }
        // Clearing first stops boosts that are absent from the server from surviving out of
        // earlier data. Each of the eight server fields is then written under its BoostType.
        boostData_convert.Clear();
        boostData_convert.ChangeValue(BoostType.Bomb, dataServerModel.boost.bomb);
        boostData_convert.ChangeValue(BoostType.Packages, dataServerModel.boost.packages);
        boostData_convert.ChangeValue(BoostType.Colorful_bomb, dataServerModel.boost.colorful_bomb);
        boostData_convert.ChangeValue(BoostType.Random_color, dataServerModel.boost.random_color);
        boostData_convert.ChangeValue(BoostType.ExtraMoves, dataServerModel.boost.extra_moves);
        boostData_convert.ChangeValue(BoostType.ExtraTime, dataServerModel.boost.extra_times);
        boostData_convert.ChangeValue(BoostType.Hand, dataServerModel.boost.hand);
        boostData_convert.ChangeValue(BoostType.Stripes, dataServerModel.boost.stripes);
        return boostData_convert;


    }

    private Dictionary<int, Dictionary<string, int>> ConvertToLevelSelectData(Dictionary<int, Dictionary<string, int>> levelSelect, ELVOVEXDataServerModel dataServerModel)
    {
        if (levelSelect == null)
        {
            levelSelect = new Dictionary<int, Dictionary<string, int>>();
        }
        // Clearing first makes levels replace the old ones rather than merge with them. Each level
        // becomes an inner dictionary keyed "score" and "star". Add throws if two server levels
        // share a number, and a null levels list throws in the foreach.
        levelSelect.Clear();

        foreach (Levels level in dataServerModel.levels)
        {

            Dictionary<string, int> levelEntry = new Dictionary<string, int>();
            levelEntry.Add("score", level.score);
            levelEntry.Add("star", level.star);
            levelSelect.Add(level.number, levelEntry);

        }

     


        return levelSelect;

    }


}
