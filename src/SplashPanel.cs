/*
 * Sets up the splash screen: on Awake it applies languages, caches the splash interstitial, loads
 * the localized official-app image and fades in the play button. AnimateLogoEntrance, called from
 * outside, later fades the logo in, starts menu music and sets the logo bobbing.
 */
using UnityEngine;

public class SplashPanel : MonoBehaviour
{
	public GameObject logoGameObject;

	public GameObject officialAppGameObject;

	public GameObject playButton;

	private void Awake()
	{
		MenuManager.Instance.HandleLanguages();
		this.CacheSplashInterstitial();
		this.ManageOfficialAppImage();
		this.StartPlayButtonTweenAlpha();
	}

	private void CacheSplashInterstitial()
	{
		// Needs an AdMantle component on the same object as MenuManager.
		MenuManager.Instance.GetComponent<AdMantle>().CacheSplashInterstitialWithFeedback("(singleton) SingletonVideoAdsManager");
	}

	private void StartPlayButtonTweenAlpha()
	{
		// The zero-duration tween sets the button's alpha to 0 at once. The second fades it to 1
		// over one second after a 4-second delay, so it is fully visible about 5 seconds after
		// Awake.
		TweenAlpha.Begin(this.playButton, 0f, 0f);
		TweenAlpha tweenAlpha = TweenAlpha.Begin(this.playButton, 1f, 1f);
		tweenAlpha.delay = 4f;
	}

	private void ManageOfficialAppImage()
	{
		UITexture component = this.officialAppGameObject.GetComponent<UITexture>();
		component.mainTexture = Localization.LoadLocalizedImage("Splash.OfficialApp");
	}

	private void OnDestroy()
	{
		// Cancels a pending AnimateLogoEntrance timer so it does not fire on a destroyed panel.
		base.CancelInvoke("animateDelayed");
	}

	public void AnimateLogoEntrance()
	{
		// Invoke looks the method up by name, so animateDelayed must keep that name.
		base.Invoke("animateDelayed", 1f);
	}

	private void animateDelayed()
	{
		// Hides the logo, then fades it in over one second after a further one-second delay, so it
		// is fully visible about 3 seconds after AnimateLogoEntrance.
		TweenAlpha.Begin(this.logoGameObject, 0f, 0f);
		TweenAlpha tweenAlpha = TweenAlpha.Begin(this.logoGameObject, 1f, 1f);
		tweenAlpha.delay = 1f;
		this.AnimationLogoObjectLoop();
	}

	private void AnimationLogoObjectLoop()
	{
		this.PlayMenuMusic();
		Vector3 localPosition = this.logoGameObject.transform.localPosition;
		float bobHeight = 20f;
		// Moves the logo 20 units up from where it stands and back, 2.2 seconds each way with
		// easing, repeating through PingPong; z is set to 0.
		TweenPosition tweenPosition = TweenPosition.Begin(this.logoGameObject, 2.2f, new Vector3(localPosition.x, localPosition.y + bobHeight, 0f));
		tweenPosition.method = UITweener.Method.EaseInOut;
		tweenPosition.style = UITweener.Style.PingPong;
	}

	private void PlayMenuMusic()
	{
		Singleton<SoundManager>.Instance.playMusic("Music_Menu");
	}
}
