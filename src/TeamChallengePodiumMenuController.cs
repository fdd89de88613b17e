/*
 * Shows the team-challenge result podium once the menu manager switches to the podium menu. Start
 * caches whether the challenge was won and subscribes to menu changes, and the handler calls
 * Initiate. Initiate plays a jingle and, on a win, first moves the editor player into the CPU's
 * team and saves that. It then loads the player model, places player and winner on the win or lose
 * spots, fills the emblem and caption, and plays a pose. OnDestroy removes the subscription.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamChallengePodiumMenuController : MonoBehaviour {

 	#region Scene references & variables

	public GameObject player;
	public Animator playerAnimator;
	public GameObject winner;
	public GameObject arch;
	public List<GameObject> spotlights;

	[Space(5)]
	public Transform winPos;
	public Transform losePos;
	public Transform winPodiumPos;
	public Transform losePodiumPos;
	
	[Space(5)]
	public UITexture emblem;
    public PlayerLoader playerLoader;	
	public UILabel botLabel;

	/// <summary>
	/// Read once in Start, so a later change on the blackboard is not seen by this instance.
	/// </summary>
	private bool hasWon;
	
	#endregion

	#region Unity Callbacks

	private void Start          ()                          
	{
		hasWon = Singleton<Blackboard>.Instance.teamChallengeWon;
		MenuManager.Instance.OnMenuChanged += HandleOnMenuChanged;
	}

	private void OnDestroy      ()                          
	{
		// Unity's bool conversion skips unsubscribing when the manager is already null or
		// destroyed during teardown.
		if(MenuManager.Instance)
		{
			MenuManager.Instance.OnMenuChanged -= HandleOnMenuChanged;
		}
	}

	#endregion

	#region Callback Methods

    private void HandleOnMenuChanged(string obj)            
	{
		// Matches by the menu object's name, so changes to any other menu are ignored.
		if(obj == MenuManager.Instance.menuHud.teamChallengePodiumMenu.name)
		{
			Initiate();
		}
	}
    
	#endregion

    #region Lifecycle Methods

	private void Initiate()                                 
	{    
	    if(hasWon)
	    {
			Singleton<SoundManager>.Instance.playSfx("Jingle_Win");
	        // Must run before LoadUI, because it sets playerTag to the CPU team, which the win
	        // branch then uses for the emblem path.
	        EditorPlayerJoinsTeam();  
	    }
	    else
	    {
			Singleton<SoundManager>.Instance.playSfx("Jingle_Lose");
	    }

        playerLoader.PodiumLoadEditorPlayer();
	    LoadUI();
	    LaunchPlayerAnimation();
	}

	private void LoadUI()                                  
	{
	    if (hasWon)
	    {
	    	player.transform.parent = winPos;
	    	player.transform.localPosition = Vector3.zero;

	    	winner.transform.parent = winPodiumPos;
	    	winner.transform.localPosition = Vector3.zero;

	    	arch.SetActive(true);

	    	foreach(var go in spotlights){ go.SetActive(true); }

	        // After EditorPlayerJoinsTeam, playerTag equals cpuPlayerSelectedTeam, so a tag "ABC"
	        // loads "Teams/ABC_Emblem", the newly joined team's emblem.
	        var path = "Teams/" + Singleton<Blackboard>.Instance.playerTag + "_Emblem";
	        emblem.mainTexture = (Texture)Resources.Load(path, typeof(Texture));

	    	botLabel.text = Localization.Localize("TEAM_CHALLENGE_WON");
	    	// The localized text carries the placeholder "XXX", which is replaced by the CPU
	    	// team's name or by "Not Found".
	    	botLabel.text = botLabel.text.Replace("XXX", GetTeamNameWithTag(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam));
	    }
	    else
	    {
	    	player.transform.parent = losePos;
	    	player.transform.localPosition = Vector3.zero;
	    	winner.transform.parent = losePodiumPos;
	    	winner.transform.localPosition = Vector3.zero;
	    	arch.SetActive(false);
	    	
	    	foreach(var go in spotlights){ go.SetActive(false); }

	        var path = "Teams/" + Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam + "_Emblem";
	        emblem.mainTexture = (Texture)Resources.Load(path, typeof(Texture));

	    	botLabel.text = Localization.Localize("TEAM_CHALLENGE_LOSE");
	    	botLabel.text = botLabel.text.Replace("XXX", GetTeamNameWithTag(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam));
	    }
	}

	private void LaunchPlayerAnimation()                    
	{
		int animationToLaunch;

		//Win animations
		if(hasWon)
		{
			// The int overload excludes the maximum, so this yields 1, 2 or 3, each mapped to one
			// win clip.
			animationToLaunch = Random.Range(1, 4);
			switch (animationToLaunch)
			{
				case 1:
					// Each win case lowers the win anchor to a local y of -101 before playing its
					// clip.
					winPos.localPosition = new Vector3(winPos.localPosition.x, -101, winPos.localPosition.z);
					playerAnimator.Play("Base Layer.Playerstandar_win01");
					break;
				case 2:
					winPos.localPosition = new Vector3(winPos.localPosition.x, -101, winPos.localPosition.z);
					playerAnimator.Play("Base Layer.Playerstandar_win04");
					break;
				case 3:
					winPos.localPosition = new Vector3(winPos.localPosition.x, -101, winPos.localPosition.z);
					playerAnimator.Play("Base Layer.Playerstandar_win05");
					break;
				default:
					winPos.localPosition = new Vector3(winPos.localPosition.x, -101, winPos.localPosition.z);
					playerAnimator.Play("Base Layer.Playerstandar_win01");
					break;
			}
		}

		//Lose animations
		else
		{
			// A loss always plays the first loser clip.
			animationToLaunch = 1;
			switch (animationToLaunch)
			{
				case 1:
					playerAnimator.Play("Base Layer.Playerstandar_loser01");
					break;
				case 2:
					playerAnimator.Play("Base Layer.Playerstandar_loser02");
					break;
				case 3:
					playerAnimator.Play("Base Layer.Playerstandar_loser03");
					break;
				default:
					playerAnimator.Play("Base Layer.Playerstandar_loser03");
					break;
			}
		}
	}

	/// <summary>
	/// Moves the editor player into the CPU's team: stores the tag in encrypted prefs and on the
	/// blackboard, finds the team index by matching the dictionary name against teamNames, resets
	/// clothing to 0 and saves the editor player to JSON.
	/// </summary>
	private void EditorPlayerJoinsTeam()                    
	{
	    //add player to team
	    EncryptedPlayerPrefs.SetString("Player_Tag", Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam);
	    Singleton<Blackboard>.Instance.playerTag = Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam;
	    Singleton<Blackboard>.Instance.userPlayerSelectedTeam = Singleton<Blackboard>.Instance.playerTag;
	    for (int i = 0; i < Singleton<Blackboard>.Instance.teamsDictionary.Length; i++)
	    {
	        string teamName;
	        if (Singleton<Blackboard>.Instance.teamsDictionary[i].TryGetValue(Singleton<Blackboard>.Instance.playerTag, out teamName))
	        {
	            // The loop never breaks, so the last matching name across all dictionaries sets
	            // the index; with no match the previous index stays.
	            for (int j = 0; j < EmblemFather.teamNames.Length; j++)
	            {
	                if (teamName == EmblemFather.teamNames[j])
	                {
	                    EncryptedPlayerPrefs.SetInt("Player_Team_Index", j);
	                    Singleton<Blackboard>.Instance.playerTeamIndex = j;
	                }
	            }
	        }
	    }
	    Singleton<Blackboard>.Instance.clothes = 0;
	    EncryptedPlayerPrefs.SetInt("Editor_Player_EQ", 0);
	    Singleton<Blackboard>.Instance.SaveEditorPlayerToJson();
	}

	/// <summary>
	/// Returns the first name found for the tag in any dictionary that also appears in teamNames,
	/// otherwise "Not Found".
	/// </summary>
	private string GetTeamNameWithTag(string tag)           
	{
		for(int i = 0; i < Singleton<Blackboard>.Instance.teamsDictionary.Length; i++)
        {
            string teamName;
            if(Singleton<Blackboard>.Instance.teamsDictionary[i].TryGetValue(tag, out teamName))
            {
                for(int j = 0; j < EmblemFather.teamNames.Length; j++)
                {
                    if(teamName == EmblemFather.teamNames[j])
                    {
                        return teamName;
                    }
                }
            }
        }

        return "Not Found";
	}    
	#endregion

}
