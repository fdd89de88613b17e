/*
 * Handles taps on a power-up button. Selecting an unlocked power-up writes its id to the
 * Blackboard and asks MenuManager to refresh the scroll and the player's selected power-up. The
 * unlock path queues an unlock message carrying the id and a value taken from the power-up's
 * entry. OnClick and UnlockPowerup do nothing while an in-app purchase is in progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpButton : MonoBehaviour
{
	public int powerupID;

	public void UnlockPowerupShowingMessage(){
		
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");		
		string coinToBeUnlocked = null;
		Dictionary<string, string> powerupDictionary = MenuManager.Instance.powerupsList[powerupID];
		// Keeps the last value the dictionary yields. It stays null, and no message is queued,
		// only when the entry is empty.
		foreach (string attribute in powerupDictionary.Values) {
			coinToBeUnlocked = attribute;
		}
		if (coinToBeUnlocked != null) {
		
			Message message = new Message();
			message.Type = Message.MessageType.UnlockElement;
			message.param1 = "PowerUp";
			message.param2 = powerupID.ToString();
			message.param3 = coinToBeUnlocked;
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
		}
		
	}
	
	public void UnlockPowerup(){
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing) {			
			UnlockPowerupShowingMessage();
		}
	}
		
	private bool CheckCredit(){
		Debug.Log("Check if player has enough credit to unlock powerup with ID: " + powerupID);
		return true;
	}	
	
	private void OnClick(){
		
		if(!Singleton<SingletonInAppManager>.Instance.Purchasing && !MenuManager.Instance.powerupStatus[powerupID]) {
			ActivateSelectedPowerup();
		}
	}
	
	private void ActivateSelectedPowerup(){

		Singleton<SoundManager>.Instance.playSfx("FX_Menu_PowerUp_Select");
       	Singleton<Blackboard>.Instance.selectedPowerup = powerupID;
		Debug.Log("Selected powerup: " + Singleton<Blackboard>.Instance.selectedPowerup);
		MenuManager.Instance.RefreshPowerupScroll();
		MenuManager.Instance.RefreshPlayerUserSelectedPowerUp();
	}
}
