using UnityEngine;
using System;

/// <summary>
/// Pop-up offering the kit MenuManager.equipmentUnlocking (1 second, 2 third) for param3 gems, with
/// param1 as its text. Accept pays and unlocks it; without enough gems the shop is shown instead.
/// </summary>
public class MessageUnlockClothes : MessageComponentAbstract {

	public UILabel labelMessage;
	public UILabel labelPrice;

	private int priceInGems;

	public static event Action willShowUnlockClothesMessage;
	public static event Action didHideUnlockClothesMessage;

	protected override void Awake () {
		if (willShowUnlockClothesMessage != null) {
			willShowUnlockClothesMessage ();
		}
		base.Awake ();
	}

	public override void ShowWithMessage (Message message) {
		priceInGems = int.Parse (message.param3);
		labelMessage.text = message.param1;
		labelPrice.text = message.param3;
		base.ShowWithMessage (message);
	}

	public void Accept () {
		if (priceInGems <= Singleton<Blackboard>.Instance.gems) {
			Singleton<Blackboard>.Instance.gems -= priceInGems;
			MenuManager.Instance.SetEquipmentUnlocked (MenuManager.Instance.equipmentUnlocking, true);
			MenuManager.Instance.UpdatePlayerInformation ();
			Singleton<SoundManager>.Instance.playSfx ("FX_Menu_Gems");

			CloseMessage ();
		} else {
			Message message = new Message ();
			message.Type = Message.MessageType.Shop;
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow (message);
		}
	}

	protected override void FinishedAnimations () {
		base.FinishedAnimations ();
		if (didHideUnlockClothesMessage != null) {
			didHideUnlockClothesMessage ();
		}
	}
}
