/*
 * Shows a text message that can also serve as a waiting dialog or as the shop popup. Message
 * parameters choose the mode: param4 "video" hides the OK button and runs a spinner until
 * EnableOKButton is called, param2 marks a purchase thank-you, and param3 "avoid_notifications"
 * silences the hide event. The static show and hide events are skipped for the shop instance and
 * for thank-you messages. The shop instance will not close while a purchase is in progress.
 */
using UnityEngine;
using System;

using Soomla.Store;


public class MessageInformationComponent : MessageComponentAbstract {

	public GameObject TextToShow;
	public GameObject spinner;

	public bool thanksPurchasing;
	public bool isShopComponent;

	private UIButton okButton;
	private bool spinnerHasToRotate;

	private bool hasToNotify = true;

	public static event Action willShowInformationMessage;
	public static event Action didHideInformationMessage;

	protected override void InitialStatus () {
		base.InitialStatus ();

		ShowOrHideTheMoneyIfThisMessageIsTheShopOne ();

		// GetComponentInChildren skips inactive children by default, so okButton stays null if the
		// button is inactive here; the enable and disable methods then only log.
		okButton = gameObject.GetComponentInChildren<UIButton>();
	}


	private void ShowOrHideTheMoneyIfThisMessageIsTheShopOne () {
		// The shop instance is recognised by an object name containing MessageShop; its
		// Information Panel shows current coins and gems and fades in over one second after half a
		// second.
		isShopComponent = gameObject.name.Contains ("MessageShop");
		if (isShopComponent) {
			transform.Find ("Information Panel/Coins/Label").gameObject.GetComponent<UILabel> ().text = Singleton<Blackboard>.Instance.coins.ToString ();
			transform.Find ("Information Panel/Diamonds/Label").gameObject.GetComponent<UILabel> ().text = Singleton<Blackboard>.Instance.gems.ToString ();
			transform.Find ("Information Panel").gameObject.GetComponent<UIWidget> ().alpha = 0.0f;

			TweenAlpha ta = TweenAlpha.Begin (transform.Find ("Information Panel").gameObject, 1.0f, 1);
			ta.delay = 0.5f;
		} else if(transform.Find ("Information Panel") != null) {
			transform.Find ("Information Panel").gameObject.SetActive (false);
		}
	}

	private void StartSpinner () {
		if (spinner == null) return;

		spinner.SetActive (true);
		spinnerHasToRotate = true;
	}

	private void RotateSpinner () {
		// The fill shrinks by a fixed step per frame, so emptying a full sprite takes about 540
		// frames (1 / 0.00185), nine seconds at 60 fps; the speed depends on frame rate.
		spinner.GetComponent<UISprite> ().fillAmount -= 0.00185f;
	}

	private void StopSpinner () {
		if (spinner == null) return;

		spinnerHasToRotate = false;
		spinner.SetActive (false);
	}

	private void Update () {
		if (spinnerHasToRotate) {
			RotateSpinner ();
		}
	}

	public void EnableOKButton () {
		StopSpinner ();
		if(okButton != null) {
			okButton.gameObject.SetActive(true);
		}
		else {
			Debug.Log ("[SINGLETONVIDEOADS] - There is no OK button to enable.");
		}
	}

	public void DisableOKButton () {
		 if(okButton != null) {
			okButton.gameObject.SetActive(false);
		}
		else {
			Debug.Log ("[SINGLETONVIDEOADS] - There is no OK button to disable.");
		}
	}

	public override void ShowWithMessage (Message message) {
		
		if (TextToShow != null) {
			TextToShow.GetComponent<UILabel>().text = message.param1;
		} 

		if (message.param3 == "avoid_notifications") {
			hasToNotify = false;
		}

		if(message.param4 == "video") {
			DisableOKButton();
			StartSpinner();
		} else {
			StopSpinner();
			// Only non-video messages update thanksPurchasing; a video message keeps the previous
			// value.
			thanksPurchasing = message.param2 != null;
		}

		if (willShowInformationMessage != null && !isShopComponent && !thanksPurchasing) {
			willShowInformationMessage();
		}

		base.ShowWithMessage (message);
	}

	public void UpdateMessageText (string text) {
		TextToShow.GetComponent<UILabel> ().text = text;
	}



	public override void CloseMessage () {
		if (isShopComponent) {
			// The shop popup stays open while the in-app manager reports a purchase in progress.
			if (Singleton<SingletonInAppManager>.Instance.Purchasing) {
				return;
			}
		}

		base.CloseMessage ();
	}

	private void PlayInitSound () {
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_PowerUp_Select");
	}

	protected override void FinishedAnimations () {
		if (hasToNotify) {
			if (didHideInformationMessage != null && !gameObject.name.Contains ("MessageShop") && !thanksPurchasing) {
				didHideInformationMessage ();
			}
		}

		base.FinishedAnimations ();
	}
}
