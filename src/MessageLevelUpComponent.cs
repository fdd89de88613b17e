/*
 * Level-up popup that shows the new level's cup, title and gem prize, animates three stars in turn
 * and credits the gems as the stars start. ShowWithMessage expects param1 as the level and param2
 * as the gem amount, both as integer strings, and refuses to close for the first three seconds.
 * The share button logs in to Facebook if needed, then captures the screen and posts it to the
 * player's photos with a level-up text.
 */
using UnityEngine;
using System;
using System.Collections;

using Facebook.Unity;

public class MessageLevelUpComponent : MessageComponentAbstract {

	public UITexture textureGreenBox;
	public UITexture[] starsTexture;
	public GameObject levelUpTexture;
	public UILabel levelUpLabelLevel;
	public UILabel gemsEarned;
	public UILabel gameLevelLabel;
	public GameObject gemsIcon;
	public GameObject shareFacebookButton;
	public GameObject cupTexture;
	public int currentStarToAnimate;
	public float speedScrolling = 0.1f;
	/// <summary>
	/// Set three seconds after ShowWithMessage; CloseMessage clears it again.
	/// </summary>
	private bool canCloseMessage = false;

	public ParticleSystem[] starsParticleSystem;
	/// <summary>
	/// Blocks a second share request while one is in progress.
	/// </summary>
	private bool sharingFB = false;

	
	protected override void Awake () {
		base.Awake ();
		LoadStarsFromResources ();
	}


	private void LoadStarsFromResources () {
		
		// Expects at least three entries in starsTexture, filled with the left, center and right
		// star art.
		starsTexture [0].GetComponent<UITexture> ().mainTexture = (Texture)Resources.Load ("Prefabs/Level Up/star_left", typeof(Texture));
		starsTexture [1].GetComponent<UITexture> ().mainTexture = (Texture)Resources.Load ("Prefabs/Level Up/star_center", typeof(Texture));
		starsTexture [2].GetComponent<UITexture> ().mainTexture = (Texture)Resources.Load ("Prefabs/Level Up/star_right", typeof(Texture));
	}


	public override void ShowWithMessage (Message message) {
		base.ShowWithMessage (message);
		ShowLevelUpWithLevelAndGems (int.Parse (message.param1), int.Parse (message.param2));
		Invoke ("AllowCloseMessage", 3.0f);
	}


	private void AllowCloseMessage () {
		canCloseMessage = true;
	}


	private void ShowLevelUpWithLevelAndGems (int newlevel, int gemsearned) {
		levelUpLabelLevel.text = newlevel.ToString ();
		gemsEarned.text = gemsearned.ToString ();

		// Cup art is loaded from Resources as Cups/Copa_ followed by the level, for example
		// Cups/Copa_4.
		string materialPath = "Cups/Copa_" + newlevel.ToString();
		cupTexture.GetComponent<UITexture> ().mainTexture 
		= (Texture) Resources.Load(materialPath, typeof(Texture));

		string levelKeyName = string.Empty;
		// The level maps to a localization key; anything outside 1 to 9, such as 0 or 10, shows
		// the Newbie text.
		switch(newlevel) {
		case 1: 
			levelKeyName = "Newbie";
			break;
		case 2:
			levelKeyName = "Amateur";
			break;
		case 3: 
			levelKeyName = "Rookie";
			break;
		case 4:
			levelKeyName = "Professional";
			break;
		case 5: 
			levelKeyName = "Master";
			break;
		case 6:
			levelKeyName = "Champion";
			break;
		case 7: 
			levelKeyName = "All-Star";
			break;
		case 8:
			levelKeyName = "Legend";
			break;
		case 9: 
			levelKeyName = "World";
			break;
		default:
			levelKeyName = "Newbie";
			break;
		}

		gameLevelLabel.text = Localization.Get (levelKeyName);
	}

	protected override void InitialStatus () {
		base.InitialStatus ();		
		
		shareFacebookButton.SetActive (false);

		foreach(UITexture starTexture in starsTexture) {
			// Stars start ten times larger and transparent so that AnimationStars can shrink them
			// and fade them in.
			starTexture.transform.localScale = new Vector3 (10, 10, 1);
			starTexture.alpha = 0.0f;
		}

		// The share button's UIButton stays disabled until EnableFacebook runs 1.2 seconds into
		// the animation.
		shareFacebookButton.GetComponent<UIButton> ().enabled = false;
	}

	public override void CloseMessage () {
		if (!canCloseMessage) {
			return;
		}

		base.CloseMessage ();
		canCloseMessage = false;
	}

	public override void StartAnimating () {
		base.StartAnimating ();

		AnimationStars ();
		AnimationLabelObjectLoop ();

		Invoke ("EnableFacebook", 1.2f);
	}

	private void EnableFacebook () {
		shareFacebookButton.GetComponent<UIButton> ().enabled = true;
	}

	private void AnimateParticleSystem () {
		// Stop before Play restarts a burst; currentStarToAnimate advances so each scheduled call
		// hits the next particle system.
		starsParticleSystem [currentStarToAnimate].Stop ();
		starsParticleSystem [currentStarToAnimate].Play ();
		currentStarToAnimate ++;
	}

