using System;

/// <summary>
/// One leaderboard row; user_id "0" is the player.
/// </summary>
[Serializable]
public class UserRankInfo
{
    public string user_name;
    public string country_id;
    public int rank_id;
    public string user_id;
    public int time;
    public DateTime dataTime;
}
