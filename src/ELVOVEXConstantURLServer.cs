/*
 * Holds the server address constants and the classes that mirror the server's JSON for a player
 * profile, boost counts, per-level results and score lists. Each response class pairs an integer
 * code with a payload. The profile, push and scoreboard models create empty members in their
 * constructors, so a newly built object has no null boost, levels or data until deserialization
 * assigns them.
 */
using System.Collections.Generic;
using UnityEngine;


public class ELVOVEXConstanURL {
	public const string url_get  = "https://game-server.example/match3/script/get_all_users.php";
	public const string method  = "getPlayerJsonMatchingId";

}


#region DataServerModel

[System.Serializable]
public class BoostData
{

    public int game_gems { get; set; }
    public int consume_gems { get; set; }

    public int game_play_counter { get; set; }

    public int stripes { get; set; }
    public int packages { get; set; }
    public int colorful_bomb { get; set; }
    public int extra_moves { get; set; }

    public int extra_times { get; set; }
    public int hand { get; set; }
    public int random_color { get; set; }
    public int bomb { get; set; }
}


[System.Serializable]
public class Levels
{

    public int number { get; set; }
    public int star { get; set; }
    public int score { get; set; }
}


[System.Serializable]
public class ELVOVEXDataServerModel
{

    public string facebook_id { get; set; }
    public string name { get; set; }
    public string email { get; set; }
	/// <summary>
	/// boost and levels are public fields rather than properties, and Newtonsoft.Json serializes
	/// both kinds of member.
	/// </summary>
	public BoostData boost;
	public List<Levels> levels;
	public  ELVOVEXDataServerModel(){
		this.boost = new BoostData();
		this.levels = new List<Levels> ();
	}

}

[System.Serializable]
public class ELVOVEXModelPushToServer
{

    /// <summary>
    /// The outgoing model names the user key social_id, while the received model names it
    /// facebook_id.
    /// </summary>
    public string social_id { get; set; }
    public string name { get; set; }
    public string email { get; set; }
    public BoostData boost;
    public List<Levels> levels;
    public ELVOVEXModelPushToServer()
    {
        this.boost = new BoostData();
        this.levels = new List<Levels>();
    }

}



[System.Serializable]
public class ELVOVEXDataLevelTopScore
{

	public int id { get; set; }
	public string name { get; set; }
	public string social_id { get; set; }
	/// <summary>
	/// The same score, star and social_id names appear on ELVOVEXFriendTopLevel, which adds the
	/// level number.
	/// </summary>
	public int score { get; set; }//score
	public int star { get; set; }
}


[System.Serializable]
public class ELVOVEXDataRespone {
	public int code { get; set; }
	public ELVOVEXDataServerModel data;
	public  ELVOVEXDataRespone(){
		this.data = new ELVOVEXDataServerModel ();
	}
}

[System.Serializable]
public class ELVOVEXDataResponeScoreBoard {
	public int code { get; set; }
	public List<ELVOVEXDataLevelTopScore> data;
	public  ELVOVEXDataResponeScoreBoard(){
		this.data = new List<ELVOVEXDataLevelTopScore>();
	}
}

/// <summary>
/// No constructor here, so data stays null when the JSON lacks it, unlike the scoreboard response
/// whose list starts empty.
/// </summary>
[System.Serializable]
public class ELVOVEXDataResponeFriendTopLevel {
	public int code { get; set; }
	public List<ELVOVEXFriendTopLevel> data;
}
[System.Serializable]
public class ELVOVEXFriendTopLevel {
	public int id { get; set; }
	public int number { get; set; }
	public int star { get; set; }
	public int score { get; set; }
	public string social_id { get; set; }
}
#endregion
