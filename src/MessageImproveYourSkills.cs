/*
 * Skills prompt that swaps in first-time texts when param1 is "firstTime" and ignores close
 * requests until 1.2 seconds after its opening animation starts.
 */
using UnityEngine;

using Soomla.Store;

public class MessageImproveYourSkills : MessageComponentAbstract {

	public GameObject misterSprite;
	public UILabel labelTitle;
	public UILabel labelText;
	public GameObject playButton;
	public GameObject improveButton;
	public bool shouldCloseMessage = false;

	public override void ShowWithMessage (Message message) {

		if (message.param1 != null && message.param1 == "firstTime"){
			labelTitle.text = Localization.Get ("SKILLS");
			labelText.text = Localization.Get ("HEADSOCCERSTARTS");
		}

		base.ShowWithMessage (message);	
	}

	private void AnimateMister () {
		// Places the character off screen at x -2000, then slides it to -792 over half a second
		// after a half-second delay.
		misterSprite.transform.localPosition = new Vector3 (-2000.0f, -186.0f, 0.0f);

		TweenPosition tl = TweenPosition.Begin (misterSprite, 0.5f, new Vector3 (-792, -186, 0));
		tl.method = UITweener.Method.EaseOut;
		tl.delay = 0.5f;
	}

	public override void CloseMessage () {
		// Close requests that arrive before enableShouldCloseMessage runs are dropped.
		if (shouldCloseMessage) {
			base.CloseMessage ();
		}
	}

	public override void StartAnimating () {
		base.StartAnimating ();
		TweenAlpha.Begin (playButton, 0.5f, 1.0f);
		TweenAlpha.Begin (improveButton, 0.5f, 1.0f);
		Invoke ("enableShouldCloseMessage", 1.2f);
	}

	private void enableShouldCloseMessage() {
		shouldCloseMessage = true;
	}
}
