/*
 * Holds popup behaviour that the message components share. Awake runs InitialStatus, which hides
 * the panel, finds the BackgroundBlack collider, enables the Blur and subscribes to the blur-done
 * event that fades the panel in. CloseMessage fades the panel out over 0.5 s, unsubscribes,
 * removes the popup from the messages stack, and schedules FinishedAnimations to raise the
 * instance delegate. It then destroys the object at 0.7 s.
 */
using UnityEngine;

public class MessageComponentAbstract : MonoBehaviour {

	public delegate void MessageComponentAbstractDelegate(MessageComponentAbstract script);
	/// <summary>
	/// Called with this component once the closing fade has finished.
	/// </summary>
	public MessageComponentAbstractDelegate messageComponentAbstract;

	protected UIPanel panel;
	protected BoxCollider boxCollider;
	
	public Message currentMessage;

	
	// Use this for initialization
	protected virtual void Awake () {
		InitialStatus();
	}

	public virtual void StartAnimating () {
		Debug.Log("Start Animating - " + name);
	}
	
	protected virtual void InitialStatus () {
		Debug.Log("InitialStatus - " + name);
		panel = GetComponent<UIPanel>();
		panel.alpha = 0;
		// Requires a child named BackgroundBlack that carries a BoxCollider.
		boxCollider = transform.FindChild("BackgroundBlack").GetComponent<BoxCollider>();

		ScreenShotForBlur.OnScreenshotForBlurBlurDone += HandleOnScreenshotForBlurBlurDone;
		FindObjectOfType<Blur>().enabled = true;
	}

	void HandleOnScreenshotForBlurBlurDone ()
	{
		if(panel != null)
		{
			TweenAlpha.Begin(panel.gameObject, 0.3f, 1);
		}
	}
	
	public virtual void CloseMessage ()
	{
		Debug.Log("Close message - " + name);

		SoundManager.Instance.playSfx("FX_Menu_Button");

		TweenAlpha.Begin(panel.gameObject, 0.5f, 0);
		Invoke("FinishedAnimations",0.5f );

		boxCollider.enabled = false;
		ScreenShotForBlur.OnScreenshotForBlurBlurDone -= HandleOnScreenshotForBlurBlurDone;

		SingletonMessagesCenter.Instance.RemoveScriptAndObjectFromStack(this);

		// The 0.7 s delay lets the 0.5 s fade and the FinishedAnimations invoke run before the
		// object is destroyed.
		Destroy(gameObject, 0.7f);
	}

	public virtual void ShowWithMessage (Message message)
	{
		currentMessage = message;
	}

	protected virtual void FinishedAnimations ()
	{
		CallDelegates();
	}

	private void CallDelegates ()
	{
		if(messageComponentAbstract != null)
		{
			messageComponentAbstract(this);
		}
	}

}
