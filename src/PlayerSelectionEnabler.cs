/*
 * Sets up the team-selection menu for the current game mode and drives its versus animation and
 * challenge badge. Awake hooks UpdatePlayerSelection to the menu manager's mode-change event and
 * runs it once; OnDestroy removes the handler. That method relabels the back button and turns the
 * arrow buttons of four selectors on or off by mode. focusOnSelectedPlayers and HideVersusSprite
 * send the versus sprite away, re-show the centered emblems and refresh the badge, while
 * AnimateVersusSprite brings the sprite back with a delayed sound. The badge counts completed
 * challenges against the CPU team stored on the shared Blackboard.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectionEnabler : MonoBehaviour {

	public GameObject vsSprite;
	/// <summary>
	/// Set to true by AnimateVersusSprite and not cleared by any method of this class.
	/// </summary>
	public bool AnimatingVersus = false;

    public UILabel labelChallengesAgainsTeam;
    public UISprite spriteMedalChallenges;


	// Use this for initialization
	void Awake () {
        // Subscribing in Awake and then calling once makes the layout match the mode already on
        // the Blackboard before any change event fires.
        MenuManager.Instance.OnGameModeChange += UpdatePlayerSelection;
        UpdatePlayerSelection();
    }

    void OnDestroy()
    {
        // Unsubscribes only while the menu manager still exists during teardown.
        if (MenuManager.Instance)
        {
            MenuManager.Instance.OnGameModeChange -= UpdatePlayerSelection;
        }
    }

    void UpdatePlayerSelection()
    {
        Debug.Log("GameMode: " + Singleton<Blackboard>.Instance.gameMode);

        // An object named "Second Menu" keeps its layout, and this return also skips the badge
        // refresh at the end.
        if (this.gameObject.name == "Second Menu")
        {
            return;
        }

        // Friendly turns on all eight arrow buttons so both teams and emblems can be browsed; only
        // this mode sets the localized title.
        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly)
        {
            this.gameObject.transform.Find("Back Button/Back Label").gameObject.GetComponent<UILabel>().text = "BACK";
            this.gameObject.transform.Find("Title/Label").gameObject.GetComponent<UILabel>().text = Localization.Get("Friendly");
            this.gameObject.transform.Find("Team Emblem Selector/Left Button").gameObject.SetActive(true);
            this.gameObject.transform.Find("Team Emblem Selector/Right Button").gameObject.SetActive(true);
            this.gameObject.transform.Find("Team Selector/Left Button").gameObject.SetActive(true);
            this.gameObject.transform.Find("Team Selector/Right Button").gameObject.SetActive(true);
            this.gameObject.transform.Find("Opponent Emblem Selector/Left Button").gameObject.SetActive(true);
            this.gameObject.transform.Find("Opponent Emblem Selector/Right Button").gameObject.SetActive(true);
            this.gameObject.transform.Find("Opponent Selector/Left Button").gameObject.SetActive(true);
            this.gameObject.transform.Find("Opponent Selector/Right Button").gameObject.SetActive(true);
        }
        else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival)
        {
            this.gameObject.transform.Find("Back Button/Back Label").gameObject.GetComponent<UILabel>().text = "EXIT";
            this.gameObject.transform.Find("Team Emblem Selector/Left Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Team Emblem Selector/Right Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Team Selector/Left Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Team Selector/Right Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Opponent Emblem Selector/Left Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Opponent Emblem Selector/Right Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Opponent Selector/Left Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Opponent Selector/Right Button").gameObject.SetActive(false);
        }
        else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League)
        {
            this.gameObject.transform.Find("Back Button/Back Label").gameObject.GetComponent<UILabel>().text = "EXIT";
            this.gameObject.transform.Find("Team Emblem Selector/Left Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Team Emblem Selector/Right Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Team Selector/Left Button").gameObject.SetActive(true);
            this.gameObject.transform.Find("Team Selector/Right Button").gameObject.SetActive(true);
            this.gameObject.transform.Find("Opponent Emblem Selector/Left Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Opponent Emblem Selector/Right Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Opponent Selector/Left Button").gameObject.SetActive(false);
            this.gameObject.transform.Find("Opponent Selector/Right Button").gameObject.SetActive(false);
        }
        else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament)
        {
			this.gameObject.transform.Find("Back Button/Back Label").gameObject.GetComponent<UILabel>().text = "EXIT";
			this.gameObject.transform.Find("Team Emblem Selector/Left Button").gameObject.SetActive(false);
			this.gameObject.transform.Find("Team Emblem Selector/Right Button").gameObject.SetActive(false);
			this.gameObject.transform.Find("Team Selector/Left Button").gameObject.SetActive(true);
			this.gameObject.transform.Find("Team Selector/Right Button").gameObject.SetActive(true);
			this.gameObject.transform.Find("Opponent Emblem Selector/Left Button").gameObject.SetActive(false);
			this.gameObject.transform.Find("Opponent Emblem Selector/Right Button").gameObject.SetActive(false);
			this.gameObject.transform.Find("Opponent Selector/Left Button").gameObject.SetActive(false);
			this.gameObject.transform.Find("Opponent Selector/Right Button").gameObject.SetActive(false);
        }
        // Runs for every mode; a mode that matches no branch leaves the buttons as they were but
        // still gets the badge refresh.
        UpdateLabelChallengeAndMedal();
    }

    public void focusOnSelectedPlayers()
    {   
		// Runs first, so the centered emblems are reloaded before the scroll views are re-centered
		// below.
		HideVersusSprite();

        // Only Friendly moves the scroll views; other modes keep the current centering.
        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly)
        {
            // First Time
            if (Singleton<Blackboard>.Instance.userPlayerSelectedTeam == string.Empty || 
                Singleton<Blackboard>.Instance.userPlayerSelectedTeam == null ||
                EncryptedPlayerPrefs.GetInt("FirstLaunch", 0) == 0)
            {
                // A missing user team or an unset FirstLaunch flag falls back to the fixed IDs
                // "BRA" and "ARG"; the flag is then set and saved, so later visits take the else
                // branch.
                MenuManager.Instance.ShowPlayerUserScrollViewWithId("BRA");
                MenuManager.Instance.ShowOpponentScrollViewWithId("ARG");
                EncryptedPlayerPrefs.SetInt("FirstLaunch", 1);
                EncryptedPlayerPrefs.Save();
            }
            else
            {   
                // Restores the user and CPU teams last stored on the Blackboard.
                MenuManager.Instance.ShowPlayerUserScrollViewWithId(Singleton<Blackboard>.Instance.userPlayerSelectedTeam);
                MenuManager.Instance.ShowOpponentScrollViewWithId(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam);
            }
        }
        UpdateLabelChallengeAndMedal();
	}

	public void HideVersusSprite()
	{
		// Grows the sprite to ten times its size while fading it to zero alpha over 0.1 s, so it
		// expands as it vanishes.
		TweenScale scale = TweenScale.Begin(vsSprite,0.1f,new Vector3(10.0f,10.0f,1.0f));
		scale.delay = 0.0f;
		TweenAlpha alpha = TweenAlpha.Begin(vsSprite,0.1f,0.0f);
		alpha.delay = 0.0f;
        UpdateLabelChallengeAndMedal();
        ReloadTeamData();
    }

    void ReloadTeamData()
    {
        // Each side is checked on its own, so one emblem can reload while the other is unset;
        // ShowAndLoadObject runs before the object is activated.
        if (MenuManager.Instance.teamCentered != null)
        {
            MenuManager.Instance.teamCentered.GetComponent<EmblemPrefabComponent>().ShowAndLoadObject();
            MenuManager.Instance.teamCentered.SetActive(true);
        }
        if (MenuManager.Instance.opponentCentered != null)
        {
            MenuManager.Instance.opponentCentered.GetComponent<EmblemPrefabComponent>().ShowAndLoadObject();
            MenuManager.Instance.opponentCentered.SetActive(true);
        }
    }

	public void AnimateVersusSprite()
	{
        AnimatingVersus = true;
		// Alpha fades in from 0.3 s to 0.6 s and scale settles to 1 from 0.2 s to 0.6 s, so both
		// finish together; after HideVersusSprite the scale starts from 10.
		TweenAlpha alpha= TweenAlpha.Begin(vsSprite,0.3f,1.0f);
		alpha.delay = 0.3f;
        TweenScale scale = TweenScale.Begin(vsSprite,0.4f,Vector3.one);
        scale.delay = 0.2f;
		// Invoke looks the method up by name, so renaming PlayVersusSound breaks this call without
		// a compile error.
		Invoke("PlayVersusSound", 0.2f);
	}

	public void PlayVersusSound()
    {
        Singleton<SoundManager>.Instance.playSfx("FX_Menu_Versus");
    }

    public void ShowChallenges()
    {
        // Asks the menu manager for the opponent instead of reading the Blackboard as
        // UpdateLabelChallengeAndMedal does.
        string team2 = MenuManager.Instance.DetectCurrentSelectedOpponent();
        Debug.Log("team2 " + team2);

        Message m = new Message();
        m.Type = Message.MessageType.Challengue;
        m.param1 = team2;
        // The enum is passed by name as a string, here "WithoutWaitingTime".
        m.param2 = Message.MessageTypeChallengue.WithoutWaitingTime.ToString();

        Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(m);
    }

    public void UpdateLabelChallengeAndMedal()
    {
        // Returns while team or challenge data is not loaded, or in TeamChallenge mode, leaving
        // the label and medal unchanged.
        if (CompetitionManager.Instance.Teams == null || ChallengeManager.Instance.Challenges == null || Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge)
        {
            return;
        }
        string team2 = Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam;

        // Null and empty IDs both return before any team lookup.
        if (team2 == null)
        {
            return;
        }
        if (team2 == string.Empty)
        {
            return;
        }

        Team team = CompetitionManager.Instance.GetTeamWithID(team2);
        List<Challenge> challengeList = ChallengeManager.Instance.GetChallengesForTeam(team);
        // Counts completed challenges; for example 4 completed shows "4/6" with the silver medal.
        int completedChallenger = 0;
        foreach (Challenge c in challengeList)
        {
            if (c.Completed)
            {
                completedChallenger++;
            }
        }

        // The denominator is fixed at 6 whatever the length of challengeList.
        labelChallengesAgainsTeam.text = completedChallenger + "/6";

        // Thresholds: 0 to 2 bronze, 3 to 5 silver, 6 or more the plain button sprite.
        if (completedChallenger <= 2)
        {
            spriteMedalChallenges.spriteName = "Achievements-Button-Bronze";
        }
        else if (completedChallenger <= 5)
        {
            spriteMedalChallenges.spriteName = "Achievements-Button-Silver";
        }
        else
        {
            spriteMedalChallenges.spriteName = "Achievements-Button";
        }
        // Tells NGUI to redraw the sprite after its name has changed.
        spriteMedalChallenges.MarkAsChanged();
    }
}