	private void AnimationStars () {
		int i = 0;
		foreach(UITexture starTexture in starsTexture) {
			TweenAlpha ta = TweenAlpha.Begin (starTexture.gameObject, 0.3f, 1.0f);
			// Stars are staggered by 0.2 seconds: fades start at 0.3, 0.5 and 0.7 seconds, shrinks
			// at 0.2, 0.4 and 0.6, and particle bursts at 0.5, 0.75 and 1.0.
			ta.delay = 0.3f + (i * 0.2f);

			TweenScale ts = TweenScale.Begin (starTexture.gameObject, 0.4f, i == 1 ? Vector3.one : new Vector3 (1, 1, 1));
			ts.delay = 0.2f + (i * 0.2f);

			Invoke ("AnimateParticleSystem", 0.5f + (i * 0.25f));

			i++;
		}

		Invoke ("PlayAnimationSound", 0.2f);

		// The gems are credited as soon as the stars start animating.
		EarnedCoinsPlayingSound ();
	}

	private void PlayAnimationSound () {
		Singleton<SoundManager>.Instance.playSfx ("FX_Menu_Up");
	}

	private void AnimationLabelObjectLoop () {
		TweenScale ts = TweenScale.Begin (levelUpTexture.gameObject, 1.2f, new Vector3 (1.1f, 1.1f, 1f));
		ts.method = UITweener.Method.EaseInOut;
		ts.style = UITweener.Style.PingPong;
	}

	private void EarnedCoinsPlayingSound() {
		// Reads the amount back from the gemsEarned label, so that label must already hold the
		// number written by ShowLevelUpWithLevelAndGems; non-numeric text makes Int32.Parse throw.
		int gems = Int32.Parse(gemsEarned.text);
		Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel(false, true, gems);
		Singleton<SingletonAnalyticsManager>.Instance.ResourceGetFreeCurrency(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, gems, "LevelUp");
		
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");
		MenuManager.Instance.UpdatePlayerInformation ();
	}

	//FACEBOOK SHARE
	private void AuthCallback (ILoginResult result) {
		// After login, FacebookHelper.FBLogged runs as a coroutine and is given postLinkToFacebook
		// to call.
		StartCoroutine (FacebookHelper.FBLogged (postLinkToFacebook));
	}


	public void ShareByFacebook () {
		if (sharingFB) {
			return;
		}

		shareFacebookButton.SetActive (false);
		sharingFB = true;

		Debug.Log ("ShareByFacebook Level Up");

		Singleton<SoundManager>.Instance.playSfx ("FX_Menu_Button");

		// Without a session the player first logs in with publish permission, and the post
		// continues from AuthCallback.
		if (!FB.IsLoggedIn) {
			Debug.Log ("FB: Logging in...");
			FB.LogInWithPublishPermissions (new System.Collections.Generic.List<string>() { "publish_actions" }, AuthCallback);
		} else {
			Debug.Log("FB: Posting after loggin in...");
			postLinkToFacebook ();
		}

	}

	private void ShareCallback (IShareResult response) {
		if (response != null) {
			Debug.Log ("FB: Shared with response... " + response.RawResult);
		}
		else {
			Debug.Log ("FB: Shared with NO response.");
		}


		// A share counts as successful when the raw result is empty, or when there is no error and
		// the result does not contain "cancelled". Success adds 1 through the Blackboard label
		// animation and logs it as free premium currency from Facebook.
		if(response != null && (response.RawResult == string.Empty || (response.Error == null && !response.RawResult.Contains("cancelled")))){
			Singleton<Blackboard>.Instance.AddOrSubstractCoinsAnimatingTheLabel (false, true, 1);
			Singleton<SingletonAnalyticsManager>.Instance.ResourceGetFreeCurrency(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, 1, "Facebook");

			MenuManager.Instance.UpdatePlayerInformation ();
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");

			shareFacebookButton.SetActive (false);
		}
		else if (response != null && response.Error != null) {
			Debug.Log ("There was an error posting to Facebook: " + response.Error);
		}
		
		// Cleared whatever the outcome, so another share can start.
		sharingFB = false;
	}

	private void postLinkToFacebook () {
		Singleton<SingletonAnalyticsManager>.Instance.DesignFacebookShare ("LevelUp");
		StartCoroutine (TakeScreenshot ());
	}

	IEnumerator TakeScreenshot () {
		// Reading pixels after the frame has finished rendering captures the complete frame.
		yield return new WaitForEndOfFrame();

		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		byte[] screenshot = tex.EncodeToPNG();

		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "HeadSoccer.png");

		wwwForm.AddField("message", Singleton<SingletonAlertManager>.Instance.facebookMessageLevelUp());
		// The PNG goes under the form field "image" together with the level-up message text; the
		// result is delivered to the video ads manager's LevelUpCallback.
		FB.API("me/photos", HttpMethod.POST, Singleton<SingletonVideoAdsManager>.Instance.LevelUpCallback, wwwForm);
		shareFacebookButton.SetActive (false);
	}
}
