using UnityEngine;
using System;

/// <summary>
/// Pop-up offering the kit MenuManager.equipmentUnlocking (1 second, 2 third) for param3 coins, with
/// param1 as its text. Accept pays and unlocks it; without enough coins the exchange of gems for the
/// coins missing is offered instead.
/// </summary>
public class MessageUnlockClothes : MessageComponentAbstract {

	public UILabel labelMessage;
	public UILabel labelPrice;

	private int price;

	public static event Action willShowUnlockClothesMessage;
	public static event Action didHideUnlockClothesMessage;

	protected override void Awake () {
		if (willShowUnlockClothesMessage != null) {
			willShowUnlockClothesMessage ();
		}
		base.Awake ();
	}

	public override void ShowWithMessage (Message message) {
		price = int.Parse (message.param3);
		labelMessage.text = message.param1;
		labelPrice.text = message.param3;
		base.ShowWithMessage (message);
	}

	public void Accept () {
		if (price <= Singleton<Blackboard>.Instance.coins) {
			Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel (true, false, price);
			MenuManager.Instance.SetEquipmentUnlocked (MenuManager.Instance.equipmentUnlocking, true);
			// A side wearing the kit bought is no longer held back by it.
			if (Singleton<Blackboard>.Instance.clothes == MenuManager.Instance.equipmentUnlocking) MenuManager.Instance.isPlayerLocked = false;
			if (Singleton<Blackboard>.Instance.enemieClothes == MenuManager.Instance.equipmentUnlocking) MenuManager.Instance.isCpuLocked = false;
			Singleton<SoundManager>.Instance.playSfx ("FX_Menu_Gems");

			CloseMessage ();
		} else {
			Message message = new Message ();
			message.Type = Message.MessageType.ExchangeMoney;
			message.param1 = (price - Singleton<Blackboard>.Instance.coins).ToString ();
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
