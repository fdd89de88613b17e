/*
 * Displays one team card with star rating, player and emblem textures, country name and powerup,
 * loading and releasing its resources on demand. A caller sets the team with loadTeamId, then
 * ShowAndLoadObject loads once and clears UnloadedAssets. UnLoadObjects releases the textures at
 * the end of a frame and sets the flag again, so loads and unloads alternate. The user's card
 * follows MenuManager's OnSelectedPowerUp while loaded; the opponent's card shows the team's fixed
 * powerup with the button hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RFM.Enums;
using JsonFx.Json;

public class EmblemPrefabComponent : MonoBehaviour {
	
	#region Member Variables
    public string TeamID;
    public int TeamIndex;
	private bool IsOpponent;
	/// <summary>
	/// True while no textures are held. ShowAndLoadObject only runs when it is true, so repeated
	/// show calls do nothing.
	/// </summary>
	public bool UnloadedAssets;
	
	public UISprite[]	starsGameObject;
	
	Transform myTransform;
	UILabel labelCountry;

	UITexture playerTexture;
	UITexture emblemTexture;
	UITexture powerupTexture;
	UIButton powerUpButton;
	#endregion
	#region MonoBehaviour Functions
	/// <summary>
	/// The prefab needs children named Country, Player, Emblem, PowerUp and "PowerUp Button" for
	/// these lookups.
	/// </summary>
	void Awake () {
		UnloadedAssets = true;
		
		myTransform		= gameObject.transform;
		
		
		labelCountry 		= myTransform.FindChild("Country").GetComponent<UILabel>();
		
		playerTexture		= myTransform.FindChild("Player").GetComponent<UITexture>();
		emblemTexture		= myTransform.FindChild("Emblem").GetComponent<UITexture>();
		
		powerupTexture		= myTransform.FindChild("PowerUp").GetComponent<UITexture>();
		
		powerUpButton		= myTransform.FindChild("PowerUp Button").GetComponent<UIButton>();
	}
	
	void Update () 
	{
	}
	void Start () 
	{
		// In the Survival menu the card's powerup button is hidden.
		if( MenuManager.Instance.menuHud.currentMenu.tag == "Survival" )
		{
			powerUpButton.gameObject.SetActive(false);
		}
	}
	#endregion
	#region Public Methods
    /// <summary>
    /// Must be called before ShowAndLoadObject, which reads all three values.
    /// </summary>
    public void loadTeamId(string teamId, int teami, bool isOpponent)
    {
        TeamID = teamId;
        TeamIndex = teami;
		IsOpponent = isOpponent;
    }
	
	public void ShowAndLoadObject()
	{
		if (!UnloadedAssets){
			Debug.Log ("ShowAndLoadObject Avoided " + TeamID);
			return;
		}
		
		gameObject.SetActive(true);
		Team team = CompetitionManager.Instance.GetTeamWithID(this.TeamID);
		
		if(IsOpponent)
		{
			// Inverting the fill makes the opponent's stars fill from the opposite side, matching
			// the reversed star order below.
			starsGameObject[0].invert = true;
			starsGameObject[1].invert = true;
			starsGameObject[2].invert = true;
			starsGameObject[3].invert = true;
			starsGameObject[4].invert = true;
		}
		
		// Load Ratings
		if(team != null)
		{
			// Scales Quality so each star holds one unit. Quality 0.62 gives 3.1, which fills the
			// first three stars fully and the fourth to 0.1.
			float quality = team.Quality*5;
			
			if(!IsOpponent)
			{
				starsGameObject[0].fillAmount = quality>1? 1:quality;
				starsGameObject[1].fillAmount = quality>2? 1:(quality-1);
				starsGameObject[2].fillAmount = quality>3? 1:(quality-2);
				starsGameObject[3].fillAmount = quality>4? 1:(quality-3);
				starsGameObject[4].fillAmount = quality>5? 1:(quality-4);
			}
			else
			{
				starsGameObject[4].fillAmount = quality>1? 1:quality;
				starsGameObject[3].fillAmount = quality>2? 1:(quality-1);
				starsGameObject[2].fillAmount = quality>3? 1:(quality-2);
				starsGameObject[1].fillAmount = quality>4? 1:(quality-3);
				starsGameObject[0].fillAmount = quality>5? 1:(quality-4);
			}
		}
		
		
		// Load textures
		string idPlayer = "Players/" + TeamID + "_Team";
		playerTexture.mainTexture = ( Texture )Resources.Load( idPlayer, typeof( Texture ) );
		// Left blank when team is null.
		labelCountry.GetComponent<UILabel>().text = team != null ? team.Name.ToUpper() : "";
		string id = "Teams/" + TeamID + "_emblem";
		emblemTexture.mainTexture = ( Texture )Resources.Load( id, typeof( Texture ) );
		
		if(! IsOpponent)
		{
			for( int ii = 0; ii < MenuManager.Instance.powerupsList.Count; ii++ )
			{
				// Formats selectedPowerup with two digits to match the list's "id" strings, so 3
				// becomes "03".
				if(MenuManager.Instance.powerupsList[ii]["id"] == Singleton<Blackboard>.Instance.selectedPowerup.ToString("D2"))
				{
					
					Dictionary<string,string> powerUp = MenuManager.Instance.powerupsList[ii];
					string idPowerup = "PowerUps/" + powerUp["privateName"];
					powerupTexture.mainTexture = ( Texture )Resources.Load( idPowerup, typeof( Texture ) );
					break;
				}
			}
			
			// Keeps the card's powerup in step with later selections until UnLoadObjectsCoroutine
			// unsubscribes.
			MenuManager.Instance.OnSelectedPowerUp += TheUserDidSelectANewPowerUp;
		}
		else
		{
			
			// Takes the opponent's powerup from the team's entry in teamsAndPowerupsList at
			// TeamIndex. ContainsValue matches that name against any field of each powerup entry.
			string powerUpTeam = MenuManager.Instance.teamsAndPowerupsList[TeamIndex]["powerup"]; 
			bool found = false;
			int indexPowerup = 0;
			while(!found && indexPowerup < MenuManager.Instance.powerupsList.Count)
			{
				Dictionary<string,string> powerUp = MenuManager.Instance.powerupsList[indexPowerup];
				if(powerUp.ContainsValue(powerUpTeam))
				{
					found = true;
				}
				else
				{
					indexPowerup++;
				}
			}
			
			string idPowerup = "PowerUps/" + MenuManager.Instance.powerupsList[indexPowerup]["privateName"];
			powerupTexture.mainTexture = ( Texture )Resources.Load( idPowerup, typeof( Texture ) );
			
			powerUpButton.gameObject.SetActive(false);
		}
		
		// MarkAsChanged makes NGUI redraw the widgets with their new textures.
		playerTexture.MarkAsChanged();
		emblemTexture.MarkAsChanged();
		powerupTexture.MarkAsChanged();
		UnloadedAssets = false;
	}
	
	public void UnLoadObjects()
	{	
		// Unity cannot start a coroutine on an inactive object, so a hidden card is left as it is,
		// with UnloadedAssets unchanged.
		if(gameObject.activeInHierarchy)StartCoroutine(UnLoadObjectsCoroutine());
	}
	public IEnumerator UnLoadObjectsCoroutine()
	{
		// Waits for the end of the frame, so the current frame finishes drawing before the
		// textures are released.
		yield return new WaitForEndOfFrame();
		MenuManager.Instance.OnSelectedPowerUp -= TheUserDidSelectANewPowerUp;
		Resources.UnloadAsset( playerTexture.mainTexture );
		Resources.UnloadAsset( emblemTexture.mainTexture );
		
		// Unloads the powerup texture only for the opponent; the user's is just dereferenced
		// below.
		if(IsOpponent)Resources.UnloadAsset( powerupTexture.mainTexture );
		
		playerTexture.mainTexture = null;
		emblemTexture.mainTexture = null;
		powerupTexture.mainTexture = null;
		Resources.UnloadUnusedAssets();
		UnloadedAssets = true;
		gameObject.SetActive(false);
	}
	
	public void SelectPowerUpButtonPressed()
	{
		
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Tween");

		MenuManager.Instance.SelectPowerUpPressed();
	}
	
	/// <summary>
	/// Handler for OnSelectedPowerUp that repeats the lookup from ShowAndLoadObject to show the
	/// newly selected powerup.
	/// </summary>
	public void TheUserDidSelectANewPowerUp()
	{
			for( int ii = 0; ii < MenuManager.Instance.powerupsList.Count; ii++ )
			{
				if(MenuManager.Instance.powerupsList[ii]["id"] == Singleton<Blackboard>.Instance.selectedPowerup.ToString("D2"))
				{
					
					Dictionary<string,string> powerUp = MenuManager.Instance.powerupsList[ii];
					string idPowerup = "PowerUps/" + powerUp["privateName"];
					powerupTexture.mainTexture = ( Texture )Resources.Load( idPowerup, typeof( Texture ) );
					break;
				}
			}
	}
	#endregion
}
