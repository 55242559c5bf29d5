/*
 * Compares the server's progress with the local copy by play count and consumed gems, and names
 * which side to keep. A side wins when it leads on play count and has also consumed at least as
 * many gems. A play-count lead paired with fewer consumed gems yields CONFLICT_LOCAL_SERVER. On
 * equal play counts the gem totals alone decide, with ties going to local.
 */
using UnityEngine;

public class ELVOVEXResolveConflictFromServer
{
    public ELVOVEXResolveConflictFromServer()
    {
        
    }
    public SERVERCONFLICTRESULTS FindConflict(ELVOVEXGameData.ELVOVEXMatchFruitData serverData)
    {
        // Null server data counts as a win for the local data.
        if (serverData == null)
        {
            return SERVERCONFLICTRESULTS.LOCAL_DATA;
        }
     
        ELVOVEXGameData.ELVOVEXMatchFruitData _localData = ELVOVEXGameData.Instance.matchFruitData;
        // Example: local has 10 plays and 5 gems, the server has 8 plays and 7 gems; local leads
        // on plays but not on gems, so the result is a conflict.
        if (_localData.game_play_counter > serverData.game_play_counter)
        {
            if (_localData.comsume_gems >= serverData.comsume_gems)
            {
             
                return (SERVERCONFLICTRESULTS.LOCAL_DATA);
            }
            else
            {
                return SERVERCONFLICTRESULTS.CONFLICT_LOCAL_SERVER ;
            }
        }
        else if (_localData.game_play_counter < serverData.game_play_counter)
        {
            if (serverData.comsume_gems >= _localData.comsume_gems)
            {
                return SERVERCONFLICTRESULTS.SERVER_DATA;
            }
            else
            {
                return SERVERCONFLICTRESULTS.CONFLICT_LOCAL_SERVER;
            }
        }
        else
        {
            if (_localData.comsume_gems >= serverData.comsume_gems)
            {
                return SERVERCONFLICTRESULTS.LOCAL_DATA;
            }
            else
            {
                return SERVERCONFLICTRESULTS.SERVER_DATA;
            }
        }

        
    }
 
}
