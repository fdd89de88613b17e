/*
 * Runs the end-of-match results screen. In Start it reads the final score and game mode from the
 * Blackboard singleton, then writes titles, the score, team emblems and coin amounts into two
 * parallel panel layouts, and credits the coins once through ManageTheRewardObtained. Coins are
 * derived in order: match coins from a per-mode base award scaled by the result, goal coins from a
 * thresholds table, then their sum, doubled when the double-coins purchase is owned. Awake
 * subscribes to message-center, engagement and in-app events, and OnDestroy removes the same
 * handlers, so these callbacks can arrive any time after Awake. The remaining methods handle
 * Facebook sharing with a screenshot, the double-coins purchase, retrying with gems and Everyplay
 * video sharing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Facebook.Unity;

public class ScorePanel : MonoBehaviour {
	
	/// <summary>
	/// Holds the Player and Opponent child labels that show the final goal counts.
	/// </summary>
	public GameObject scoreboard;
	public GameObject playerEmblem;
	public GameObject opponentEmblem;
	
	/// <summary>
	/// Full and simple variants of the results layout. Nearly every label is written to both, so
	/// either one can be shown; OnEnable activates the full one and hides the simple one.
	/// </summary>
	public GameObject scorePanel;
	public GameObject scorePanelSimple;
	
	public GameObject scoreRetryPanel;
	
	/// <summary>
	/// Survival record label. It is active only in Survival mode, and its text is chosen in Start.
	/// </summary>
	public GameObject survivalRecord;
	public GameObject survivalRecordScorePanelSimple;
	
	/// <summary>
	/// Double-coins purchase button. Once the purchase is owned, ManageDoubleCoinsButton dims it
	/// and disables its UIButton.
	/// </summary>
	public GameObject buttonX2;
	public GameObject buttonX2prize;
	public GameObject buttonX2Effect;
	public GameObject buttonX2EffectSimple;
	
	public GameObject everyplayButton;
	public GameObject enableEveryplayText;
	
	/// <summary>
	/// Resources path shared by both emblem loads; it is overwritten between the player and
	/// opponent loads.
	/// </summary>
	private string emblemPath;
	
	/// <summary>
	/// Coins for the result, coins for goals scored, and their sum. The sum is doubled when double
	/// coins is owned; all three are set in Start.
	/// </summary>
	private int matchCoins;
	private int goalsCoins;
	private int totalCoins;
	/// <summary>
	/// Lets ManageTheRewardObtained credit totalCoins only once, even though it runs both from
	/// Start and from the challenge message event.
	/// </summary>
	private bool rewardCredited;
	
	/// <summary>
	/// Copied from Blackboard.userScore and cpuScore in Start, then compared to pick win, draw or
	/// loss.
	/// </summary>
	private uint playerGoals;
	private uint opponentGoals;
	
	/// <summary>
	/// Resolved in Start from the child path Back Button/Back Label; it must be set before
	/// ConfigureTextBackLabel runs.
	/// </summary>
	private UILabel backButtonLabel;
    // facebook message
    private string facebookMessage;
	
	/// <summary>
	/// Each subscription made here has a matching removal in OnDestroy. The final call sets the
	/// Everyplay button state right away, before any thumbnail event arrives.
	/// </summary>
	void Awake(){
		Singleton<SingletonMessagesCenter>.Instance.challengesMessageClosedInScorePanel += ManageTheRewardObtained;
		
		Singleton<SingletonEngagementManager>.Instance.OnEveryplayVideoUpLoaded += this.EveryplayVideoSuccessfullyLoaded;
		Singleton<SingletonEngagementManager>.Instance.OnEveryplayVideoUpLoadError += this.EveryplayVideoNotLoaded;
        Singleton<SingletonEngagementManager>.Instance.OnEveryplayThumbnailLoaded += this.EveryplaySetScreenshot;
		
		Singleton<SingletonInAppManager>.Instance.OnDoubleCoinsBought += OnDoubleCoinsBought;
        
        EveryplaySetScreenshot();
    }
	
	void Start(){

        // Resets the retry countdown value to 6 each time Start runs.
        countdownInt = 6;
		
		// Reset Retry Ad Panel
		TweenAlpha.Begin(scoreRetryPanel, 0.0f, 0.0f);
		// Alpha is set to zero before deactivating, so a later fade-in starts from fully
		// transparent.
		scoreRetryPanel.SetActive(false);
		
		ShowDoubleCoinsPrize();

		// Locate auxillary components for later use
		backButtonLabel = base.gameObject.transform.Find("Back Button/Back Label").GetComponent<UILabel>();

		// configure back button label
		ConfigureTextBackLabel();
		
        // The scores are read before any result text is built, and every comparison below uses
        // these copies.
        playerGoals = Singleton<Blackboard>.Instance.userScore;
        opponentGoals = Singleton<Blackboard>.Instance.cpuScore;
		
		UpdateLabelChallengeAndMedal();
		
		// If there is a reward not displayed, show now
		ShowTheChallengesPopupIfNecessary();


        // Facebook integration
        string teamPlayerName = string.Empty;
        string teamOpponentName = string.Empty;

        // Looks up both team names by the Blackboard indices. The first pass fills both, and the
        // check at the end of the body exits the loop. With an empty teamsNamesList the body never
        // runs, and both names stay empty in the share message.
        for (int i = 0; i < MenuManager.Instance.teamsNamesList.Count; i++)
        {
            if (teamPlayerName == string.Empty)
            {
                teamPlayerName = MenuManager.Instance.teamsNamesList[Singleton<Blackboard>.Instance.indexTeam];
            }

            if (teamOpponentName == string.Empty)
            {
                teamOpponentName = MenuManager.Instance.teamsNamesList[Singleton<Blackboard>.Instance.indexOpponent];
            }

            i++;

            if (teamPlayerName != string.Empty && teamOpponentName != string.Empty)
            {
                break;
            }
        }

		// Decide which message to show
		if (playerGoals > opponentGoals){
            // On a Survival win, the current round becomes the Blackboard record candidate and is
            // compared with the stored best. Example: with a stored 4, round 5 saves 5 and shows
            // NEWRECORD!, while round 3 shows RECORDROUND followed by 3.
            if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
                this.survivalRecord.SetActive(true);

                UILabel youWinScorePanelNormal = this.scorePanel.transform.Find("Title").GetComponent<UILabel>();
                string youWinRound = Localization.Get("YOUWINROUND") + " " + CompetitionManager.Instance.CurrentSurvival.Round + "!";
                this.scorePanelSimple.transform.Find("Title").GetComponent<UILabel>().text = youWinRound;
                youWinScorePanelNormal.text = youWinRound;
                
                Singleton<Blackboard>.Instance.survivalRecord = CompetitionManager.Instance.CurrentSurvival.Round;
                if (Singleton<Blackboard>.Instance.survivalRecord > EncryptedPlayerPrefs.GetInt("Settings.Survival.Record", 0)) {
                    EncryptedPlayerPrefs.SetInt("Settings.Survival.Record", Singleton<Blackboard>.Instance.survivalRecord);
                    this.survivalRecord.GetComponent<UILabel>().text = Localization.Get("NEWRECORD") + "!";
                } else if (Singleton<Blackboard>.Instance.survivalRecord == 0) {
                    this.survivalRecord.GetComponent<UILabel>().text = Localization.Get("NORECORD");
                } else {
                    this.survivalRecord.GetComponent<UILabel>().text = Localization.Get("RECORDROUND") + Singleton<Blackboard>.Instance.survivalRecord;
                }
                // Lets the menu pick up the record that may have just been saved.
                MenuManager.Instance.RefreshSurvivalRecord();                    
            }else {
                this.survivalRecord.SetActive(false);

                UILabel youWinScorePanelNormal = this.scorePanel.transform.Find("Title").GetComponent<UILabel>();
                string youWin = Localization.Get("YOUWIN");
                this.scorePanelSimple.transform.Find("Title").GetComponent<UILabel>().text = youWin;
                youWinScorePanelNormal.text = youWin;
            }

            // facebook message
            this.facebookMessage = "I have won! " + teamPlayerName + " " + playerGoals + " - " + opponentGoals + " " + teamOpponentName;

        }else if(playerGoals == opponentGoals){
            // A Survival draw does not copy the round into the Blackboard record, so the
            // comparison below uses whatever value the Blackboard already holds.
            if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
                this.survivalRecord.SetActive(true);

                UILabel drawScorePanelNormal = this.scorePanel.transform.Find("Title").GetComponent<UILabel>();
                string draw = Localization.Get("DRAW");
                this.scorePanelSimple.transform.Find("Title").GetComponent<UILabel>().text = draw;
                drawScorePanelNormal.text = draw;

                // facebook message
                this.facebookMessage = "I have draw! " + teamPlayerName + " " + playerGoals + " - " + opponentGoals + " " + teamOpponentName;
                
                if (Singleton<Blackboard>.Instance.survivalRecord > EncryptedPlayerPrefs.GetInt("Settings.Survival.Record", 0)) {
                    EncryptedPlayerPrefs.SetInt("Settings.Survival.Record", Singleton<Blackboard>.Instance.survivalRecord);
                    this.survivalRecord.GetComponent<UILabel>().text = Localization.Get("NEWRECORD") + "!";
                } else if (Singleton<Blackboard>.Instance.survivalRecord == 0) {
                    this.survivalRecord.GetComponent<UILabel>().text = Localization.Get("NORECORD");
                } else {
                    this.survivalRecord.GetComponent<UILabel>().text = Localization.Get("RECORDROUND") + Singleton<Blackboard>.Instance.survivalRecord;
                }            
            }else {
                this.survivalRecord.SetActive(false);

                UILabel drawScorePanelNormal = this.scorePanel.transform.Find("Title").GetComponent<UILabel>();
                string draw = Localization.Get("DRAW");
                this.scorePanelSimple.transform.Find("Title").GetComponent<UILabel>().text = draw;
                drawScorePanelNormal.text = draw;

                // facebook message
                this.facebookMessage = "I have draw! " + teamPlayerName + " " + playerGoals + " - " + opponentGoals + " " + teamOpponentName;
            }
		}else{
            // A Survival loss only displays the Blackboard record; it never writes the stored
            // best.
            if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
                this.survivalRecord.SetActive(true);
                
                UILabel youLoseScorePanelNormal = this.scorePanel.transform.Find("Title").GetComponent<UILabel>();
                string youLoseRound = Localization.Get("YOULOSEROUND") + " " + CompetitionManager.Instance.CurrentSurvival.Round + "!";
                this.scorePanelSimple.transform.Find("Title").GetComponent<UILabel>().text = youLoseRound;
                youLoseScorePanelNormal.text = youLoseRound;
                
                if (Singleton<Blackboard>.Instance.survivalRecord == 0) {
                    this.survivalRecord.GetComponent<UILabel>().text = Localization.Get("NORECORD");
                } else {
                    this.survivalRecord.GetComponent<UILabel>().text = Localization.Get("RECORDROUND") + Singleton<Blackboard>.Instance.survivalRecord;
                }
            }else {
                this.survivalRecord.SetActive(false);

                UILabel youLoseScorePanelNormal = this.scorePanel.transform.Find("Title").GetComponent<UILabel>();
                string youLose = Localization.Get("YOULOSE");
                this.scorePanelSimple.transform.Find("Title").GetComponent<UILabel>().text = youLose;
                youLoseScorePanelNormal.text = youLose;
            }
			
			// facebook message
            this.facebookMessage = "I have lost! " + teamPlayerName + " " + playerGoals + " - " + opponentGoals + " " + teamOpponentName;
		}

		this.scoreboard.transform.Find("Player").GetComponent<UILabel>().text = playerGoals.ToString();
		this.scoreboard.transform.Find("Opponent").GetComponent<UILabel>().text = opponentGoals.ToString();

		this.playerEmblem.transform.Find("Label").GetComponent<UILabel>().text = MenuManager.Instance.teamsNamesList[Singleton<Blackboard>.Instance.indexTeam];
		// Emblem textures are loaded from Resources as Teams/<selected team>_emblem, separately
		// for player and opponent.
		this.emblemPath = "Teams/" + Singleton<Blackboard>.Instance.userPlayerSelectedTeam + "_emblem";
		this.playerEmblem.transform.Find("Texture").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load(emblemPath, typeof(Texture));
		
		this.opponentEmblem.transform.Find("Label").GetComponent<UILabel>().text = MenuManager.Instance.teamsNamesList[Singleton<Blackboard>.Instance.indexOpponent];
		this.emblemPath = "Teams/" + Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam + "_emblem";
		this.opponentEmblem.transform.Find("Texture").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load(emblemPath, typeof(Texture));

        //analytics
        SendAnalytics();
        
        // multRes scales the mode's base award by the result: 1 for a win, 0.5 for a draw, 0 for a
        // loss. multFb is the share prize as a fraction of the match coins.
        float multRes = 0;
		float multFb = 0.5f;
		
		if(playerGoals > opponentGoals){
			multRes = 1;
			this.facebookText = Singleton<SingletonAlertManager>.Instance.facebookMessageVictory();
		}else if(playerGoals == opponentGoals){
			multRes = .5f;
			this.facebookText = Singleton<SingletonAlertManager>.Instance.facebookMessageDraw();
		}else{
			multRes = 0;
			this.facebookText = Singleton<SingletonAlertManager>.Instance.facebookMessageLost();
		}
		
		// Each mode picks a base award. When the match coins come out zero, as on a loss, the
		// share prize falls back to a quarter of the base. Example, Friendly with base 130: a draw
		// gives 65 match coins and a prize of floor(32.5)=32, which become 65 and 30 after
		// rounding to fives.
		if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.None){
			this.matchCoins = 0;
            this.facebookPrize = 0;
        }else if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly){
			// awardsFriendlyList is indexed by userLevel - 1, so level 1 reads the first entry.
			this.matchCoins = (int)(Singleton<Blackboard>.Instance.awardsFriendlyList[Singleton<Blackboard>.Instance.userLevel - 1] * multRes); 
            if (this.matchCoins != 0) {
                this.facebookPrize = Mathf.FloorToInt(this.matchCoins * multFb);
            }else{
				this.facebookPrize = (int)(Singleton<Blackboard>.Instance.awardsFriendlyList[Singleton<Blackboard>.Instance.userLevel - 1] * 0.25f);
			}
            
        }
        else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
			// The Survival base is 50 plus 25 for each round already passed. Round 3 gives round=2
			// and a base of 100: a win yields 100 coins and a prize of 50, and a loss yields 0
			// coins and a prize of RoundToInt(25)=25.
			int round = CompetitionManager.Instance.CurrentSurvival.Round - 1;
			this.matchCoins = Mathf.RoundToInt((50 + (25 * round)) * multRes);
			if (this.matchCoins != 0) {
				this.facebookPrize = Mathf.FloorToInt(this.matchCoins * multFb);
			}
			else {
				this.facebookPrize = Mathf.RoundToInt((50 + (25 * round)) * 0.25f);
			}
        }
        else if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League){
			// The League and Tournament bases come from their lists, indexed by the selected
			// league or tournament.
			this.matchCoins = (int)(Singleton<Blackboard>.Instance.awardsLeagueList[Singleton<Blackboard>.Instance.selectedLeague] * multRes); 
            if (this.matchCoins != 0) {
                this.facebookPrize = Mathf.FloorToInt(this.matchCoins * multFb);
            }else{
				this.facebookPrize = (int)(Singleton<Blackboard>.Instance.awardsLeagueList[Singleton<Blackboard>.Instance.selectedLeague] * 0.25f);
			}
        }
        else if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament){
			this.matchCoins = (int)(Singleton<Blackboard>.Instance.awardsTournamentList[Singleton<Blackboard>.Instance.selectedTournament] * multRes); 
            if (this.matchCoins != 0) {
                this.facebookPrize = Mathf.FloorToInt(this.matchCoins * multFb);
            }else{
				this.facebookPrize = (int)(Singleton<Blackboard>.Instance.awardsTournamentList[Singleton<Blackboard>.Instance.selectedTournament] * 0.25f);
			}
        }

        // round down to a multiple of five
        this.matchCoins = Mathf.FloorToInt(this.matchCoins / 5f) * 5;
		// Example: 32 becomes floor(6.4)*5 = 30, while values that are already multiples of five
		// stay unchanged.
		this.facebookPrize = Mathf.FloorToInt(this.facebookPrize / 5f) * 5;

        UILabel coinsMatchScorePanelNormal = this.scorePanel.transform.Find("Match/Sprite/Label").GetComponent<UILabel>();
        // N0 formats with the chosen culture's group separator and no decimals, for example 1234
        // as 1,234 under an English culture.
        string coinsMatch = this.matchCoins.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
        this.scorePanelSimple.transform.Find("Match/Sprite/Label").GetComponent<UILabel>().text = coinsMatch;
        coinsMatchScorePanelNormal.text = coinsMatch;

		int awardIndex = 0;
		bool iterating = false;
		Dictionary<string, int> goalsDictionary;
		
		// coins for goals

		if (playerGoals > 0) {
			// Walks awardsGoalsList to the entry before the first threshold larger than
			// playerGoals, or to the last entry. With thresholds 1, 3, 5 and 4 goals, indices 0
			// and 1 pass and index 2 has 4 < 5, so index 1 (threshold 3) is used. With 7 goals the
			// last entry is used.
			while (iterating == false){
				goalsDictionary = Singleton<Blackboard>.Instance.awardsGoalsList[awardIndex];
				if (playerGoals < goalsDictionary["goals"]){
					iterating = true;
					awardIndex--;
				}else if (awardIndex == Singleton<Blackboard>.Instance.awardsGoalsList.Count - 1){
					iterating = true;
				}else{
					awardIndex++;
				}
			}
			goalsDictionary = Singleton<Blackboard>.Instance.awardsGoalsList[awardIndex];

            UILabel coinsGoalsScorePanelNormal = this.scorePanel.transform.Find("Goals/Label").GetComponent<UILabel>();
            // The label shows the threshold that was reached, not the actual goal count.
            string coinsGoal = "+" + goalsDictionary["goals"] + " " + Localization.Get("GOALS") + "!";
            this.scorePanelSimple.transform.Find("Goals/Label").GetComponent<UILabel>().text = coinsGoal;
            coinsGoalsScorePanelNormal.text = coinsGoal;

            UILabel coinsGoalsScorePanelSprite = this.scorePanel.transform.Find("Goals/Sprite/Label").GetComponent<UILabel>();
            string coinsGoalSprite = goalsDictionary["coins"].ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
            this.scorePanelSimple.transform.Find("Goals/Sprite/Label").GetComponent<UILabel>().text = coinsGoalSprite;
            coinsGoalsScorePanelSprite.text = coinsGoalSprite;

			this.goalsCoins = goalsDictionary["coins"];
		}
		
		// Example: 100 match coins plus 20 goal coins make 120, shown and credited as 240 when
		// double coins is already owned.
		this.totalCoins = this.matchCoins + this.goalsCoins;
		
		if(Singleton<SingletonInAppManager>.Instance.IsDoubleCoinsBought()){
			this.totalCoins = this.totalCoins * 2;
		}

        UILabel totalScorePanelNormal = this.scorePanel.transform.Find("Total/Sprite/Label").GetComponent<UILabel>();
        string totalCoinsLabel = this.totalCoins.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
        this.scorePanelSimple.transform.Find("Total/Sprite/Label").GetComponent<UILabel>().text = totalCoinsLabel;
        totalScorePanelNormal.text = totalCoinsLabel;

        // An earlier call from the challenge message event sees totalCoins still at zero and
        // credits nothing, which leaves the credit to the call below.
        ManageDoubleCoinsButton();
		ManageTheRewardObtained();
	}
	
	void OnEnable(){
		// canAddMoney is true only while the component is enabled. On first activation this runs
		// before Start, so Start sees the full panel active.
		this.canAddMoney = true;
		this.scorePanel.SetActive(true);
        this.scorePanelSimple.SetActive(false);
    }
	
	void OnDisable(){
		this.canAddMoney = false;
		// Clears the video thumbnail texture; EveryplaySetScreenshot assigns it again when a
		// thumbnail is available.
		this.everyplayButton.transform.FindChild("Thumbnail").transform.FindChild("Thumbnail Image").GetComponent<UITexture>().mainTexture = null;
	}
	
	void OnDestroy(){
		// Each singleton is null-checked before its handlers are removed, so teardown proceeds
		// even when an instance is not available.
		if(Singleton<SingletonMessagesCenter>.Instance != null){
			Singleton<SingletonMessagesCenter>.Instance.challengesMessageClosedInScorePanel -= ManageTheRewardObtained;	
		}
		
		if(Singleton<SingletonEngagementManager>.Instance != null){
			Singleton<SingletonEngagementManager>.Instance.OnEveryplayVideoUpLoaded -= this.EveryplayVideoSuccessfullyLoaded;
			Singleton<SingletonEngagementManager>.Instance.OnEveryplayVideoUpLoadError -= this.EveryplayVideoNotLoaded;
            Singleton<SingletonEngagementManager>.Instance.OnEveryplayThumbnailLoaded -= this.EveryplaySetScreenshot;
        }
		
		if(Singleton<SingletonInAppManager>.Instance != null){
			Singleton<SingletonInAppManager>.Instance.OnDoubleCoinsBought -= OnDoubleCoinsBought;
        }
	}

    #region [Ads] Double coins in Score Retry Panel

    public GameObject videoButton;
	public GameObject gemsButton;
	public UILabel labelGemsButton;
	public UILabel labelCountdown;
    /// <summary>
    /// gemsNeeded is compared with Blackboard.gems in WasteGemsToRetry; videoWatched is checked and
    /// cleared by VideoAdsStateChanged.
    /// </summary>
    private int countdownInt;
    private int gemsNeeded;
	private bool videoWatched;
	private bool canAddMoney;

	#endregion

	#region [Facebook]

	public GameObject facebook;
    public UILabel facebookReward;

    // facebook variables
    private string facebookText;
	/// <summary>
	/// The share prize computed in Start, rounded down to fives; TakeScreenshot resets it to zero
	/// before passing it on.
	/// </summary>
	private int facebookPrize;

	#endregion

	#region [Share Countdown Timer]
	
	private bool countStarted;
	private bool countStopped;
	
    #endregion

    private int selectedInApp = -1;

    /// <summary>
    /// Only sets MenuManager flags for the end-of-competition prize popups; it displays nothing
    /// itself.
    /// </summary>
    public void ViewWillAppear()
    {
		// PopUps for finished League or Cup
        if (LeagueEnded())
        {
            MenuManager.Instance.leagueEndedAndPrizeNotReceived = true;
        }

        if (TournamentEnded())
        {
            MenuManager.Instance.tournamentEndedAndPrizeNotReceived = true;
        }
    }

	#region [Competition Ended]

    private bool LeagueEnded()
    {
        // The league counts as over once CurrentStage equals the number of stages. The result is
        // false when there is no manager or no current league.
        return CompetitionManager.Instance != null && CompetitionManager.Instance.CurrentLeague != null && CompetitionManager.Instance.CurrentLeague.CurrentStage == CompetitionManager.Instance.CurrentLeague.Stages.Count;
    }

    private bool TournamentEnded()
    {
        // The tournament counts as over when its phase is Ended. The result is false when there is
        // no manager or no current tournament.
        return CompetitionManager.Instance != null && CompetitionManager.Instance.CurrentTournament != null && CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Ended;
    }
	
	#endregion

    void OnApplicationPause(bool pauseStatus)
    {
        // Hides the retry panel when the app is paused; nothing here shows it again on resume.
        if (pauseStatus)
        {
            this.scoreRetryPanel.SetActive(false);
        }
    }

	// Challenges related
	private void ShowTheChallengesPopupIfNecessary(){
		// Only peeks at the head of the queue. The queue is shown when that first message is a
		// default reward or a challenge; otherwise it is left for later.
		if (Singleton<SingletonMessagesCenter>.Instance.messageQueue.Count > 0) {
			Message message = (Message)Singleton<SingletonMessagesCenter>.Instance.messageQueue.Peek();
			if (message.Type == Message.MessageType.DefaultReward || message.Type == Message.MessageType.Challengue) {
				Singleton<SingletonMessagesCenter>.Instance.ShowQueueMessages();
			}
		}
	}

	private void ShowDoubleCoinsPrize(){
        // Shows the store's price string for the double-coins product on the button.
        buttonX2prize.GetComponent<UILabel>().text = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(IAP.DoubleCoin).Price;
	}

	public void ManageEveryplay(){	
		// Passes the user level and both scores from the Blackboard to the share call.
		Singleton<SingletonEngagementManager>.Instance.EveryplayShareVideo(Singleton<Blackboard>.Instance.userLevel,
			Singleton<Blackboard>.Instance.userScore,
			Singleton<Blackboard>.Instance.cpuScore);
	}
	
	// Receives notification on OnEveryplayVideoUpLoaded event
	public void EveryplayVideoSuccessfullyLoaded(){
		// A successful upload grants the Everyplay reward through the engagement manager.
		Singleton<SingletonEngagementManager>.Instance.RewardTheUser(true);
    }
	
	// Receives notification on OnEveryplayVideoUpLoadError event
	public void EveryplayVideoNotLoaded(){
        Debug.Log("[SCOREPANEL] - Everyplay video not loaded.");
	}
	
	private void EveryplaySetScreenshot(){
        // When Everyplay is enabled, the enable prompt is hidden and the thumbnail is applied if
        // one exists. Otherwise the share and thumbnail parts are hidden and the prompt is shown.
        if (Singleton<SingletonEngagementManager>.Instance.everyplayEnabled) {
            if(enableEveryplayText.activeSelf){
                this.enableEveryplayText.gameObject.SetActive(false);
            }
            
            if(!Singleton<SingletonEngagementManager>.Instance.IsRewardAvailable()){
        	    // Shows "+ 0" on the share button when no reward can be earned.
        	    this.everyplayButton.transform.FindChild("Share").transform.FindChild("Sprite").transform.FindChild("Label Reward").GetComponent<UILabel>().text = "+ 0";
            }
            
		    if (Singleton<SingletonEngagementManager>.Instance.videoThumbnail != null) {
			    UITexture videoThumbTexture = this.everyplayButton.transform.FindChild("Thumbnail").transform.FindChild("Thumbnail Image").GetComponent<UITexture>();
			    videoThumbTexture.mainTexture = Singleton<SingletonEngagementManager>.Instance.videoThumbnail;
			    UISprite thumbBackSprite = this.everyplayButton.transform.FindChild("Thumbnail").GetComponent<UISprite>();
			    // The background sprite stays 10 units wider and 20 taller than the thumbnail; for
			    // example, a 160x90 texture gives a 170x110 frame.
			    thumbBackSprite.width = videoThumbTexture.width + 10;
			    thumbBackSprite.height = videoThumbTexture.height + 20;
		    }
		} else {
            this.everyplayButton.transform.FindChild("Share").gameObject.SetActive(false);
            this.everyplayButton.transform.FindChild("Thumbnail").gameObject.SetActive(false);

            this.enableEveryplayText.gameObject.SetActive(true);
        }
	}

    private void SendAnalytics()
    {
    }
	
	/// <summary>
	/// Credits totalCoins once, on the first call: at the end of Start or when the challenge
	/// message closes in this panel. Analytics record only wins and draws.
	/// </summary>
	private void ManageTheRewardObtained(){
		if(this.totalCoins > 0 && !this.rewardCredited){
			this.rewardCredited = true;
			// totalCoins already includes any doubling applied in Start.
			Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(true,true,this.totalCoins);
			
			if (this.playerGoals > this.opponentGoals) {
				Singleton<SingletonAnalyticsManager>.Instance.ResourceWinMatch(SingletonAnalyticsManager.resourceCurrency.mainCurrency,this.totalCoins,Singleton<Blackboard>.Instance.gameMode.ToString());
			}
			if (this.playerGoals == this.opponentGoals) {
				Singleton<SingletonAnalyticsManager>.Instance.ResourceTieMatch(SingletonAnalyticsManager.resourceCurrency.mainCurrency,this.totalCoins,Singleton<Blackboard>.Instance.gameMode.ToString());
			}
			
			this.updateUserInfo();
		}
		// Runs even when nothing is credited, so every call refreshes the double-coins button
		// state.
		ManageDoubleCoinsButton();
	}

    public void UpdateLabelChallengeAndMedal()
    {
        // Returns early when teams or challenges are not loaded, or when no opponent name is
        // found; otherwise it counts the completed challenges for that opponent's team.
        if (CompetitionManager.Instance.Teams == null || ChallengeManager.Instance.Challenges == null)
        {
            return;
        }
        
		string opponentName = MenuManager.Instance.DetectCurrentSelectedOpponent();
		
		if(opponentName == null || opponentName == string.Empty){
			return;
		}
		
		Team teamChallenge = CompetitionManager.Instance.GetTeamWithID(opponentName);
		List<Challenge> challengesForTeam = ChallengeManager.Instance.GetChallengesForTeam(teamChallenge);
		
        int completedChallenges = 0;
		
		foreach(Challenge challenge in challengesForTeam){
			if (challenge.Completed == true) {
				completedChallenges++;
			}
		}
    }
	
	// - RETRY MATCH
	private void FinishedAlphaRetryPanel(){
		// The IsInvoking check stops a second call from starting another repeating TickTack
		// schedule. The first tick comes after one second, then one follows every second.
		if(IsInvoking("TickTack") == false){
			InvokeRepeating("TickTack", 1f, 1f);
		}
	}

	private void FinishedAlphaRetryPanelOff() {
		// Fades the retry panel to transparent over half a second. NGUI then calls
		// DisableRetryPanel on this object by name, so the panel is deactivated only after the
		// fade ends.
		TweenAlpha retryPanelTween = TweenAlpha.Begin (scoreRetryPanel, 0.5f, 0.0f);
		retryPanelTween.eventReceiver = this.gameObject;
		retryPanelTween.callWhenFinished = "DisableRetryPanel";
	}
	
	private void DisableRetryPanel(){
		scoreRetryPanel.SetActive(false);
	}

	private void ConfigureTextBackLabel() {
		// Friendly shows MENU and League always shows NEXT. Survival and Tournament show NEXT only
		// after a win; other modes leave the label text unchanged.
		if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly){
			backButtonLabel.text = Localization.Get("MENU"); 
		}else if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League){
			backButtonLabel.text = Localization.Get("NEXT"); 
        }else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival || Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament)
        {
			if (Singleton<Blackboard>.Instance.userScore > Singleton<Blackboard>.Instance.cpuScore) {
				backButtonLabel.text = Localization.Get("NEXT");
			}
			else {
                backButtonLabel.text = Localization.Get("MENU"); 
			}
		}
	}
	
	#region Facebook Methods
	
	public void ShareByFacebook() {
        // Hides the share button first. When not logged in, it asks for publish_actions and posts
        // from AuthCallback after login; otherwise it posts straight away.
        facebook.SetActive(false);

        Debug.Log("FB: ShareByFacebook in ScorePanel...");

        Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");

        if (!FB.IsLoggedIn) {
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, AuthCallback);
        }
        else {
            Debug.Log("FB SHARE BY: Posting in ScorePanel...");
            postLinkToFacebook();
        }
	}

    public void X2Button()
    {
        // Starts the store purchase. Crediting and the label update happen later, in
        // OnDoubleCoinsBought, when the purchase event fires.
        Singleton<SingletonInAppManager>.Instance.Purchase(IAP.DoubleCoin);
    }
	
	private void AuthCallback(ILoginResult result) {
		// Posting is wrapped in the FacebookHelper.FBLogged coroutine, which is given
		// postLinkToFacebook as its callback.
		StartCoroutine(FacebookHelper.FBLogged(() => {
            postLinkToFacebook();
		}));
	}	
	
	private void ShareCallback(IShareResult response) {
		Debug.Log("ShareByFacebook" + response.RawResult);
		if(response.Error == null && !response.RawResult.Contains("cancelled")){
		}
	}
	
	#endregion
	
	private void OnDoubleCoinsBought(){
		// Credits totalCoins again, so together with the credit from ManageTheRewardObtained the
		// player receives twice the amount. Only the full panel's total label is updated to the
		// doubled figure.
		Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(true,true,this.totalCoins);

        UILabel coinsMatchScorePanelText = this.scorePanel.transform.Find("Total/Sprite/Label").GetComponent<UILabel>();
        string coinsMatch = (this.totalCoins * 2).ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
        coinsMatchScorePanelText.text = coinsMatch;

        ManageDoubleCoinsButton();
	}

	private void postLinkToFacebook(){
        // Records the share in analytics before the screenshot coroutine starts.
        Singleton<SingletonAnalyticsManager>.Instance.DesignFacebookShare("Score");

		Debug.Log("[FB] - STARTING COROUTINE...");
		
	    StartCoroutine(TakeScreenshot());
	}

    IEnumerator TakeScreenshot()
    {
        Debug.Log("[FB] - WAITING TO THE END OF FRAME...");
        // Waits until the frame's rendering has finished, so ReadPixels captures the completed
        // screen image.
        yield return new WaitForEndOfFrame();
        Debug.Log("[FB] - TAKING CAPTURE...");

        int width = Screen.width;
        int height = Screen.height;
        // Reads the whole screen into an RGB texture without mipmaps, then encodes it as PNG for
        // the upload form.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "headSoccer.png");
		// The message and prize are set to empty and zero here, replacing the values from Start
		// before they are sent.
		this.facebookText = "";
		this.facebookPrize =  0;
		
        wwwForm.AddField("message", this.facebookText);

        // Stored on the ads manager before the post, whose result goes to that manager's
        // FacebookSharingWithoutPrice callback.
        Singleton<SingletonVideoAdsManager>.Instance.facebookPrize = this.facebookPrize;
        
        Debug.Log("[FB] - POSTING IN FACEBOOK...");

        // Uploads the form to the user's photos through the Graph API with a POST request.
        FB.API("me/photos", HttpMethod.POST, Singleton<SingletonVideoAdsManager>.Instance.FacebookSharingWithoutPrice, wwwForm);
        facebook.SetActive(false);
    }
	
	private void ManageDoubleCoinsButton(){
		// Does nothing until double coins is owned. Then the effect fades to full alpha and the
		// button to 0.3 over 0.3 seconds, each effect shows only if its panel is active, and the
		// UIButton is disabled.
		if(Singleton<SingletonInAppManager>.Instance.IsDoubleCoinsBought()){			
			TweenAlpha.Begin (buttonX2Effect, 0.3f, 1f);
            TweenAlpha.Begin (buttonX2, 0.3f, 0.3f);

            this.buttonX2Effect.SetActive(scorePanel.activeSelf);
            this.buttonX2EffectSimple.SetActive(scorePanelSimple.activeSelf);
            
            if(this.buttonX2 != null && this.buttonX2.GetComponent<UIButton>() != null){
                this.buttonX2.GetComponent<UIButton>().enabled = false;
            }
		}
	}

    public void WasteGemsToRetry()
    {
		// Ignored while a store purchase is in progress. With enough gems, the try counter for the
		// current mode goes up; League and Tournament counts are also saved to encrypted prefs,
		// while Survival's stays in memory.
		if(Singleton<SingletonInAppManager>.Instance.Purchasing == false){
			if (this.gemsNeeded <= Singleton<Blackboard>.Instance.gems) {
				if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
					Singleton<SingletonVideoAdsManager>.Instance.currentTriesForThisMatchLeague++;
					EncryptedPlayerPrefs.SetInt("Tries.League", Singleton<SingletonVideoAdsManager>.Instance.currentTriesForThisMatchLeague);
				}
				if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
					Singleton<SingletonVideoAdsManager>.Instance.currentTriesForThisMatchTournament++;
					EncryptedPlayerPrefs.SetInt("Tries.Tournament",Singleton<SingletonVideoAdsManager>.Instance.currentTriesForThisMatchTournament);
                }
                if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
					Singleton<SingletonVideoAdsManager>.Instance.currentTriesForThisMatchSurvival++;
                }
				// Takes gemsNeeded through the Blackboard call with both flags false, records the
				// premium currency spend, plays a sound and refreshes the player info.
				Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(false,false,this.gemsNeeded);
				Singleton<SingletonAnalyticsManager>.Instance.ResourceUseGemsToRetry(SingletonAnalyticsManager.resourceCurrency.premiumCurrency,this.gemsNeeded);
				Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
                MenuManager.Instance.UpdatePlayerInformation();
			} 
			else {
                // When there are not enough gems, a Shop message is queued and shown at once.
                Message message = new Message();
                message.Type = Message.MessageType.Shop;
				Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
			}
		}
    }
	
	private void VideoAdsStateChanged(SingletonVideoAdsState state){
		// Acts only after a video was watched, and clears the flag so the next state change is
		// ignored.
		if (!videoWatched)
			return;
		
		videoWatched = false;
    }
	
	private void RetryMatch(){

        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
		    // Backups load at 0.25 s and the scene at 0.5 s, so competition state is restored
		    // before the scene changes; other modes go straight to the reload.
		    Invoke("LoadTournamentBackup", 0.25f);
        }else if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
		    Invoke("LoadLeagueBackup", 0.25f);
        }

		Invoke("LoadGameScene", 0.5f);
	}
	
	private void LoadTournamentBackup(){
		CompetitionManager.Instance.CurrentTournament.LoadBackup();
		MenuManager.Instance.LoadTournamentInfo();
	}
	
    private void LoadLeagueBackup() {
        CompetitionManager.Instance.CurrentLeague.LoadBackup();
    }
	
	private void LoadGameScene() { 
		// Sets the target scene to PreGame and fades the music out, then loads the loader scene by
		// name.
		Singleton<Blackboard>.Instance.sceneToLoad = Blackboard.Scene.PreGame;
        Singleton<SoundManager>.Instance.fadeOutMusic();
		Application.LoadLevel("Pre Match Loader Scene");
	}
	
	private void updateUserInfo(){
		// Plays the gems sound and refreshes the player information shown by the menu.
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
        MenuManager.Instance.UpdatePlayerInformation();
	}
}
