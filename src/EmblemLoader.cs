/*
 * Drives an emblem selector in the team menu. It shows the team at a shared index for either the
 * user side or the CPU side and writes that choice to the Blackboard. LoadEmblems picks the side
 * from the parent object's name when the object is enabled or started. The previous and next
 * handlers step MenuManager's userEmblemIndex or cpuEmblemIndex with wraparound, skipping teams
 * that CompetitionManager marks invalid. These paths end in LoadSelectedEmblem, which fills the
 * emblem, name, stadium, rating and powerup widgets from the EmblemFather lists and raises
 * OnEmblemLoaded; the CPU steppers also refresh the challenge counter and medal.
 */
using UnityEngine;
using System.Collections.Generic;
using RFM.Enums.Team;
using RFM.Enums;

public class EmblemLoader : EmblemFather 
{
	
	#region Events
	/// <summary>
	/// Static, so listeners are shared by every instance. It fires inside LoadSelectedEmblem and
	/// again at the end of LoadEmblems, so one LoadEmblems call on a selector parent raises it
	/// twice.
	/// </summary>
	public static System.Action OnEmblemLoaded;
	#endregion
	
	public GameObject emblem;
	public GameObject player;
	public GameObject label;
	public GameObject rating;
	public GameObject powerup;
	public GameObject stadium;
	
	/// <summary>
	/// Shows the completed challenges against the current CPU team, written as "count/6" by
	/// UpdateLabelChallengeAndMedal.
	/// </summary>
	public UILabel labelChallengesAgainsTeam;
	public UISprite spriteMedalChallenges;

	#region Functions
	#region MonoBehaviour Functions
	void Awake()
	{	
	}
	
	/// <summary>
	/// Reloads each time the selector is reactivated, so it reflects indices changed while it was
	/// hidden.
	/// </summary>
	void OnEnable() 
	{
		LoadEmblems();
	}
	
	/// <summary>
	/// Parents named "Team Emblem Selector" or "Survival Emblem Selector" load the user side, and
	/// "Opponent Emblem Selector" loads the CPU side. Under any other parent nothing is loaded or
	/// written, but OnEmblemLoaded still fires.
	/// </summary>
	void LoadEmblems()
	{
		if(gameObject.transform.parent.name == "Team Emblem Selector" || gameObject.transform.parent.name == "Survival Emblem Selector")
		{
			LoadSelectedEmblem( MenuManager.Instance.userEmblemIndex );
			Singleton<Blackboard>.Instance.userPlayerSelectedTeam = MenuManager.Instance.teamsIdList[ MenuManager.Instance.userEmblemIndex ];
		}
		else if( gameObject.transform.parent.name == "Opponent Emblem Selector" )
		{	
			LoadSelectedEmblem( MenuManager.Instance.cpuEmblemIndex );
			Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam = MenuManager.Instance.teamsIdList[ MenuManager.Instance.cpuEmblemIndex ];
		}


        #region CommonEvents
        if (OnEmblemLoaded != null)
        {
            OnEmblemLoaded();
        }
        #endregion
    }
    /// <summary>
    /// On the first activation Unity runs OnEnable before Start, so LoadEmblems runs twice; later
    /// activations run it only through OnEnable.
    /// </summary>
    void Start()
	{
	    LoadEmblems();
	}
	#endregion
	
    #region Public Methods
	/// <summary>
	/// Steps the user's selection back one team, wrapping from the first entry to the last and
	/// skipping invalid teams. It then stores the index for the pre-match screen, the team ID and
	/// its player list, and shows the team.
	/// </summary>
	public void UsersPreviousEmblem()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button" , SoundInterruptType.Interrupt);
		MenuManager.Instance.userEmblemIndex--;

		// Teams selection
		bool mustContinue = false;

