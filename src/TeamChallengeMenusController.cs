/*
 * Drives the team-challenge menus: it swaps the first and second panels, shows info messages, and
 * opens the buy-clothes message when the player's or CPU's equipment is locked. Lock state and the
 * slot to unlock are read from and written to MenuManager.Instance.
 */
using System;
using UnityEngine;

public class TeamChallengeMenusController : EmblemFather
{
	public GameObject firstMenu;

	public GameObject secondMenu;

	public GameObject playerBuyButton;

	public GameObject cpuBuyButton;

	public PlayerSelectionEnabler playerSelectionEnabler;

	private void Start()
	{
	}

	/// <summary>
	/// Cancels the delayed versus-sprite hide that AdvanceOnSubMenu schedules.
	/// </summary>
	private void OnDestroy()
	{
		base.CancelInvoke("DelayedHideVersus");
	}

	public void BackButtonPressed()
	{
		this.firstMenu.SetActive(true);
		this.secondMenu.SetActive(false);
	}

	public void TeamEmblenPressed()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Tween");
		this.firstMenu.SetActive(false);
		this.secondMenu.SetActive(true);
		// Rewinding before PlayForward makes the slide-in replay each time; secondMenu must carry
		// a TweenPosition.
		TweenPosition component = this.secondMenu.GetComponent<TweenPosition>();
		component.ResetToBeginning();
		component.PlayForward();
	}

	public void FirstTime()
	{
		// A missing key reads as 1, so the first call shows the message and stores -1; later calls
		// skip it.
		if (EncryptedPlayerPrefs.GetInt("FirstTimeChallenge", 1) == 1)
		{
			this.ShowInfoMessage();
			EncryptedPlayerPrefs.SetInt("FirstTimeChallenge", -1);
		}
	}

	public void ShowInfoMessage()
	{
		// The first menu gets an intro text, CHALLENGE_INFO when playerTeamIndex is -1 and
		// CHALLENGE_INFO_WITH_TEAM otherwise; the second menu gets CHALLENGE_SUMMARY.
		if (this.firstMenu.activeSelf)
		{
			Message message = new Message();
			message.Type = Message.MessageType.Information;
			if (Singleton<Blackboard>.Instance.playerTeamIndex == -1)
			{
				message.param1 = Localization.Localize("CHALLENGE_INFO");
			}
			else
			{
				message.param1 = Localization.Localize("CHALLENGE_INFO_WITH_TEAM");
			}
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
		}
		else
		{
			Message message2 = new Message();
			message2.Type = Message.MessageType.Information;
			message2.param1 = Localization.Localize("CHALLENGE_SUMMARY");
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message2);
		}
	}

	public void AdvanceOnSubMenu()
	{
		// Scheduled before the lock check, so the versus sprite hides after 2 seconds even when
		// advancing is refused.
		base.Invoke("DelayedHideVersus", 2f);
		if (MenuManager.Instance.isCpuLocked || MenuManager.Instance.isPlayerLocked)
		{
			Message message = new Message();
			message.Type = Message.MessageType.Information;
			message.param1 = Localization.Localize("CANT_CONTINUE");
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
			return;
		}
		// Reached only when neither side is locked, so these writes keep both flags false and hide
		// both buy buttons.
		MenuManager.Instance.isCpuLocked = false;
		MenuManager.Instance.isPlayerLocked = false;
		this.playerBuyButton.SetActive(false);
		this.cpuBuyButton.SetActive(false);
	}

	private void DelayedHideVersus()
	{
		this.playerSelectionEnabler.HideVersusSprite();
	}

	/// <summary>
	/// Clears both locks and hides both buy buttons without checking anything first.
	/// </summary>
	public void BackUpOnSubMenu()
	{
		MenuManager.Instance.isCpuLocked = false;
		MenuManager.Instance.isPlayerLocked = false;
		this.playerBuyButton.SetActive(false);
		this.cpuBuyButton.SetActive(false);
	}

	/// <summary>
	/// Acts only while the player side is locked. Slot 1 uses UNLOCKSECONDCLOTHES with param3 40
	/// and slot 2 uses UNLOCKTHIRDCLOTHES with 20; any other value logs an error and shows nothing.
	/// The chosen slot is copied into equipmentUnlocking before the message is queued.
	/// </summary>
	public void UnlockEquipmentForPlayer()
	{
		if (MenuManager.Instance.isPlayerLocked)
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button", SoundInterruptType.Interrupt);
			Message message = new Message();
			message.Type = Message.MessageType.BuyClothes;
			if (MenuManager.Instance.equipmentUnlockingPlayer == 1)
			{
				message.param3 = "40";
				message.param1 = Localization.Localize("UNLOCKSECONDCLOTHES");
			}
			else if (MenuManager.Instance.equipmentUnlockingPlayer == 2)
			{
				message.param3 = "20";
				message.param1 = Localization.Localize("UNLOCKTHIRDCLOTHES");
			}
			else
			{
				Debug.LogError("ERROR: Equipment to unlock isn't selected, equipmentUnlockingPlayer: " + MenuManager.Instance.equipmentUnlockingPlayer);
				return;
			}
			MenuManager.Instance.equipmentUnlocking = MenuManager.Instance.equipmentUnlockingPlayer;
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
		}
	}

	/// <summary>
	/// Same mapping as the player version, read from equipmentUnlockingCpu, but with no button
	/// sound.
	/// </summary>
	public void UnlockEquipmentForCpu()
	{
		if (MenuManager.Instance.isCpuLocked)
		{
			Message message = new Message();
			message.Type = Message.MessageType.BuyClothes;
			if (MenuManager.Instance.equipmentUnlockingCpu == 1)
			{
				message.param3 = "40";
				message.param1 = Localization.Localize("UNLOCKSECONDCLOTHES");
			}
			else if (MenuManager.Instance.equipmentUnlockingCpu == 2)
			{
				message.param3 = "20";
				message.param1 = Localization.Localize("UNLOCKTHIRDCLOTHES");
			}
			else
			{
				Debug.LogError("ERROR: Equipment to unlock isnt selected, equipmentUnlockingCpu: " + MenuManager.Instance.equipmentUnlockingCpu);
				return;
			}
			MenuManager.Instance.equipmentUnlocking = MenuManager.Instance.equipmentUnlockingCpu;
			Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNow(message);
		}
	}
}
