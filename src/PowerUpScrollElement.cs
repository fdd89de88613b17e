/*
 * Drives one row of the power-up scroll list. The row finds its MenuManager entry by matching its
 * name label against each entry's publicName. It then shows one of three button states (locked,
 * selected, or unlocked) from MenuManager's status list and the Blackboard's selected id. Buying
 * compares gems with the entry's price and either opens the shop or unlocks, charges, selects and
 * saves the power-up. Selecting an unlocked power-up updates the Blackboard and persists it.
 * Events from MenuManager re-run detection and refresh, and a gem purchase shows a thanks message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;



public class PowerUpScrollElement : MonoBehaviour
{
	public GameObject lockButton;
	public GameObject checkButton, powerUpEmblem, name, buyButton, useButton, selectedButton;
	
	private string englishPublicName;
	private Dictionary<string, string> powerUpEntry;
	/// <summary>
	/// Stays -1 until DetectPowerUp finds a matching entry, so a status lookup before that falls
	/// into the catch in UpdateElements.
	/// </summary>
	private int powerUpIndex = -1;
	private int selectedInApp = -1;
	
	void Awake(){
	}
	
	void Start(){
		
		// RefreshListeners runs first so that powerUpEntry is set before the price label reads its
		// prize.
		RefreshListeners();
		name.GetComponent<UILabel>().text = name.GetComponent<UILabel>().text;
		  
		if(buyButton.activeSelf){
			buyButton.GetComponentInChildren<UILabel>().text = powerUpEntry["prize"];
		}
	
		// These three subscriptions are undone in OnDestroy, and the gem listener is also removed
		// in OnDisable.
		MenuManager.Instance.OnSelectedTeam += UpdateElements;
		MenuManager.Instance.OnRefreshListeners+= RefreshListeners;
		Singleton<SingletonInAppManager>.Instance.OnGemsBought += OnGemsBought;
	}

	void OnDestroy(){
		if(MenuManager.Instance != null) {
			MenuManager.Instance.OnSelectedTeam -= UpdateElements;
			MenuManager.Instance.OnRefreshListeners -= RefreshListeners;
		}
		// The null checks let teardown proceed when a singleton is already gone.
		if(Singleton<SingletonInAppManager>.Instance != null) {
			Singleton<SingletonInAppManager>.Instance.OnGemsBought -= OnGemsBought;
		}
	}
	
	void OnDisable(){
		if(Singleton<SingletonInAppManager>.Instance != null) {
			Singleton<SingletonInAppManager>.Instance.OnGemsBought -= OnGemsBought;
		}
	}
	
	public void UpdateElements(){ // Updates specific elements in the PowerUpScroller
		
		// Starts as locked, so an index outside powerupStatus shows the buy and lock buttons.
		bool powerUpLocked = true;
		
		try{
			powerUpLocked = MenuManager.Instance.powerupStatus[powerUpIndex];
		}
		catch(ArgumentOutOfRangeException e) {
			Debug.LogWarning("PowerUpScrollElement.UpdateElements() - ArgumentOutOfRangeException fired when trying to access MenuManager.Instance.powerupStatus, of length: "
				+ MenuManager.Instance.powerupStatus.Count + " with index: " + powerUpIndex);
		}
		
		// Locked is tested first, so a locked power-up never shows as selected, even if its id
		// matches the Blackboard.
		if(powerUpLocked) {
			ThePowerUpIsLocked();
		} else if(Singleton<Blackboard>.Instance.selectedPowerup == int.Parse(powerUpEntry["id"])){
			ThePowerUpIsCurrentlySelected();
		} else {
			ThePowerUpIsUnlockedAndCanBeSelected();
		}
	}

	private void ThePowerUpIsCurrentlySelected(){
		if(this.lockButton != null) lockButton.SetActive(false);
		if(this.checkButton != null) checkButton.SetActive(true);
		if(this.selectedButton != null) selectedButton.SetActive(true);
		if(this.useButton != null) useButton.SetActive(false);
		if(this.buyButton != null) buyButton.SetActive(false);
	}
	
	private void ThePowerUpIsLocked(){
		if(this.selectedButton != null) selectedButton.SetActive(false);
		if(this.checkButton != null) checkButton.SetActive(false);		
		if(this.useButton != null) useButton.SetActive(false);
		if(this.buyButton != null) buyButton.SetActive(true);
		if(this.lockButton != null) lockButton.SetActive(true);
		
	}

	private void ThePowerUpIsUnlockedAndCanBeSelected(){
		if(this.checkButton != null) checkButton.SetActive(false);
		if(this.selectedButton != null) selectedButton.SetActive(false);
		if(this.useButton != null) useButton.SetActive(true);
		if(this.buyButton != null) buyButton.SetActive(false);
		if(this.lockButton != null) lockButton.SetActive(false);
		
	}
	
	void FixedUpdate(){
	}
	
	/// <summary>
	/// DetectPowerUp refreshes powerUpEntry and powerUpIndex before the price check. Without enough
	/// gems, the shop message opens instead of a purchase.
	/// </summary>
	public void BuyingPowerUp(){
		DetectPowerUp();
		if(!HasCredit()){
			UnlockPowerupShowingMessage();
		} else {
			BuyAndUnlockPowerUp();	
		}
	}

	public void RefreshListeners(){
		DetectPowerUp();
		UpdateElements();
	}

	
	/// <summary>
	/// Unlocks the entry in both MenuManager structures, charges the prize, and makes the power-up
	/// the selection. Because the status is already false and the Blackboard id matches,
	/// UpdateElements then shows the selected state.
	/// </summary>
	private void BuyAndUnlockPowerUp(){
		
		//Unlock powerup in MenuManager
		MenuManager.Instance.powerupsList[powerUpIndex]["locked"] = "false";
		MenuManager.Instance.powerupStatus[powerUpIndex] = false;
		buyButton.SetActive(false);

		lockButton.SetActive(false);
		useButton.SetActive(false);
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_PowerUp_Select");
		Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(false, false, int.Parse(MenuManager.Instance.powerupsList[powerUpIndex]["prize"]));
		Singleton<SingletonAnalyticsManager>.Instance.ResourceUnlockPowerUp(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, float.Parse(MenuManager.Instance.powerupsList[powerUpIndex]["prize"]), MenuManager.Instance.powerupsList[powerUpIndex]["id"]);
		MenuManager.Instance.UpdatePlayerInformation();
		Singleton<SoundManager>.Instance.playSfx ("FX_Power_Voice_" + powerUpEntry["privateName"]);
		Singleton<Blackboard>.Instance.selectedPowerup = int.Parse(powerUpEntry["id"]);
		Singleton<Blackboard>.Instance.userPowerUpEntry = powerUpEntry;
		MenuManager.Instance.RefreshPowerupScroll();
		MenuManager.Instance.RefreshPlayerUserSelectedPowerUp();
		UpdateElements();

		//Update unlock status
		MenuManager.Instance.powerupStatus[powerUpIndex] = false;

		// Writes the whole status list as JSON to the LockedPowerUps file, so the unlock outlives
		// the session.
		string jsonString = JsonMapper.ToJson(MenuManager.Instance.powerupStatus);
		Debug.Log ("Saving PowerUps Json...");
		FileUtils.Save( jsonString, "LockedPowerUps", "json" );

		SaveUserDefaultPowerUp();
	}
	
	public void UnlockPowerupShowingMessage(){
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
		Message message = new Message();
		message.Type = Message.MessageType.Shop;
		Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
	}
	
	public void UnlockPowerup(){
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing) {			
			UnlockPowerupShowingMessage();
		}
	}
	
	/// <summary>
	/// Has no break, so the last entry whose publicName equals the label wins. If nothing matches,
	/// the previous entry and index are kept.
	/// </summary>
	private void DetectPowerUp(){
		for(int i = 0; i< MenuManager.Instance.powerupsList.Count; i++) {
			if(name.GetComponent<UILabel>().text.Equals(MenuManager.Instance.powerupsList[i]["publicName"])) {
				powerUpEntry = MenuManager.Instance.powerupsList[i];
				powerUpIndex = i;
				if(buyButton.activeSelf){
					buyButton.GetComponentInChildren<UILabel>().text = powerUpEntry["prize"];
				}
			}
		}
	}
	
	private bool HasCredit(){
		// For example, with a prize of "50", 50 gems returns true and 49 returns false.
		int powerUpPrice = int.Parse(powerUpEntry["prize"]);
		if(Singleton<Blackboard>.Instance.gems >= powerUpPrice){
			return true;
		} 
		return false;
	}
	
	public void PowerupSelected(){
		// The voice plays even when the activation below is skipped for a locked power-up or a
		// purchase in progress.
		Singleton<SoundManager>.Instance.playSfx ("FX_Power_Voice_" + powerUpEntry["privateName"]);
		if(!Singleton<SingletonInAppManager>.Instance.Purchasing && !MenuManager.Instance.powerupStatus[powerUpIndex]){			
			ActivateSelectedPowerup();
		}
	}
	
	private void ActivateSelectedPowerup(){ // Activates powerup on universe
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_PowerUp_Select",0.5f);
		Singleton<Blackboard>.Instance.selectedPowerup = int.Parse(powerUpEntry["id"]);
		UpdateSelectedPowerUpAfterActivation();
		SaveUserDefaultPowerUp();
	}
	
	private void UpdateSelectedPowerUpAfterActivation(){

		Singleton<Blackboard>.Instance.userPowerUpEntry = powerUpEntry;
		MenuManager.Instance.RefreshPowerupScroll();
		MenuManager.Instance.RefreshPlayerUserSelectedPowerUp();
		UpdateElements();
		
	}
	
	public void SaveUserDefaultPowerUp(){
		// Stores the selected id under the Blackboard's DefaultPowerUp key. Save flushes it to
		// storage.
		EncryptedPlayerPrefs.SetInt(Singleton<Blackboard>.Instance.DefaultPowerUp,Singleton<Blackboard>.Instance.selectedPowerup);
		EncryptedPlayerPrefs.Save();
	}

	
	void OnGemsBought(IAPCurrency iapInfo) {
		
		Singleton<SingletonMessagesCenter>.Instance.CloseCurrentMessage();		
		
		int totalGems = iapInfo.TotalUnits;
		EarnedCoinsPlayingSound();
		
		Message message = new Message();
		// Swaps the XX placeholder for the bought total, so 100 units fills in "100".
		message.param1 = Localization.Get("THANKS_GEMS").Replace("XX",totalGems.ToString());
		message.Type = Message.MessageType.Information;
		Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
	}
	
	private void EarnedCoinsPlayingSound(){
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
		MenuManager.Instance.UpdatePlayerInformation();
	}
	
}
