/*
 * Tracks the player's career totals: matches played, matches won, leagues, cups and goals. Every
 * change goes through a property setter, which copies all five totals to the Blackboard, writes
 * them to EncryptedPlayerPrefs and then submits the changed total to its leaderboard. Awake seeds
 * the fields from the Blackboard, and the increment helpers just add to a property so that the
 * setter's save and report always run. Scores are submitted only while the user is authenticated;
 * otherwise the value is saved but not reported.
 */
using UnityEngine;

public class SingletonLeaderboardManager : Singleton<SingletonLeaderboardManager> {

    #region SingletonExtension
    protected SingletonLeaderboardManager () {}
    #endregion
	
    private int _currentMatchesPlayed;
    /// <summary>
    /// The only setter with no leaderboard report; it just persists.
    /// </summary>
    public int currentMatchesPlayed
    {
        get{
            return _currentMatchesPlayed;
        }
        set{
            _currentMatchesPlayed = value;
            savePlayerPrefsData();
        }
    }

    private int _currentWonMatches;
    /// <summary>
    /// After saving, it reports to "wonmatches", and that report can also unlock the first-victory
    /// achievement.
    /// </summary>
    public int currentWonMatches
    {
        get{
            return _currentWonMatches;
        }
        set{
            _currentWonMatches = value;
            savePlayerPrefsData();
            ReportScoreWonMatches(_currentWonMatches);
        }
    }

    private int _currentLeagues;
    public int currentLeagues
    {
        get{
            return _currentLeagues;
        }
        set{
            _currentLeagues = value;
            savePlayerPrefsData();
            ReportScoreWonLeagues(_currentLeagues);
        }
    }

    private int _currentCups;
    public int currentCups
    {
        get{
            return _currentCups;
        }
        set{
            _currentCups = value;
            savePlayerPrefsData();
            ReportScoreWonCups(_currentCups);
        }
    }

    private int _currentGoals;
    public int currentGoals
    {
        get{
            return _currentGoals;
        }

        set{
            _currentGoals = value;
            savePlayerPrefsData();
            ReportScoreTopGoals(_currentGoals);
        }
    }

    /// <summary>
    /// Reads the totals from the Blackboard, so the Blackboard must already hold loaded values when
    /// this object wakes.
    /// </summary>
    void Awake()
    {
        loadPlayerPrefsData();
    }
	
    public void postMatchedIncreasingByOne()
    {
        currentMatchesPlayed = currentMatchesPlayed + 1;
    }
	
    public void postWonMatchedIncreasingByOne()
    {
        currentWonMatches = currentWonMatches + 1;
    }
	
    public void postWonLeagueIncreasingByOne()
    {
        currentLeagues = currentLeagues + 1;
    }
	
    public void postWonCupIncreasingByOne()
    {
        currentCups = currentCups + 1;
    }
	
    /// <summary>
    /// Adds the given number to the current total. For example, with 10 goals, a call with 3 stores
    /// 13, saves all totals and submits 13 to "topscorer".
    /// </summary>
    public void postGoalsScoredIncreasingByNumber(int number)
    {
        currentGoals = currentGoals + number;
    }
	

    /// <summary>
    /// Builds a fresh social-gaming instance on each call; every report below does the same.
    /// </summary>
    private bool PlayerIsLogged()
    {
        return ElmeNex.HeadSoccer.Social.Gaming.SocialGamingFactory.Build(false).IsUserAuthenticated();
    }
	
    private void ReportScoreWonMatches(int numberMatches)
    {
        if (PlayerIsLogged())
        {
            ElmeNex.HeadSoccer.Social.Gaming.SocialGamingFactory.Build(false).SubmitToLeaderBoard("wonmatches", numberMatches, null);
            // The "firstVictory" key makes sure the achievement unlock is sent at most once. The
            // flag is set only when the player is logged in at the time of a win.
            int firstVictoryAchievement = EncryptedPlayerPrefs.GetInt("firstVictory", 0);
            if (firstVictoryAchievement == 0)
            {
                ElmeNex.HeadSoccer.Social.Gaming.SocialGamingFactory.Build(false).UnlockAchievement("firstVictory");
                EncryptedPlayerPrefs.SetInt("firstVictory", 1);
            }
        }
    }

    private void ReportScoreWonLeagues(int numberLeagues)
    {
        if (PlayerIsLogged())
        {
            ElmeNex.HeadSoccer.Social.Gaming.SocialGamingFactory.Build(false).SubmitToLeaderBoard("wonleagues", numberLeagues, null);
        }
    }

    private void ReportScoreWonCups(int numberCups)
    {
        if (PlayerIsLogged())
        {
            ElmeNex.HeadSoccer.Social.Gaming.SocialGamingFactory.Build(false).SubmitToLeaderBoard("woncups", numberCups, null);
        }
    }
	
    private void ReportScoreTopGoals(int numberGoals)
    {
        if (PlayerIsLogged())
        {
            Debug.Log("Player is logged. Checking the top score goals achievement...");
            // The callback only logs the result; a failed submission is not retried.
            ElmeNex.HeadSoccer.Social.Gaming.SocialGamingFactory.Build(false).SubmitToLeaderBoard("topscorer", numberGoals, (bool success) =>
            {
                // handle success or failure
                if (success)
                {
                    Debug.Log("Score Top Goals -- Report Score submitted correctly to Play Services");
                }
                else
                {
                    Debug.LogError("Score Top Goals -- Report Score submitted correctly to Play Services but not success");
                }
            });
        }
    }
    
    /// <summary>
    /// Despite its name, it reads from the Blackboard rather than from EncryptedPlayerPrefs, and it
    /// writes the backing fields so that no setter, save or report runs.
    /// </summary>
    public void loadPlayerPrefsData()
    {
        _currentMatchesPlayed = Singleton<Blackboard>.Instance.currentMatchesPlayed;
        _currentWonMatches = Singleton<Blackboard>.Instance.currentWonMatches;
        _currentLeagues = Singleton<Blackboard>.Instance.currentLeagues;
        _currentCups = Singleton<Blackboard>.Instance.currentCups;
        _currentGoals = Singleton<Blackboard>.Instance.currentGoals;
    }
	
    /// <summary>
    /// The Blackboard is updated first, and the stored values are then read back from it. Matches
    /// played is saved under "_currentMatches", so that key must stay as it is for existing saves
    /// to load.
    /// </summary>
    public void savePlayerPrefsData()
    {
        Singleton<Blackboard>.Instance.currentMatchesPlayed = _currentMatchesPlayed;
        Singleton<Blackboard>.Instance.currentWonMatches = _currentWonMatches;
        Singleton<Blackboard>.Instance.currentLeagues = _currentLeagues;
        Singleton<Blackboard>.Instance.currentCups = _currentCups;
        Singleton<Blackboard>.Instance.currentGoals = _currentGoals;

        EncryptedPlayerPrefs.SetInt("_currentMatches", Singleton<Blackboard>.Instance.currentMatchesPlayed);
        EncryptedPlayerPrefs.SetInt("_currentWonMatches", Singleton<Blackboard>.Instance.currentWonMatches);
        EncryptedPlayerPrefs.SetInt("_currentLeagues", Singleton<Blackboard>.Instance.currentLeagues);
        EncryptedPlayerPrefs.SetInt("_currentCups", Singleton<Blackboard>.Instance.currentCups);
        EncryptedPlayerPrefs.SetInt("_currentGoals", Singleton<Blackboard>.Instance.currentGoals);
        EncryptedPlayerPrefs.Save();

    }
}
