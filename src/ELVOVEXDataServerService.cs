/*
 * Pulls the player's saved progress from the server and turns it into a match-fruit data object.
 * It then asks the conflict resolver whether the server copy, the local copy or the player's
 * choice should win. PullDataFromServer checks connectivity and login, then passes
 * GetDataFromServerCallBack to the parsing service. That callback applies the outcome and fires
 * the static onCompleted or onFialed actions. data_from_server stays alive between the callback
 * and the two dialog handlers, so the cloud choice can reuse the converted data later.
 */
using UnityEngine;
using System;

using Newtonsoft.Json;
public class ELVOVEXDataServerService 
{

    public ELVOVEXDataServerService()
    {
        _serverParsingService = ELVOVEXGameSystem.Instance.serverParsingService;
    }

    /// <summary>
    /// These static actions are shared by every instance, so subscribers must assign them before
    /// PullDataFromServer is called.
    /// </summary>
    public static Action onCompleted;
    public static Action onFialed;

    private ELVOVEXServerParsingService _serverParsingService;

    /// <summary>
    /// This buffer is reused: ConvertData overwrites its fields on each pull, and
    /// ResolveTakeCloudData reads it after the dialog closes.
    /// </summary>
    private ELVOVEXGameData.ELVOVEXMatchFruitData data_from_server = new ELVOVEXGameData.ELVOVEXMatchFruitData();
  
    public void PullDataFromServer()
    {
     
        // Being offline or not logged in ends the pull at once with onFialed, and no request is
        // sent.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (onFialed != null)
            {
                onFialed();
            }
            return;
        }

        if (!ELVOVEXGameSystem.Instance.facebookService.IsUserLogin())
        {
            if (onFialed != null)
            {
                onFialed();
            }
            return;
        }

        string playerID = ELVOVEXGameData.Instance.User_ID;
        string nameUser = ELVOVEXGameData.Instance.User_Name;
        string email = ELVOVEXGameData.Instance.User_Email;
        _serverParsingService.GetPlayerData(playerID, nameUser, email, GetDataFromServerCallBack);
    }

    /// <summary>
    /// results is null when the request failed, when the response body was empty, or when it had no
    /// data field.
    /// </summary>
    private void GetDataFromServerCallBack(ELVOVEXDataServerModel results)
    {
        if (results == null)
        {
            if (onFialed != null)
            {
                onFialed();
            }
            return;
        }
        data_from_server = ELVOVEXGameSystem.Instance.serializeDataFromServer.ConvertData(data_from_server, results);

        if (data_from_server == null)
        {
            return;
        }
        SERVERCONFLICTRESULTS conflict = ELVOVEXGameSystem.Instance.resolveConflictFromServer.FindConflict(data_from_server);
      
       
        if (conflict == SERVERCONFLICTRESULTS.SERVER_DATA)
        {
            ELVOVEXGameSystem.Instance.SetGameData(ELVOVEXGameData.Instance, data_from_server);
            ELVOVEXGameData.Instance.saveLoadData.SaveLocal();
        }
        else if (conflict == SERVERCONFLICTRESULTS.LOCAL_DATA)
        {
            // When local wins, every local level key is marked as modified so the next push
            // uploads all of them, and Save is called rather than SaveLocal.
            foreach (int levelnum in ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect.Keys)
            {
                ELVOVEXGameData.Instance.SetToListLevelModify(levelnum);
            }
            ELVOVEXGameData.Instance.saveLoadData.Save();
        }
        else if (conflict == SERVERCONFLICTRESULTS.CONFLICT_LOCAL_SERVER)
        {
            // The dialog does not block, so onCompleted below fires before the player picks a
            // side.
            ELVOVEXGameSystem.Instance._navigator.ShowDialogCloudConflict(ResolveTakeCloudData, ResolveTakeLocalData);
        }
        if (onCompleted != null)
        {
            onCompleted();
        }

    }

    private void ResolveTakeCloudData()
    {
        if (data_from_server != null)
        {
            ELVOVEXGameSystem.Instance.SetGameData(ELVOVEXGameData.Instance, data_from_server);
            ELVOVEXGameData.Instance.saveLoadData.Save();
        }
    }

    private void ResolveTakeLocalData()
    {
        foreach (int levelnum in ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect.Keys)
        {
            ELVOVEXGameData.Instance.SetToListLevelModify(levelnum);

        }


        ELVOVEXGameData.Instance.saveLoadData.Save();
    }
}
