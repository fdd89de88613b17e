/*
 * Holds one tournament cup's settings and its start and end counters. The counters live in
 * encrypted prefs under keys built from name, default to 0, and are shared by cups with the same
 * name.
 */
using UnityEngine;

public class TournamentCup {

    #region Variables & Properties

    public string name;
    public int matches;
    public int prize;
    public bool locked;
    public bool won;
    public int unlockprice;

    public int TimesStarted
    {
        get { return EncryptedPlayerPrefs.GetInt("TournamentCup_" + name + "_timesStarted", 0); }
        set { EncryptedPlayerPrefs.SetInt("TournamentCup_" + name + "_timesStarted", value); }
    }

    public int TimesEnded
    {
        get { return EncryptedPlayerPrefs.GetInt("TournamentCup_" + name + "_timesEnded", 0); }
        set { EncryptedPlayerPrefs.SetInt("TournamentCup_" + name + "_timesEnded", value); }
    }

    #endregion
}
