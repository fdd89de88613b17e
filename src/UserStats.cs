/*
 * Keeps four user totals (match wins, match losses, goals scored and goals conceded) as strings in
 * a dictionary that is saved as JSON through DataUtils under Filename. Start loads and then saves,
 * so a missing file is created with zeros. Each property setter rewrites the whole file, and each
 * getter parses its entry and returns 0 when Stats is null or lacks the key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using EasyMobile;

/// <summary>
/// Keys shared by the in-memory Stats dictionary and the saved JSON.
/// </summary>
public static class UserStatsInfo
{
    public static string MatchesWins = "MatchesWins";
    public static string MatchesLost = "MatchesLost";
    public static string GoalsScored = "GoalsScored";
    public static string GoalsAgainst = "GoalsAgainst";
}
public class UserStats : MonoBehaviour
{
    /// <summary>
    /// Values are kept as text, so the saved JSON holds strings, which LoadStats reads back with a
    /// (string) cast.
    /// </summary>
    public Dictionary<string, string> Stats;

    public string Filename = "UserStats";
    void Start()
    {
        this.LoadStats();
        this.SaveStats();
    }

    /// <summary>
    /// A set is ignored while Stats is null, that is before LoadStats runs; otherwise the new value
    /// is written to disk at once.
    /// </summary>
    public int MatchesWins
    {
        get
        {
            if (Stats != null && Stats.ContainsKey(UserStatsInfo.MatchesWins))
            {
                return int.Parse(Stats[UserStatsInfo.MatchesWins]);
            }
            return 0;
        }
        set
        {
            if (Stats != null)
            {
                Stats[UserStatsInfo.MatchesWins] = value.ToString();
                SaveStats();
            }
        }
    }
    public int MatchesLost
    {
        get
        {
            if (Stats != null && Stats.ContainsKey(UserStatsInfo.MatchesLost))
            {
                return int.Parse(Stats[UserStatsInfo.MatchesLost]);
            }
            return 0;
        }
        set
        {
            if (Stats != null)
            {
                Stats[UserStatsInfo.MatchesLost] = value.ToString();
                SaveStats();
            }
        }
    }
    public int GoalsScored
    {
        get
        {
            if (Stats != null && Stats.ContainsKey(UserStatsInfo.GoalsScored))
            {
                return int.Parse(Stats[UserStatsInfo.GoalsScored]);
            }
            return 0;
        }
        set
        {
            if (Stats != null)
            {
                Stats[UserStatsInfo.GoalsScored] = value.ToString();
                SaveStats();
            }
        }
    }
    public int GoalsAgainst
    {
        get
        {
            if (Stats != null && Stats.ContainsKey(UserStatsInfo.GoalsAgainst))
            {
                return int.Parse(Stats[UserStatsInfo.GoalsAgainst]);
            }
            return 0;
        }
        set
        {
            if (Stats != null)
            {
                Stats[UserStatsInfo.GoalsAgainst] = value.ToString();
                SaveStats();
            }
        }
    }
    /// <summary>
    /// Always replaces Stats with a new dictionary. With saved data, the four entries are copied
    /// over as text. Without it, each setter stores 0 and writes the file, four writes in all.
    /// </summary>
    public void LoadStats()
    {
        Stats = new Dictionary<string, string>();

        string data = DataUtils.Retrieve(Filename);

        if (!string.IsNullOrEmpty(data))
        {
            IDictionary dict = (IDictionary)JsonReader.Deserialize(data);

            string matchesWins = (string)dict[UserStatsInfo.MatchesWins];
            string matchesLost = (string)dict[UserStatsInfo.MatchesLost];
            string goalsScored = (string)dict[UserStatsInfo.GoalsScored];
            string goalsAgainst = (string)dict[UserStatsInfo.GoalsAgainst];

            Debug.Log(matchesLost);

            Stats.Add(UserStatsInfo.MatchesWins, matchesWins);
            Stats.Add(UserStatsInfo.MatchesLost, matchesLost);
            Stats.Add(UserStatsInfo.GoalsScored, goalsScored);
            Stats.Add(UserStatsInfo.GoalsAgainst, goalsAgainst);
        }
        else
        {
            MatchesWins = 0;
            MatchesLost = 0;
            GoalsAgainst = 0;
            GoalsScored = 0;
        }
    }
    /// <summary>
    /// Overwrites the file with every entry currently in Stats.
    /// </summary>
    public void SaveStats()
    {
        DataUtils.Store(JsonWriter.Serialize(Stats), Filename);
    }
}