		// Check for every team they are in the current division
		do {
			if( MenuManager.Instance.userEmblemIndex < 0 )
			{
				MenuManager.Instance.userEmblemIndex = (MenuManager.Instance.teamsIdList.Count -1);
			}
			foreach(Team team in CompetitionManager.Instance.Teams)
			{
				if(team.isValid == false && team.ID == MenuManager.Instance.teamsIdList[MenuManager.Instance.userEmblemIndex])
				{
					MenuManager.Instance.userEmblemIndex --;
					mustContinue = true;
					break;
				}
				mustContinue = false;  
			}
		} while(mustContinue);

		// EmblemLoaderInPreMatch reads this to pick the user's rating.
		Singleton<Blackboard>.Instance.userEmblemIndexForPreMatch = MenuManager.Instance.userEmblemIndex;

		Singleton<Blackboard>.Instance.userPlayerSelectedTeam = MenuManager.Instance.teamsIdList[ MenuManager.Instance.userEmblemIndex ];
		// playersDictionary is keyed by team ID, so the ID must be written to the Blackboard
		// before this lookup.
		MenuManager.Instance.playersOfTheUserTeam = Blackboard.Instance.playersDictionary[Blackboard.Instance.userPlayerSelectedTeam];
		LoadSelectedEmblem( MenuManager.Instance.userEmblemIndex );
	}
	
	/// <summary>
	/// Mirrors UsersPreviousEmblem going forward: an index past the end wraps to 0, and invalid
	/// teams are skipped by incrementing.
	/// </summary>
	public void UsersNextEmblem()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button", SoundInterruptType.Interrupt);

		MenuManager.Instance.userEmblemIndex++;
		
		// Teams selection
		bool mustContinue = false;
		
		// Check for every team they are in the current division
		do {
			if( MenuManager.Instance.userEmblemIndex >= MenuManager.Instance.teamsIdList.Count )
			{
				MenuManager.Instance.userEmblemIndex = 0;
			}
			foreach(Team team in CompetitionManager.Instance.Teams)
			{
				if(team.isValid == false && team.ID == MenuManager.Instance.teamsIdList[MenuManager.Instance.userEmblemIndex])
				{
					MenuManager.Instance.userEmblemIndex ++;
					mustContinue = true;
					break;
				}
				mustContinue = false;  
			}
		} while(mustContinue);
		
		Singleton<Blackboard>.Instance.userEmblemIndexForPreMatch = MenuManager.Instance.userEmblemIndex;

		Singleton<Blackboard>.Instance.userPlayerSelectedTeam = MenuManager.Instance.teamsIdList[ MenuManager.Instance.userEmblemIndex ];
		MenuManager.Instance.playersOfTheUserTeam = Blackboard.Instance.playersDictionary[Blackboard.Instance.userPlayerSelectedTeam];
		LoadSelectedEmblem( MenuManager.Instance.userEmblemIndex );
	}
	
	/// <summary>
	/// CPU counterpart of UsersPreviousEmblem that also updates the challenge label and medal.
	/// </summary>
	public void CPUsPreviousEmblem()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button" , SoundInterruptType.Interrupt);
		MenuManager.Instance.cpuEmblemIndex--;
		
		// Teams selection
		bool mustContinue = false;
		
		// Check for every team they are in the current division
		do {
			if( MenuManager.Instance.cpuEmblemIndex < 0 )
			{
				MenuManager.Instance.cpuEmblemIndex = (MenuManager.Instance.teamsIdList.Count -1);
			}
			foreach(Team team in CompetitionManager.Instance.Teams)
			{
				if(team.isValid == false && team.ID == MenuManager.Instance.teamsIdList[MenuManager.Instance.cpuEmblemIndex])
				{
					MenuManager.Instance.cpuEmblemIndex --;
					mustContinue = true;
					break;
				}
				mustContinue = false;  
			}
		} while(mustContinue);
		
		Singleton<Blackboard>.Instance.cpuEmblemIndexForPreMatch = MenuManager.Instance.cpuEmblemIndex;

		Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam = MenuManager.Instance.teamsIdList[ MenuManager.Instance.cpuEmblemIndex ];
		MenuManager.Instance.playersOfTheCPUTeam = Blackboard.Instance.playersDictionary[Blackboard.Instance.cpuPlayerSelectedTeam];

		// Must come after cpuPlayerSelectedTeam is set, because UpdateLabelChallengeAndMedal reads
		// the team ID from the Blackboard.
		UpdateLabelChallengeAndMedal();

		LoadSelectedEmblem( MenuManager.Instance.cpuEmblemIndex );
	}
	
	/// <summary>
	/// CPU forward step that wraps past the end to 0 and skips invalid teams, like UsersNextEmblem.
	/// </summary>
	public void CPUsNextEmblem()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button", SoundInterruptType.Interrupt);

		MenuManager.Instance.cpuEmblemIndex++;
		
		// Teams selection
		bool mustContinue = false;
		
		// Check for every team they are in the current division
		do {
			if( MenuManager.Instance.cpuEmblemIndex >= MenuManager.Instance.teamsIdList.Count )
			{
				MenuManager.Instance.cpuEmblemIndex = 0;
			}
			foreach(Team team in CompetitionManager.Instance.Teams)
			{
				if(team.isValid == false && team.ID == MenuManager.Instance.teamsIdList[MenuManager.Instance.cpuEmblemIndex])
				{
					MenuManager.Instance.cpuEmblemIndex ++;
					mustContinue = true;
					break;
				}
				mustContinue = false;  
			}
		} while(mustContinue);
		
		Singleton<Blackboard>.Instance.cpuEmblemIndexForPreMatch = MenuManager.Instance.cpuEmblemIndex;

		Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam = MenuManager.Instance.teamsIdList[ MenuManager.Instance.cpuEmblemIndex ];
		MenuManager.Instance.playersOfTheCPUTeam = Blackboard.Instance.playersDictionary[Blackboard.Instance.cpuPlayerSelectedTeam];
		
		UpdateLabelChallengeAndMedal();

		LoadSelectedEmblem( MenuManager.Instance.cpuEmblemIndex );
	}
	
	
	/// <summary>
	/// Jumps the CPU selection straight to a team by ID, without the invalid-team check. The linear
	/// search stops at the first equal entry, so an ID at position 3 gives index 3. Unlike the
	/// steppers, it changes neither the CPU player list nor the challenge label.
	/// </summary>
	public void ShowOpponentEmblem ( string id )
	{	
		MenuManager.Instance.cpuEmblemIndex = 0;
		
		while( MenuManager.Instance.cpuEmblemIndex < MenuManager.Instance.teamsIdList.Count )
		{		
			if( MenuManager.Instance.teamsIdList[ MenuManager.Instance.cpuEmblemIndex ].Equals (id) )
			{	
				break;
			}
			
			MenuManager.Instance.cpuEmblemIndex ++;
		}

		Singleton<Blackboard>.Instance.cpuEmblemIndexForPreMatch = MenuManager.Instance.cpuEmblemIndex;

		Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam = MenuManager.Instance.teamsIdList[ MenuManager.Instance.cpuEmblemIndex ];
		
		LoadSelectedEmblem( MenuManager.Instance.cpuEmblemIndex );
	}
		
	/// <summary>
	/// User counterpart of ShowOpponentEmblem: finds the first entry equal to id, records it for
	/// pre-match and as the user's team, and shows it without touching the user's player list.
	/// </summary>
	public void ShowUserEmblemAndUpdateIndex ( string id )
	{
		MenuManager.Instance.userEmblemIndex = 0;
		
		while( MenuManager.Instance.userEmblemIndex < MenuManager.Instance.teamsIdList.Count )
		{			
			if( MenuManager.Instance.teamsIdList[ MenuManager.Instance.userEmblemIndex ].Equals (id) )
			{	
				break;
			}
			MenuManager.Instance.userEmblemIndex ++;
		}
		
		Singleton<Blackboard>.Instance.userEmblemIndexForPreMatch = MenuManager.Instance.userEmblemIndex;
		
		Singleton<Blackboard>.Instance.userPlayerSelectedTeam = MenuManager.Instance.teamsIdList[ MenuManager.Instance.userEmblemIndex ];
		
		LoadSelectedEmblem( MenuManager.Instance.userEmblemIndex );
	}
	
	
	#endregion
	
	#region Private Methods
	/// <summary>
	/// Reads teamNames, stadiumNames, teamRatings and teamPowerups at the same index as
	/// teamsIdList, so all of them must share its order. Resource paths are built from the team ID:
	/// an ID "X" loads "Teams/X_Emblem".
	/// </summary>
	public  void LoadSelectedEmblem( int index )
	{
		Debug.Log( "Loading " + MenuManager.Instance.teamsIdList[index] + " emblem..." );
		emblem.GetComponent<UITexture>().mainTexture = null;
		Resources.UnloadAsset( emblem.GetComponent<UITexture>().mainTexture );
		string id = "Teams/" + MenuManager.Instance.teamsIdList[index] + "_Emblem";
		emblem.GetComponent<UITexture>().mainTexture = ( Texture )Resources.Load( id, typeof( Texture ) );
		label.GetComponent<UILabel>().text = teamNames[index];
		
		// stadium and powerup are optional references; selectors without them skip those widgets.
		if(stadium != null)
		{
			stadium.GetComponent<UILabel>().text = stadiumNames[index];
		}
		
		rating.GetComponent<UISlider>().value = teamRatings[index];
		
		if( powerup != null )
		{
			string idPowerup = "PowerUps_Menu/" + teamPowerups[index] + "_Stroked";
			powerup.GetComponent<UITexture>().mainTexture = ( Texture )Resources.Load( idPowerup, typeof( Texture ) );
			// Any selector with a powerup object writes the shown team's powerup name into the
			// Blackboard's CPU powerup field.
			Singleton<Blackboard>.Instance.cpuPowerUpPrivateName = teamPowerups[index];
		}

        #region CommonEvents
        if (OnEmblemLoaded != null)
        {
            OnEmblemLoaded();
        }
        #endregion

        // Lets Unity free textures that are no longer referenced, such as the emblem cleared at
        // the top of this method.
        Resources.UnloadUnusedAssets();
	} 
	#endregion
	
	
	#region Private Methods
	/// <summary>
	/// Counts the completed challenges for the CPU team and picks a medal: 0 to 2 gives bronze, 3
	/// to 5 gives silver, and 6 or more gives the plain achievement sprite. For example, 4
	/// completed shows "4/6" with the silver sprite. It returns early, leaving the widgets
	/// unchanged, when team or challenge data is missing or no CPU team ID is set.
	/// </summary>
	public void UpdateLabelChallengeAndMedal()
	{		
		if(CompetitionManager.Instance.Teams==null || ChallengeManager.Instance.Challenges == null) return;
		
		string teamID = Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam;
		
		if(teamID== null || teamID == string.Empty) return;
		
		Team teamOpponent = CompetitionManager.Instance.GetTeamWithID(teamID);
		
		List<Challenge> teamChallenges = ChallengeManager.Instance.GetChallengesForTeam(teamOpponent);
		
		int numChallengesCompleted = 0;
		
		foreach(Challenge challenge in teamChallenges)
		{
			if(challenge.Completed)
				numChallengesCompleted++;
		}
		
		labelChallengesAgainsTeam.text = numChallengesCompleted + "/6";
		
		if(numChallengesCompleted <= 2)
		{
			spriteMedalChallenges.spriteName = "Achievements-Button-Bronze";
		}
		else if( numChallengesCompleted <= 5)
		{
			spriteMedalChallenges.spriteName = "Achievements-Button-Silver";
		}
		else
		{
			spriteMedalChallenges.spriteName = "Achievements-Button";
		}	
		
		// Tells NGUI the sprite changed, so the new sprite name is redrawn.
		spriteMedalChallenges.MarkAsChanged();
		
	}
	#endregion
	
	
	#endregion
}
