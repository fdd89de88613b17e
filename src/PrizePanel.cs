/*
 * Fills in and animates the end-of-competition result screen for the player's current league or
 * cup, and settles its rewards. MenuManager's league and tournament change events, and
 * ViewWillAppear through RefreshIfTheCompetitionHasFinished, both lead to UpdateLeagueInfo or
 * UpdateTournamentInfo. These show a placeholder title until the competition is over, then pick a
 * win or lose layout, award the prize on a win and set prizePanelLoaded so later refreshes return
 * at once. ViewDidAppear plays the player's win or lose animation and then discards the finished
 * competition. The share button captures the screen at the end of a frame and posts it with a
 * localized message and a reward worked out from the prize.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Globalization;
using LitJson;
using Facebook.Unity;

public class PrizePanel : MonoBehaviour 
{
	/// <summary>
	/// Must carry a UILabel; its text and color switch between the placeholder, the champion text
	/// and the lose text.
	/// </summary>
	public 	GameObject 		title;
	public 	GameObject 		coins;
	/// <summary>
	/// Must carry a UITexture; it gets the competition's cup texture, tinted plain white on a win
	/// or as a faint black at 0.2 alpha on a loss.
	/// </summary>
	public	GameObject		cup;
	/// <summary>
	/// Must carry a TweenAlpha, which is played forward when the player wins.
	/// </summary>
	public 	GameObject 		aura;
	public 	GameObject 		facebook;
	/// <summary>
	/// Must carry the confetti ParticleSystem; the object is activated on a win and deactivated on
	/// a loss.
	/// </summary>
	public 	GameObject 		particleGameObject;
	public 	UILabel 		facebookReward;
	public	GameObject		ball;
	public	GameObject		category;
	public  GameObject 		backgroundWin;
	public  GameObject 		backgroundLose;
	
	/// <summary>
	/// Must carry an Animator whose states are played by full path name.
	/// </summary>
	public  GameObject		player;
	public 	GameObject		emblem;
	public 	GameObject		championArc;
	/// <summary>
	/// The four cannons are lit one at a time by ActivateLightCannons on a win and are all switched
	/// off on a loss.
	/// </summary>
	public 	GameObject		championLightCannon1;
	public 	GameObject		championLightCannon2;
	public 	GameObject		championLightCannon3;
	public 	GameObject		championLightCannon4;

	[Space(10)] // separação visual dos componentes no inspector
	public WinnerElementAssetsController assetController;

	/// <summary>
	/// Share reward, 20% of the prize rounded to the nearest multiple of 5; it is handed to the ads
	/// manager just before the photo is posted.
	/// </summary>
	private int 		facebookPrize;
	/// <summary>
	/// Share message, the localized text with XXXX replaced by the competition's localized name;
	/// unset until a finished competition is shown.
	/// </summary>
	private string 		facebookText;
	/// <summary>
	/// Filled by InitConfeti; PlayConfetiIfSupported relies on it already being set.
	/// </summary>
	private ParticleSystem confetiParticleSystem;
	/// <summary>
	/// Becomes true once a finished competition has been shown; from then on both update methods
	/// and the refresh return at once.
	/// </summary>
	private bool prizePanelLoaded = false;

	/// <summary>
	/// Chooses which list MarkCurrentCompetitionAsWon writes to.
	/// </summary>
	private enum Competition {League, Tournament};
		
	void Awake()
	{
		// Caching here lets the warm-up Play and Stop happen before the first real play on a win.
		InitConfeti ();
	}

	void Start() 
	{
		// From here on the panel refills itself whenever MenuManager raises these events, subject
		// to the prizePanelLoaded guard.
		MenuManager.Instance.OnLeagueChange += UpdateLeagueInfo;
		MenuManager.Instance.OnTournamentChange += UpdateTournamentInfo;
		Singleton<SingletonMessagesCenter>.Instance.ShowQueueMessages();
	}

	void OnEnable()
	{
		// Each enable schedules one texture load 0.05 s later; OnDestroy cancels a load that is
		// still pending.
		Invoke("TextureLoaderDelayed", 0.05f);
	}

	// sem esse delay as cores das texturas ficam alteradas
	void TextureLoaderDelayed(){
		assetController.WinnerElementsTextureLoader ();
	}

	private void InitConfeti(){
		// Caches only once and only when the object has a ParticleSystem, so the later calls from
		// the win paths do nothing after the first.
		if (confetiParticleSystem == null && particleGameObject.GetComponent<ParticleSystem>() != null) { 
			confetiParticleSystem = particleGameObject.GetComponent<ParticleSystem>(); 
			// truque para não bugar no play do primeiro plano:
			confetiParticleSystem.Play ();
			confetiParticleSystem.Stop ();
		}
	}
		
	private void PlayConfetiIfSupported(){
		// On devices without high quality support no confetti plays, even though its object has
		// been activated.
		if (Singleton<Blackboard>.Instance.deviceSupportsHighQuality) {
			confetiParticleSystem.Play();
		}
	}

	private void RefreshIfTheCompetitionHasFinished() 
	{		
		// sem esse trigger, mesmo que prizePanelLoaded=true, o prizePanel ainda 
		// continua atualizando e informações antigas do tp/lg entram sobrepondo 
		// essas aqui mostradas no primeiro load, mesmo depois do usuario sair do
		// prizePanel e voltar a ele (sem destruir o lg/tp atual entre as transições)
		if (prizePanelLoaded) {
			return;
		}

		// When both flags are set the tournament is handled and the league is not looked at in the
		// same call.
		if (MenuManager.Instance.tournamentEndedAndPrizeNotReceived) 
		{
			MenuManager.Instance.TournamentEnded ();
			UpdateTournamentInfo ();
		} 
		else if (MenuManager.Instance.leagueEndedAndPrizeNotReceived) 
		{
			MenuManager.Instance.LeagueEnded ();
			UpdateLeagueInfo ();
		}
	}

	void OnDestroy() 
	{
		// Stops a pending delayed texture load from running once the panel is destroyed.
		CancelInvoke ("TextureLoaderDelayed");
	}

	void UpdateTournamentInfo() 
	{	
		if (prizePanelLoaded) {
			return;
		}

		// Without a current tournament nothing changes and prizePanelLoaded stays false.
		if (CompetitionManager.Instance.CurrentTournament != null)
		{
			Phase posFixedGroupPhase = CompetitionManager.Instance.CurrentTournament.CurrentPhase;

			// A tournament that is not over yet only gets a placeholder title, and the panel is
			// not marked as loaded below.
			if (posFixedGroupPhase != Phase.Ended) 
			{
				title.GetComponent<UILabel> ().text = "WIP...";
			} 
			else 
			{
				Team winner = CompetitionManager.Instance.CurrentTournament.GetWinner ();

				facebookText = Localization.Get ("IHAVEWONCUP");
				// The competition name comes from tournamentList at the index stored in
				// selectedTournament.
				facebookText = facebookText.Replace ("XXXX", Localization.Get (MenuManager.Instance.tournamentList [Singleton<Blackboard>.Instance.selectedTournament].name));

				string specific = MenuManager.SpecificCulture ();
				int prize = MenuManager.Instance.tournamentList [Singleton<Blackboard>.Instance.selectedTournament].prize;

				// "N0" gives group separators and no decimals, e.g. 25000 shows as "25,000" in a
				// culture that groups with commas.
				coins.GetComponent<UILabel> ().text = prize.ToString ("N0", CultureInfo.CreateSpecificCulture (specific));
				// Example: a prize of 1234 gives 246.8, divided by 5 is 49.36, rounded to 49,
				// times 5 is 245; a prize of 1000 gives 200.
				facebookPrize = Mathf.RoundToInt (((float)prize * 0.2f) / 5f) * 5;
				facebookReward.text = "+" + facebookPrize.ToString ();
				// Index 0 loads "Cups/Copa_1"; Resources.Load returns null when no such asset
				// exists, which leaves the texture empty.
				string texturePath = "Cups/Copa_" + (Singleton<Blackboard>.Instance.selectedTournament + 1);
				cup.GetComponent<UITexture> ().mainTexture = Resources.Load (texturePath, typeof(Texture)) as Texture;
				Vector3 localPosition = new Vector3 ();
				if (Singleton<Blackboard>.Instance.selectedTournament == 0 || Singleton<Blackboard>.Instance.selectedTournament == 3 || Singleton<Blackboard>.Instance.selectedTournament == 6)
					localPosition = new Vector3 (0f, 50f, 0f);
				else if (Singleton<Blackboard>.Instance.selectedTournament == 1 || Singleton<Blackboard>.Instance.selectedTournament == 4 || Singleton<Blackboard>.Instance.selectedTournament == 7)
					localPosition = new Vector3 (0f, 100f, 0f);
				else if (Singleton<Blackboard>.Instance.selectedTournament == 2 || Singleton<Blackboard>.Instance.selectedTournament == 5 || Singleton<Blackboard>.Instance.selectedTournament == 8)
					localPosition = new Vector3 (0f, 150f, 0f);

				// The player wins only if the tournament's winner is the player's own team.
				if (winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam) 
				{
					// marca o campeonato como ganho no ranking cup
					Singleton<SingletonLeaderboardManager>.Instance.postWonCupIncreasingByOne ();

					title.GetComponent<UILabel> ().color = new Color (2f / 255f, 76f / 255f, 152f / 255f);
					title.GetComponent<UILabel> ().text = Localization.Get ("COMPETITIONCHAMPION");
					category.GetComponent<UILabel> ().text = Localization.Get (SelectedCompetition(Singleton<Blackboard>.Instance.selectedTournament));
					string ballTexturePath = "Prefabs/Menu/Winner-Ball";
					ball.GetComponent<UITexture> ().mainTexture = Resources.Load (ballTexturePath, typeof(Texture)) as Texture;
					// The prize coins are credited here, when the panel is filled, not when the
					// view appears or the share finishes.
					Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel (true, true, prize);
					Singleton<SingletonAnalyticsManager>.Instance.ResourceWinCup (SingletonAnalyticsManager.resourceCurrency.mainCurrency, prize);
					MenuManager.Instance.UpdatePlayerInformation ();
					Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
					cup.GetComponent<UITexture> ().color = new Color (1f, 1f, 1f, 1f);
					aura.SetActive (true);
					aura.GetComponent<TweenAlpha> ().PlayForward ();
					facebook.SetActive (false);
					Singleton<SoundManager>.Instance.playSfx("Jingle_Win");

					particleGameObject.SetActive (true);
					InitConfeti ();
					PlayConfetiIfSupported ();

					player.GetComponent<Animator> ().Play ("Base Layer.Playerstandar_win05");

					string teamEmblemTexturePath = "Teams/" + CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID + "_Emblem";
					emblem.GetComponent<UITexture> ().mainTexture = Resources.Load (teamEmblemTexturePath, typeof(Texture)) as Texture;
					// Schedules four calls at 0.4, 0.8, 1.2 and 1.6 s; each one lights the next
					// dark cannon, so they come on in order.
					for (int i = 0; i < 4; i++) 
					{
						Invoke ("ActivateLightCannons", 0.4f * (i + 1));
					}
					championArc.SetActive (true);
					// Marks the cup as won before unlocking, and UnlockNextTournament writes the
					// list to file only when it actually unlocks a cup.
					MarkCurrentCompetitionAsWon (Competition.Tournament);
					UnlockNextTournament ();
					backgroundWin.SetActive (true);
					backgroundLose.SetActive (false);
					Singleton<SingletonAnalyticsManager>.Instance.DesignCupWin();
				} 
				else 
				{
					title.GetComponent<UILabel> ().color = new Color (44f / 255f, 44f / 255f, 44f / 255f);
					title.GetComponent<UILabel> ().text = Localization.Get ("LOSE");
					category.GetComponent<UILabel> ().text = Localization.Get (SelectedCompetition(Singleton<Blackboard>.Instance.selectedTournament));
					string ballTexturePath = "Prefabs/Menu/Loser-Ball";
					ball.GetComponent<UITexture> ().mainTexture = Resources.Load (ballTexturePath, typeof(Texture)) as Texture;
					cup.GetComponent<UITexture> ().color = new Color (0f, 0f, 0f, 0.2f);
					aura.SetActive (false);
					facebook.SetActive (false);
					Singleton<SoundManager>.Instance.playSfx("Jingle_Lose");

					particleGameObject.SetActive (false);// paralisa o confetiParticleSystem
					championArc.SetActive (false);

					// Turning all four off lets ActivateLightCannons start again from the first
					// cannon on a later win.
					championLightCannon1.SetActive (false);
					championLightCannon2.SetActive (false);
					championLightCannon3.SetActive (false);
					championLightCannon4.SetActive (false);

					// A loss still shows the player's team emblem.
					string teamEmblemTexturePath = "Teams/" + CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID + "_Emblem";
					emblem.GetComponent<UITexture> ().mainTexture = Resources.Load (teamEmblemTexturePath, typeof(Texture)) as Texture;
					backgroundWin.SetActive (false);
					backgroundLose.SetActive (true);
					Singleton<SingletonAnalyticsManager>.Instance.DesignCupLose();
				}
			}
			// Set only once the competition is over, so a placeholder result does not block a
			// later refresh.
			prizePanelLoaded = (posFixedGroupPhase == Phase.Ended);
		}

	}

	
	/// <summary>
	/// Each call turns on the first inactive cannon in the order 1 to 4 and does nothing once all
	/// four are on; from all off, the four scheduled calls light 1, 2, 3 and then 4.
	/// </summary>
	private void ActivateLightCannons() 
	{
		if (!championLightCannon1.activeSelf) {
			championLightCannon1.SetActive (true);
		} else if (!championLightCannon2.activeSelf) {
			championLightCannon2.SetActive (true);
		} else if (!championLightCannon3.activeSelf) {
			championLightCannon3.SetActive (true);
		} else if (!championLightCannon4.activeSelf) {
			championLightCannon4.SetActive (true);
		}
	}

	void UpdateLeagueInfo() {
		if (prizePanelLoaded) {
			return;
		}

		// Without a current league nothing changes and prizePanelLoaded stays false.
		if (CompetitionManager.Instance.CurrentLeague != null) 
		{

			int nStages = CompetitionManager.Instance.CurrentLeague.Stages.Count;
			int currentStage = CompetitionManager.Instance.CurrentLeague.CurrentStage;

			// The league counts as finished once currentStage reaches nStages, matching
			// LeagueEnded below, which requires CurrentStage == Stages.Count.
			if (currentStage < nStages) 
			{
				title.GetComponent<UILabel> ().text = "WIP...";
			} 
			else 
			{
				// The team at index 0 of the classification is taken as the winner; an empty list
				// throws ArgumentOutOfRangeException here.
				List<Team> classification = CompetitionManager.Instance.CurrentLeague.GetClasification ();
				Team winner = classification[0];

				facebookText = Localization.Get ("IHAVEWONLEAGUE");
				facebookText = facebookText.Replace ("XXXX", Localization.Get (MenuManager.Instance.leagueList [Singleton<Blackboard>.Instance.selectedLeague].name));

				string specific = MenuManager.SpecificCulture ();
				int prize = MenuManager.Instance.leagueList [Singleton<Blackboard>.Instance.selectedLeague].prize;

				coins.GetComponent<UILabel> ().text = prize.ToString ("N0", CultureInfo.CreateSpecificCulture (specific));
				facebookPrize = Mathf.RoundToInt (((float)prize * 0.2f) / 5f) * 5;
				facebookReward.text = "+" + facebookPrize.ToString ();
				// Index 0 loads "Cups/Liga_1".
				string texturePath = "Cups/Liga_" + (Singleton<Blackboard>.Instance.selectedLeague + 1);
				cup.GetComponent<UITexture> ().mainTexture = Resources.Load (texturePath, typeof(Texture)) as Texture;
				Vector3 localPosition = new Vector3 ();
				if (Singleton<Blackboard>.Instance.selectedLeague == 0 || Singleton<Blackboard>.Instance.selectedLeague == 3 || Singleton<Blackboard>.Instance.selectedLeague == 6)
					localPosition = new Vector3 (0f, 50f, 0f);
				else if (Singleton<Blackboard>.Instance.selectedLeague == 1 || Singleton<Blackboard>.Instance.selectedLeague == 4 || Singleton<Blackboard>.Instance.selectedLeague == 7)
					localPosition = new Vector3 (0f, 100f, 0f);
				else if (Singleton<Blackboard>.Instance.selectedLeague == 2 || Singleton<Blackboard>.Instance.selectedLeague == 5 || Singleton<Blackboard>.Instance.selectedLeague == 8)
					localPosition = new Vector3 (0f, 150f, 0f);

				// Unlike the tournament path, no player animation is played here; it comes from
				// PlayWinOrLoseAnimationForMode in ViewDidAppear.
				if (winner == CompetitionManager.Instance.CurrentLeague.PlayerTeam) {

					Singleton<SingletonLeaderboardManager>.Instance.postWonLeagueIncreasingByOne();

					title.GetComponent<UILabel> ().color = new Color (2f / 255f, 76f / 255f, 152f / 255f);
					title.GetComponent<UILabel> ().text = Localization.Get ("COMPETITIONCHAMPION");
					category.GetComponent<UILabel> ().text = Localization.Get (SelectedCompetition(Singleton<Blackboard>.Instance.selectedLeague));
					string ballTexturePath = "Prefabs/Menu/Winner-Ball";
					ball.GetComponent<UITexture> ().mainTexture = Resources.Load (ballTexturePath, typeof(Texture)) as Texture;
					Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel (true, true, prize);
					Singleton<SingletonAnalyticsManager>.Instance.ResourceWinLeague (SingletonAnalyticsManager.resourceCurrency.mainCurrency, prize);
					MenuManager.Instance.UpdatePlayerInformation ();
					Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
					cup.GetComponent<UITexture> ().color = new Color (1f, 1f, 1f, 1f);
					aura.SetActive (true);
					aura.GetComponent<TweenAlpha> ().PlayForward ();
					facebook.SetActive (false);
					Singleton<SoundManager>.Instance.playSfx("Jingle_Win");

					particleGameObject.SetActive (true);
					InitConfeti ();
					PlayConfetiIfSupported ();

					string teamEmblemTexturePath = "Teams/" + CompetitionManager.Instance.CurrentLeague.PlayerTeam.ID + "_Emblem";
					emblem.GetComponent<UITexture> ().mainTexture = Resources.Load (teamEmblemTexturePath, typeof(Texture)) as Texture;
					championArc.SetActive (true);
					for (int i = 0; i < 4; i++) 
					{
						Invoke ("ActivateLightCannons", 0.4f * (i + 1));
					}
					MarkCurrentCompetitionAsWon (Competition.League);
					backgroundWin.SetActive (true);
					backgroundLose.SetActive (false);
					Singleton<SingletonAnalyticsManager>.Instance.DesignLeagueWin();

				} else {

					title.GetComponent<UILabel> ().color = new Color (44f / 255f, 44f / 255f, 44f / 255f);
					title.GetComponent<UILabel> ().text = Localization.Get ("LOSE");
					category.GetComponent<UILabel> ().text = Localization.Get (SelectedCompetition(Singleton<Blackboard>.Instance.selectedLeague));
					string ballTexturePath = "Prefabs/Menu/Loser-Ball";
					ball.GetComponent<UITexture> ().mainTexture = Resources.Load (ballTexturePath, typeof(Texture)) as Texture;
					cup.GetComponent<UITexture> ().color = new Color (0f, 0f, 0f, 0.2f);
					aura.SetActive (false);
					facebook.SetActive (false);
					Singleton<SoundManager>.Instance.playSfx("Jingle_Lose");

					particleGameObject.SetActive (false);// paralisa o confetiParticleSystem
					championArc.SetActive (false);

					championLightCannon1.SetActive (false);
					championLightCannon2.SetActive (false);
					championLightCannon3.SetActive (false);
					championLightCannon4.SetActive (false);

					string teamEmblemTexturePath = "Teams/" + CompetitionManager.Instance.CurrentLeague.PlayerTeam.ID + "_Emblem";
					emblem.GetComponent<UITexture> ().mainTexture = Resources.Load (teamEmblemTexturePath, typeof(Texture)) as Texture;
					backgroundWin.SetActive (false);
					backgroundLose.SetActive (true);
					Singleton<SingletonAnalyticsManager>.Instance.DesignLeagueLose();
				}
			}
			// True only when the result was filled in above; with stage 2 of 3 it stays false, so
			// a later change event can still fill the panel.
			prizePanelLoaded = (currentStage >= nStages);
		}

	}
		

	/// <summary>
	/// Sets the prize-not-received flags from the real competition state before refreshing, so a
	/// finished competition is shown even without a change event. Both checks run, and the second
	/// refresh returns early when the first one already filled the panel.
	/// </summary>
	public void ViewWillAppear()
	{
		if (LeagueEnded()) 
		{
			MenuManager.Instance.leagueEndedAndPrizeNotReceived = true;
			RefreshIfTheCompetitionHasFinished ();
		}
		if (TournamentEnded()) 
		{
			MenuManager.Instance.tournamentEndedAndPrizeNotReceived = true;
			RefreshIfTheCompetitionHasFinished ();
		}
	}

	bool LeagueEnded()
	{
		// A league is over when CurrentStage equals Stages.Count, e.g. CurrentStage 3 with 3
		// stages; a missing manager or league counts as not over.
		return 	CompetitionManager.Instance != null && 
				CompetitionManager.Instance.CurrentLeague != null &&
				CompetitionManager.Instance.CurrentLeague.CurrentStage == CompetitionManager.Instance.CurrentLeague.Stages.Count;
	}
	
	bool TournamentEnded(){

		return 	CompetitionManager.Instance != null && 
				CompetitionManager.Instance.CurrentTournament != null &&
				CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Ended;
	}

	/// <summary>
	/// Reads the current league or tournament, so it has to run before they are deleted; any other
	/// game mode plays nothing.
	/// </summary>
	private void PlayWinOrLoseAnimationForMode(Blackboard.GameMode gameMode)
	{
		if (gameMode == Blackboard.GameMode.League) 
		{
			// Uses the same winner rule as UpdateLeagueInfo, the first team of the classification.
			if (CompetitionManager.Instance.CurrentLeague.PlayerTeam == CompetitionManager.Instance.CurrentLeague.GetClasification () [0]) {
				player.GetComponent<Animator> ().Play ("Base Layer.Playerstandar_win05");
			} else {
				player.GetComponent<Animator> ().Play ("Base Layer.Playerstandar_loser02"); 
			}	
		} 
		else if (gameMode == Blackboard.GameMode.Tournament) 
		{
			if (CompetitionManager.Instance.CurrentTournament.GetWinner () == CompetitionManager.Instance.CurrentTournament.PlayerTeam) {
				player.GetComponent<Animator> ().Play ("Base Layer.Playerstandar_win05");
			} else {
				player.GetComponent<Animator> ().Play ("Base Layer.Playerstandar_loser02");
			}
		}
	}
	// chamada na transição para o prizePanel
	public void ViewDidAppear()
	{
		// The league is checked first, so only one competition is settled per call, and its
		// animation plays before it is unloaded and deleted.
		if (TheUserIsReceivingTheLeaguePrize()) 
		{
			// faz a animação de win ou lose
			PlayWinOrLoseAnimationForMode(Singleton<Blackboard>.Instance.gameMode);
			MenuManager.Instance.UnloadLeagueInfo();
			CompetitionManager.Instance.DeleteLeague();
		}
		else if (TheUserIsReceivingTheTournamentPrize())
		{
			// faz a animação de win ou lose
			PlayWinOrLoseAnimationForMode(Singleton<Blackboard>.Instance.gameMode);
			MenuManager.Instance.UnloadTournamentInfo();
			CompetitionManager.Instance.DeleteTournament();
		}
	}

	bool TheUserIsReceivingTheLeaguePrize(){

		// Both the game mode and the pending-prize flag must match.
		return Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League && MenuManager.Instance.leagueEndedAndPrizeNotReceived;
	}
	bool TheUserIsReceivingTheTournamentPrize(){

		return Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament && MenuManager.Instance.tournamentEndedAndPrizeNotReceived;
	}

 	/// <summary>
 	/// Login callback: logs the raw result and posts only when the user ended up logged in.
 	/// </summary>
 	private void AuthCallback(ILoginResult result) 
 	{
        Debug.Log(result.RawResult);
        if (FB.IsLoggedIn) 
        {
            Debug.Log("FB: Posting in PrizePanel...");
            postLinkToFacebook ();
        } 
        else 
        {
            Debug.Log("User cancelled login");
        }
    }

	public void ShareByFacebook()
	{
		facebook.SetActive (false);
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
		// Hides the share button at once and passes postLinkToFacebook to FacebookHelper.FBLogged
		// as the action to run.
		StartCoroutine (FacebookHelper.FBLogged (postLinkToFacebook));
	}

	private void ShareByFacebookCallback(IShareResult response) 
	{
		Debug.Log ("ShareByFacebook" + response.RawResult);
		// The button is hidden only for a share that has no error and whose raw result does not
		// contain "cancelled".
		if (response.Error == null && !response.RawResult.Contains("cancelled")) 
		{
			facebook.SetActive (false);
		}
	}

	void postLinkToFacebook()
	{
		// The share is recorded in analytics before the screen is captured.
		Singleton<SingletonAnalyticsManager>.Instance.DesignFacebookShare("Prize");
		StartCoroutine(TakeScreenshot());
	}

	private IEnumerator TakeScreenshot()
	{		
        // ReadPixels has to run after the frame has finished rendering, so the capture waits for
        // the end of the frame.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
		// Full-screen RGB24 texture without mipmaps, filled from the screen origin across the
		// whole width and height.
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		

		byte[] screenshot = tex.EncodeToPNG();

		WWWForm wwwForm = new WWWForm();
        // Multipart form with the PNG bytes as "image" and the localized share text as "message".
        wwwForm.AddBinaryData ("image", screenshot, "headSoccer.png");
        wwwForm.AddField ("message", facebookText);

		// The reward is stored on the ads manager, whose FacebookSharingWithoutPrice is the
		// callback for the post below.
		Singleton<SingletonVideoAdsManager>.Instance.facebookPrize = facebookPrize;
		
		FB.API ("me/photos", HttpMethod.POST, Singleton<SingletonVideoAdsManager>.Instance.FacebookSharingWithoutPrice, wwwForm);
		
		facebook.SetActive (false);
    }

	private void MarkCurrentCompetitionAsWon(Competition type)
	{
		// Sets won on the entry at the selected index of the chosen list; an index outside the
		// list throws.
		int currentID = 0;
		if (type == Competition.League) {
			currentID = Singleton<Blackboard>.Instance.selectedLeague;
			MenuManager.Instance.leagueList [currentID].won = true;
		} 
		else if (type == Competition.Tournament) {
			currentID = Singleton<Blackboard>.Instance.selectedTournament;
			MenuManager.Instance.tournamentList [currentID].won = true;
		}
	}

	/// <summary>
	/// Marks the selected cup as won and unlocks the next one if it is still locked; only an actual
	/// unlock saves the list and shows a message.
	/// </summary>
	void UnlockNextTournament() {
		
		bool unlockNewOne = false;
		string name = string.Empty;
		int currentID = Singleton<Blackboard>.Instance.selectedTournament;
		TournamentCup cup;
		// Example with 9 cups: index 2 may unlock index 3, index 8 only marks itself as won, and a
		// larger index changes nothing.
		if (currentID + 1 < MenuManager.Instance.tournamentList.Count) 
		{
			cup = MenuManager.Instance.tournamentList[currentID];
			cup.won = true;

			// agora de fato está desbloqueando o proximo
			cup = MenuManager.Instance.tournamentList[currentID + 1];
			if (cup.locked) 
			{
				unlockNewOne = true;
				cup.locked = false;
				name = cup.name;
			}
		}
		else if (currentID + 1 ==  MenuManager.Instance.tournamentList.Count) 
		{
			cup = MenuManager.Instance.tournamentList[currentID];
			cup.won = true;
		}
		// Marking a cup as won on its own does not write the list to file.
		if (unlockNewOne) 
		{
			//jsonFile
			string json = JsonMapper.ToJson (MenuManager.Instance.tournamentList);
			FileUtils.Save(json, "Tournament", "json");

			//cup description label message
			name = name.ToLower();

			//ballonMessage
			Message tipMessage = new Message ();
			tipMessage.Type = Message.MessageType.VideoReward;
			tipMessage.param1 = "Congratulations! You've unlocked " + name + " cup. Go to Cup and enjoy it!";
			tipMessage.param2 = "0";

			// The unlock message is queued and shown after a 0.2 s delay.
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNowWithDelay(tipMessage, 0.2f);

			MenuManager.Instance.UpdatePlayerInformation();
		}
	}

	/// <summary>
	/// Same rules as UnlockNextTournament applied to leagueList, except that the message type
	/// differs, it is shown at once and the list is saved with "League".
	/// </summary>
	void UnlockNextLeague() {

		bool unlockNewOne = false;
		string name = string.Empty;
		int currentID = Singleton<Blackboard>.Instance.selectedLeague;
		LeagueCup cup;
		if (currentID+1 < MenuManager.Instance.leagueList.Count) 
		{
			cup = MenuManager.Instance.leagueList[currentID];
			cup.won = true;

			cup = MenuManager.Instance.leagueList[currentID + 1];
			if (cup.locked) 
			{
				unlockNewOne = true;
				cup.locked = false;
				name = cup.name;
			}
		}
		else if (currentID + 1 ==  MenuManager.Instance.leagueList.Count) 
		{
			cup = MenuManager.Instance.leagueList[currentID];
			cup.won = true;
		}
		if (unlockNewOne) 
		{
			//jsonFile
			string json = JsonMapper.ToJson (MenuManager.Instance.leagueList);
			FileUtils.Save(json, "League", "json");

			//cup description label message
			name = name.ToLower();

			//ballonMessage
			Message tipMessage = new Message ();
			tipMessage.Type = Message.MessageType.DefaultReward;
			tipMessage.param1 = "Congratulations! You've unlocked " + name + " league. Go to League and enjoy it!";
			tipMessage.param2 = "0";
			
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(tipMessage);

			MenuManager.Instance.UpdatePlayerInformation();	

		}
	}

	/// <summary>
	/// Maps competition indices 0 to 8 to localization keys; any other value falls back to the
	/// default key.
	/// </summary>
	private string SelectedCompetition(int competition){

		switch (competition)
		{
		case 0:
			return "Newbie";
		case 1:
			return "Amateur";
		case 2:
			return "Rookie";
		case 3:
			return "Professional";
		case 4:
			return "Master";
		case 5:
			return "Champion";
		case 6:
			return "All-Star";
		case 7:
			return "Legend";
		case 8:
			return "World";
		default:
			return "Head Soccer";
		}
	}
}
