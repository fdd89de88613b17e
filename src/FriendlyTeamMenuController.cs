/*
 * Handles the friendly-match team menu's continue, back and unlock buttons around MenuManager's
 * isPlayerLocked and isCpuLocked flags. Continuing is refused with an information message while
 * either flag is set. Going back clears both flags and reloads the default players. The unlock
 * handlers open a buy-clothes message for the user or the CPU side.
 */
using UnityEngine;
using RFM.Enums;

public class FriendlyTeamMenuController : MonoBehaviour {
	
	#region MonoBehaviour Functions
	void Start()
	{		
	}
 	#endregion
	
	#region Public	
	public void AdvanceOnSubMenu()
	{
		// A lock on either side blocks continuing: the message is shown at once and the flags stay
		// set.
		if (MenuManager.Instance.isCpuLocked || MenuManager.Instance.isPlayerLocked)
		{
			Message message 		= new Message();
			message.Type	 		= Message.MessageType.Information;
			message.param1			= Localization.Localize( "CANT_CONTINUE" );
			
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
			
			return;
		}
		
		MenuManager.Instance.isCpuLocked				= false;
		MenuManager.Instance.isPlayerLocked				= false;
	}
	
	/// <summary>
	/// Resets both clothes choices to 0; both default loads go through the user player's
	/// PlayerLoader.
	/// </summary>
	public void BackUpOnSubMenu()
	{
		
		MenuManager.Instance.isCpuLocked				= false;
		MenuManager.Instance.isPlayerLocked				= false;
		
		Singleton<Blackboard>.Instance.clothes 			= 0;
		MenuManager.Instance.userPlayer.GetComponent<PlayerLoader>().LoadDefaultPlayer();
	
		Singleton<Blackboard>.Instance.enemieClothes 	= 0;
		MenuManager.Instance.userPlayer.GetComponent<PlayerLoader>().LoadDefaultOpponent();
	}

	public void UnlockEquipmentForPlayer ()
	{
		if( MenuManager.Instance.isPlayerLocked )
		{	
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button", SoundInterruptType.Interrupt);

			Message message 		= new Message();
			message.Type	 		= Message.MessageType.BuyClothes;
			// equipmentUnlockingPlayer chooses the offer: 1 sets param3 to "40" with the
			// second-clothes text, and 2 sets "20" with the third-clothes text. Any other value
			// logs an error and shows nothing.
			if (MenuManager.Instance.equipmentUnlockingPlayer==1) {
				message.param3			= "40";
				message.param1			= Localization.Localize("UNLOCKSECONDCLOTHES");
			} else if (MenuManager.Instance.equipmentUnlockingPlayer==2) {
				message.param3			= "20";
				message.param1			= Localization.Localize("UNLOCKTHIRDCLOTHES");
			} else {
				Debug.LogError ("ERROR: Equipment to unlock isn't selected, equipmentUnlockingPlayer: " + MenuManager.Instance.equipmentUnlockingPlayer);
				return;
			}
			// Copies the choice into the shared equipmentUnlocking field, which both unlock
			// handlers write.
			MenuManager.Instance.equipmentUnlocking = MenuManager.Instance.equipmentUnlockingPlayer;

			//SHOULD NOT BE NECESSARY
			UnsubscribeFromUndesiredEvents(MenuManager.Instance.userPlayer.GetComponent<PlayerLoader>());
			UnsubscribeFromUndesiredEvents(MenuManager.Instance.opponentPlayer.GetComponent<PlayerLoader>());
			
			// The message is queued only after both players' information-message handlers are
			// removed.
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow (message);
		}
	}

	/// <summary>
	/// Skips a player object without a PlayerLoader.
	/// </summary>
	private void UnsubscribeFromUndesiredEvents(PlayerLoader playerLoader)
	{
		if(playerLoader != null){
			playerLoader.UnRegisterInformationMessageEvents();
		}
	}

	/// <summary>
	/// CPU counterpart of UnlockEquipmentForPlayer, driven by equipmentUnlockingCpu and playing no
	/// button sound.
	/// </summary>
	public void UnlockEquipmentForCpu ()
	{
		if( MenuManager.Instance.isCpuLocked )
		{
			Message message 		= new Message();
			message.Type	 		= Message.MessageType.BuyClothes;
			if (MenuManager.Instance.equipmentUnlockingCpu==1) {
				message.param3			= "40";
				message.param1			= Localization.Localize("UNLOCKSECONDCLOTHES");
			} else if (MenuManager.Instance.equipmentUnlockingCpu==2) {
				message.param3			= "20";
				message.param1			= Localization.Localize("UNLOCKTHIRDCLOTHES");
			} else {
				Debug.LogError ("ERROR: Equipment to unlock isnt selected, equipmentUnlockingCpu: " + MenuManager.Instance.equipmentUnlockingCpu);
				return;
			}
			MenuManager.Instance.equipmentUnlocking = MenuManager.Instance.equipmentUnlockingCpu;
			
			//SHOULD NOT BE NECESSARY
			UnsubscribeFromUndesiredEvents(MenuManager.Instance.userPlayer.GetComponent<PlayerLoader>());
			UnsubscribeFromUndesiredEvents(MenuManager.Instance.opponentPlayer.GetComponent<PlayerLoader>());
			
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow (message);
		}
	}
	#endregion
	
}
