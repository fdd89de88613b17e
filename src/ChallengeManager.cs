/*
 * Keeps per-team match challenges in a lazily created singleton: a dictionary from team ID to a
 * list of six challenge records, persisted through a DataStore under the key "ChallengesInfo".
 * LoadChallenges reads the saved data or, when none exists, builds fresh defaults and saves them.
 * It also adds defaults for teams that are in CompetitionManager's team list but not in the save.
 * Callers fetch a team's list, replace it and write back through SaveChallengesForTeam or Save,
 * and ResetControlAttributes clears the three per-match flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeManager
{
	#region Public methods
    /// <summary>
    /// Maps team ID to that team's challenges; null until CreateChallenges or LoadChallenges runs.
    /// </summary>
    public Dictionary<string,List<Challenge>> Challenges;
    /// <summary>
    /// Shape written to disk: the inner dictionary keys each challenge by its list index as a
    /// string.
    /// </summary>
    private Dictionary<string, Dictionary<string, Challenge>> ChallengesToSerialize;

	#endregion

    /// <summary>
    /// These three flags are cleared together by ResetControlAttributes.
    /// </summary>
    public bool PowerUpUsedInMatch;
    public bool SprintUsedInMatch;
    public bool OnlyGoalsInRivalFieldInMatch;

	#region Constructors

	/// <summary>
	/// Protected, so instances come only through Instance or a subclass.
	/// </summary>
	protected ChallengeManager()
	{
        
	}

	private static ChallengeManager instance = null;


	/// <summary>
	/// Created on first access, with no locking around the null check.
	/// </summary>
	public static ChallengeManager Instance 
	{
		get
		{
			if (instance == null) 
			{
				instance = new ChallengeManager();
			}

			return instance;
		}
	}

    /// <summary>
    /// Created on first save or first load, so either can be the first call.
    /// </summary>
    private DataStore<Dictionary<string, Dictionary<string, Challenge>>> dataStore;

	#endregion

	#region Private methods
    /// <summary>
    /// Rebuilds the whole on-disk form from Challenges on every call and stores it, so one save
    /// persists changes to any team. A list [A, B] under team "X" becomes {"X": {"0": A, "1": B}}.
    /// Challenges must be non-null or the foreach throws.
    /// </summary>
    private void SerializeAndSave()
    {
        if(dataStore == null)
            dataStore = new DataStore<Dictionary<string, Dictionary<string, Challenge>>>();

        ChallengesToSerialize = new Dictionary<string, Dictionary<string, Challenge>>();
        ChallengesToSerialize.Clear();
        foreach(var keyData in Challenges)
        {
            Dictionary<string ,Challenge> tempChallengesTeam = new Dictionary<string, Challenge>();
            for(int i = 0; i < keyData.Value.Count; i++)
            {
                Challenge aux = keyData.Value[i];
                tempChallengesTeam.Add(i.ToString(), aux); 
            }
            ChallengesToSerialize.Add(keyData.Key, tempChallengesTeam);
        }
        this.dataStore.Store(ChallengesToSerialize, "ChallengesInfo");
    }

    #endregion

    #region Public methods
    /// <summary>
    /// Replaces all challenges with six defaults for each team in CompetitionManager.Instance.Teams
    /// and saves at once. Teams must already be loaded, and a repeated team ID makes Add throw.
    /// </summary>
    public void CreateChallenges()
    {
        Debug.Log("Creating challenges");
        Challenges = new Dictionary<string, List<Challenge>>();

        foreach(Team info in CompetitionManager.Instance.Teams)
        {
            List<Challenge> temp = new List<Challenge>();
            // The six challenges are built in a fixed order, and each one's index also becomes its
            // save key.
            for(int i = 0; i < 6; i++)
            {
                Challenge aux = new Challenge();

                aux.Completed = false;
                aux.Showed = false;
                // -1 means no goal threshold; only the more-than-goals and goal-difference types
                // overwrite it, with 8 and 5.
                aux.Goals = -1;
                if(i == 0)
                {
                    aux.Type = ChallengeType.Type1_GoalsAgainst;
                    aux.Description = "No goals against";
                }
                if(i == 1)
                {
                    aux.Type = ChallengeType.Type2_WithoutPU;
                    aux.Description = "Win without using PowerUP";
                }
                if(i == 2)
                {
                    aux.Type = ChallengeType.Type3_MoreThanXGoals;
                    aux.Description = "Score more than 8 goals";
                    aux.Goals = 8;
                }
                if(i == 3)
                {
                    aux.Type = ChallengeType.Type4_GoalsDifference;
                    aux.Description = "Win by five or more Goals";
                    aux.Goals = 5;
                }
                if(i == 4)
                {
                    aux.Type = ChallengeType.Type5_OnlyGoalsInRivalField;
                    aux.Description = "Only Goals from the opponent field";
                }
                if(i == 5)
                {
                    aux.Type = ChallengeType.Type6_WithoutSprint;
                    aux.Description = "Win without using Dash";
                }

                temp.Add(aux);
            }

            this.Challenges.Add(info.ID, temp);
        }
        this.SerializeAndSave();
    }

    /// <summary>
    /// Loads from the store, falls back to CreateChallenges when nothing was saved, then adds
    /// defaults for any team missing from the save.
    /// </summary>
    public void LoadChallenges()
    {
        if(dataStore == null)
            dataStore = new DataStore<Dictionary<string, Dictionary<string, Challenge>>>();
        
        // Null means no saved data; CreateChallenges then builds and saves defaults, and the
        // method returns early.
        ChallengesToSerialize = dataStore.Retrieve("ChallengesInfo");

        if(ChallengesToSerialize == null)
        {
            this.CreateChallenges();
            return;
        }

        Challenges = new Dictionary<string, List<Challenge>>();
        Challenges.Clear();
        foreach(var key in ChallengesToSerialize)
        {
            List<Challenge> tempChallenges = new List<Challenge>();
            // List order follows the inner dictionary's enumeration of the index keys.
            foreach(var keyChallenge in key.Value)
            {
                tempChallenges.Add(keyChallenge.Value);
            }
            this.Challenges.Add(key.Key, tempChallenges);
        }

        // Teams that are in the team list but not in the save get default challenges here; these
        // live in memory and reach disk only on the next save.
        foreach(Team info in CompetitionManager.Instance.Teams)
        {
            if(this.Challenges.ContainsKey(info.ID))
            {
                //team exists -> do nothing
            }
            else{
                //team not exist-> create challenges for this team
                List<Challenge> temp = new List<Challenge>();
                for(int i = 0; i < 6; i++){
                    Challenge aux = new Challenge();

                    aux.Completed = false;
                    aux.Showed = false;
                    aux.Goals = -1;
                    if(i == 0)
                    {
                        aux.Type = ChallengeType.Type1_GoalsAgainst;
                        aux.Description = "No goals against";
                    }
                    if(i == 1)
                    {
                        aux.Type = ChallengeType.Type2_WithoutPU;
                        aux.Description = "Win without using PowerUP";
                    }
                    if(i == 2)
                    {
                        aux.Type = ChallengeType.Type3_MoreThanXGoals;
                        aux.Description = "Score more than 8 goals";
                        aux.Goals = 8;
                    }
                    if(i == 3)
                    {
                        aux.Type = ChallengeType.Type4_GoalsDifference;
                        aux.Description = "Win by five or more Goals";
                        aux.Goals = 5;
                    }
                    if(i == 4)
                    {
                        aux.Type = ChallengeType.Type5_OnlyGoalsInRivalField;
                        aux.Description = "Only Goals from the opponent field";
                    }
                    if(i == 5)
                    {
                        aux.Type = ChallengeType.Type6_WithoutSprint;
                        aux.Description = "Win without using Dash";
                    }

                    temp.Add(aux);
                }
                this.Challenges.Add(info.ID, temp);
            }
        }
        Debug.Log("LoadChallenges LOADED");
    }

    /// <summary>
    /// Returns null before any load or create; an ID with no entry makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public List<Challenge> GetChallengesForTeam(Team team)
    {
        if(this.Challenges == null)
            return null;

        return this.Challenges[team.ID];
    }

    /// <summary>
    /// Adds or replaces this team's list, then rewrites every team's challenges to disk.
    /// </summary>
    public void SaveChallengesForTeam(Team team, List<Challenge> challenges)
    {
        Challenges[team.ID] = challenges;
        this.SerializeAndSave();
    }

    public void Save()
    {
        this.SerializeAndSave();
    }

    public void ResetControlAttributes()
    {
        PowerUpUsedInMatch = false;
        SprintUsedInMatch = false;
        OnlyGoalsInRivalFieldInMatch = false;
    }
    #endregion
}
