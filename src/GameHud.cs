/*
 * Drives the match HUD: score labels and their pop tweens, the timer, the goal/foul/sudden-death
 * banners, the pause menu and a timed retry-video popup. Start looks up every widget by tag or
 * name, changes the layout for 16:10 and 4:3 screens, hides the banners and pause menu, and
 * subscribes to in-app purchase events, which OnDisable and OnDestroy remove again. The menu fades
 * use TweenAlpha, whose finish callbacks are given by method name as a string, so renaming those
 * methods breaks the chain silently. The retry popup's Countdown coroutine runs while
 * GameManager.Instance.inCountdown is true; both this class and the video callbacks change that
 * flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Game hud.
/// </summary>
public class GameHud : MonoBehaviour 
{
	/// <summary>
	/// The intermediate scorepanel offset.
	/// </summary>
	private const int INTERMEDIATE_SCOREPANEL_OFFSET = 44;

	/// <summary>
	/// The intermediate teamlabel offset.
	/// </summary>
	private const int INTERMEDIATE_TEAMLABEL_OFFSET = 22;

	/// <summary>
	/// The left player score label.
	/// </summary>
	private UILabel leftPlayerScoreLabel;

	/// <summary>
	/// The right player score label.
	/// </summary>
	private UILabel rightPlayerScoreLabel;

	/// <summary>
	/// The left player team tween scale.
	/// </summary>
	private TweenScale leftPlayerTeamTweenScale;

	/// <summary>
	/// The right player team tween scale.
	/// </summary>
	private TweenScale rightPlayerTeamTweenScale;

	/// <summary>
	/// The left player emblem tween scale.
	/// </summary>
	private TweenScale leftPlayerEmblemTweenScale;

	/// <summary>
	/// The right player emblem tween scale.
	/// </summary>
	private TweenScale rightPlayerEmblemTweenScale;

	/// <summary>
	/// The left player score tween scale.
	/// </summary>
	private TweenScale leftPlayerScoreTweenScale;

	/// <summary>
	/// The right player score tween scale.
	/// </summary>
	private TweenScale rightPlayerScoreTweenScale;

	/// <summary>
	/// The left player name tween scale.
	/// </summary>
	private TweenScale leftPlayerNameTweenScale;

	/// <summary>
	/// The right player name tween scale.
	/// </summary>
	private TweenScale rightPlayerNameTweenScale;

	/// <summary>
	/// The timer.
	/// </summary>
	private UILabel timer;

	/// <summary>
	/// The game over menu.
	/// </summary>
	private GameObject gameOverMenu;

	/// <summary>
	/// The pause menu.
	/// </summary>
	public GameObject pauseMenu;

	/// <summary>
	/// The goal animation.
	/// </summary>
	private GameObject goalAnimation;

	/// <summary>
	/// The sudden death animation.
	/// </summary>
	private GameObject suddenDeathAnimation;

	/// <summary>
	/// The foul animation.
	/// </summary>
	private GameObject foulAnimation;

	/// <summary>
	/// Popup retry video
	/// </summary>
	[Header("Popup Video Rety")]
	public float countdownMaxTime = 6f;
	/// <summary>
	/// The fill amount shows the fraction of countdown time left; once the Countdown loop exits,
	/// Update spins this sprite.
	/// </summary>
	public UISprite countdownSprite;
	public GameObject retryVideoMenu;
	/// <summary>
	/// Disabled while the countdown is paused or a video is being requested, and enabled again on
	/// resume, on closing the purchase dialog, or when a video can't be shown.
	/// </summary>
	public BoxCollider retyVideoExitCollider;
	public GameObject videoButton;
	public UIButton videoNGUIButton;
	public GameObject exitButton;
	/// <summary>
	/// Seconds left in the retry countdown. RetryVideoAlphaTween and ResetCountdown set it back to
	/// countdownMaxTime, and Countdown lowers it each frame.
	/// </summary>
	private float countdownCurrentTime;
	/// <summary>
	/// Shown by ShowRetyVideoPopup whenever the internet status is anything other than Online.
	/// </summary>
	public GameObject internetConnectionRequired;

	/// <summary>
	/// Is the game paused?
	/// </summary>
	private bool paused;

	/// <summary>
	/// Retry popup labels.
	/// </summary>
	public UILabel cashInRetryMenu;
	public UILabel goldInRetryMenu;

	/// <summary>
	/// YES/NO Buy Purchase
	/// </summary>
	public GameObject purchaseYesNo;
	/// <summary>
	/// Text comes from the caller of ShowPurchaseYesNo.
	/// </summary>
	public UILabel purchaseLabel;


	/// <summary>
	/// The controller buttons.
	/// </summary>
	private GameObject ControllerButtons;

	/// <summary>
	/// The actions buttons.
	/// </summary>
	private GameObject ActionButtons;

	/// <summary>
	/// Should the countdown start to rotate?
	/// </summary>
	private bool countdownHasToRotate;

	#region MonoBehaviour implementation

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable() 
	{
		// The null check covers teardown after the singleton is already gone. Removing a handler
		// that is not subscribed does nothing, so running this in both OnDisable and OnDestroy is
		// harmless.
		if ( Singleton<SingletonInAppManager>.Instance != null ) 
		{
			Singleton<SingletonInAppManager>.Instance.OnGemsBought -= OnGemsBought;
			Singleton<SingletonInAppManager>.Instance.OnPurchaseCancelled -= OnPurchaseCancelled;
			Singleton<SingletonInAppManager>.Instance.OnPurchaseFailed -= OnPurchaseFailed;
		}
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy() 
	{
		if ( Singleton<SingletonInAppManager>.Instance != null ) 
		{
			Singleton<SingletonInAppManager>.Instance.OnGemsBought -= OnGemsBought;
			Singleton<SingletonInAppManager>.Instance.OnPurchaseCancelled -= OnPurchaseCancelled;
			Singleton<SingletonInAppManager>.Instance.OnPurchaseFailed -= OnPurchaseFailed;
		}
	}

	/// <summary>
	/// Raises the start event.
	/// </summary>
	private void Start() 
	{
		//Left player
		GameObject leftPlayerScore = GameObject.FindGameObjectWithTag("Left Player Score");
		// Each tag lookup is used without a null check, so every tag must exist in the scene when
		// Start runs, or Start throws here.
		leftPlayerScoreLabel = leftPlayerScore.GetComponent<UILabel>();
		leftPlayerScoreTweenScale = leftPlayerScore.GetComponent <TweenScale>();

		//Right player
		GameObject rightPlayerScore = GameObject.FindGameObjectWithTag("Right Player Score");
		rightPlayerScoreLabel = rightPlayerScore.GetComponent<UILabel>();
		rightPlayerScoreTweenScale = rightPlayerScore.GetComponent <TweenScale>();

		//Left player emblem
		GameObject leftPlayerEmblem = GameObject.FindGameObjectWithTag("Left Player Emblem");
		leftPlayerEmblemTweenScale = leftPlayerEmblem.GetComponent<TweenScale>();

		//Right player emblem
		GameObject rightPlayerEmblem = GameObject.FindGameObjectWithTag("Right Player Emblem");
		rightPlayerEmblemTweenScale = rightPlayerEmblem.GetComponent<TweenScale>();

		//Team text
		//Left player
		GameObject leftPlayerTeam = GameObject.FindGameObjectWithTag("Left Player Team");
		leftPlayerTeamTweenScale = leftPlayerTeam.GetComponent<TweenScale>();

		//Right player
		GameObject rightPlayerTeam = GameObject.FindGameObjectWithTag("Right Player Team");
		rightPlayerTeamTweenScale = rightPlayerTeam.GetComponent<TweenScale>();

		//Player name
		//Left player
		GameObject leftPlayerName = GameObject.FindGameObjectWithTag("Left Player Name");
		leftPlayerNameTweenScale = leftPlayerName.GetComponent<TweenScale>();

		//Right player
		GameObject rightPlayerName = GameObject.FindGameObjectWithTag("Right Player Name");
		rightPlayerNameTweenScale = rightPlayerName.GetComponent<TweenScale>();

		//Timer.
		GameObject timerObject = GameObject.FindGameObjectWithTag("Timer");
		timer = timerObject.GetComponent<UILabel>();

		//Game Over.
		gameOverMenu = GameObject.FindGameObjectWithTag("Game Over");

		//Pause.
		pauseMenu = GameObject.FindGameObjectWithTag("Pause");

		//Animations
		goalAnimation = GameObject.FindGameObjectWithTag("Goal Animation");
		// The banner textures are swapped for localized images by key at startup, so a missing
		// localized image leaves the child texture null.
		goalAnimation.GetComponentInChildren<UITexture>().mainTexture = (Texture) Localization.LoadLocalizedImage("Match.Goal");

		suddenDeathAnimation = GameObject.FindGameObjectWithTag("Sudden Death");
		suddenDeathAnimation.GetComponentInChildren<UITexture>().mainTexture = (Texture) Localization.LoadLocalizedImage("Match.SuddenDeath");

		foulAnimation = GameObject.FindGameObjectWithTag ("Foul Animation");
		foulAnimation.GetComponentInChildren<UITexture>().mainTexture = (Texture) Localization.LoadLocalizedImage("Match.Foul");

		//IMPORTANT:: This asumes that ALL UI elements are under 'UI Root'
		UIRoot uiRoot = GameObject.Find("UI Root").GetComponent<UIRoot>();
		// Camera aspect is width divided by height, for example 1920/1080 ≈ 1.78 or 1024/768 ≈
		// 1.33.
		float aspect = uiRoot.transform.FindChild("Camera").GetComponent<Camera>().aspect;

		// The two button groups found here are moved for the current aspect. At 1.7 and above
		// nothing changes; from 1.5 up to 1.7 (such as 1.6 for 16:10) they move and the top bar
		// narrows; from 1.3 up to 1.5 (such as 4:3) they move and shrink to 0.7; below 1.3 nothing
		// changes.
		ControllerButtons = GameObject.Find("Controller Buttons");
		ActionButtons = GameObject.Find("Actions Buttons");

		//Letterbox ratio
		if( aspect >= 1.7f )
		{
			//1.77 16:9
		}
		else if( aspect >= 1.5f && aspect < 1.7f )
		{
			//1.6 16:10/8:5
			ControllerButtons.transform.localPosition = new Vector3(-323.0f, -240.0f, 0.0f);
			ActionButtons.transform.localPosition = new Vector3(242.0f, -240, 0.0f);
			
			// Widths are reduced from the values set in the scene, not set outright: the
			// scoreboard and power bars lose 44 units and the team labels lose 22.
			GameObject.Find("Scoreboard").GetComponent<UIWidget>().width -= INTERMEDIATE_SCOREPANEL_OFFSET;
			GameObject.Find("Left Player Team").GetComponent<UIWidget>().width -= INTERMEDIATE_TEAMLABEL_OFFSET;
			GameObject.Find("Right Player Team").GetComponent<UIWidget>().width -= INTERMEDIATE_TEAMLABEL_OFFSET;

			// A slash in the name makes GameObject.Find follow the hierarchy path, so the child
			// "Empty" under "Left Player Power Bar" is the one changed.
			GameObject.Find("Left Player Power Bar/Empty").GetComponent<UIWidget>().width -= INTERMEDIATE_SCOREPANEL_OFFSET;
			GameObject.Find("Left Player Power Bar/Full").GetComponent<UIWidget>().width -= INTERMEDIATE_SCOREPANEL_OFFSET;

			GameObject.Find("Right Player Power Bar/Empty").GetComponent<UIWidget>().width -= INTERMEDIATE_SCOREPANEL_OFFSET;
			GameObject.Find("Right Player Power Bar/Full").GetComponent<UIWidget>().width -= INTERMEDIATE_SCOREPANEL_OFFSET;

		}
		else if( aspect >= 1.3f && aspect < 1.5f )
		{
			//1.33 4:3
			ControllerButtons.transform.localScale = new Vector3(0.7f, 0.7f, 0.0f);
			ControllerButtons.transform.localPosition = new Vector3(-278.0f, -233.0f, 0.0f);

			ActionButtons.transform.localScale = new Vector3(0.7f, 0.7f, 0.0f);
			ActionButtons.transform.localPosition = new Vector3(222.0f, -233, 0.0f);

			GameObject.Find("Scoreboard").transform.localScale = new Vector3(0.7f, 0.7f, 0.0f);

			// Absolute anchor offsets for the pause button in pixels, which tighten it to fit next
			// to the 0.7-scaled scoreboard.
			GameObject.Find("Pause Button/Pause Button").GetComponent<UIWidget>().rightAnchor.absolute = 72;
			GameObject.Find("Pause Button/Pause Button").GetComponent<UIWidget>().bottomAnchor.absolute = -5;
			GameObject.Find("Pause Button/Pause Button").GetComponent<UIWidget>().topAnchor.absolute = 5;
		}


		// The pause buttons start unclickable, and the menu is deactivated until PauseAlphaTween
		// shows it.
		pauseMenu.transform.Find("Exit Button").GetComponent<BoxCollider>().enabled = false;
		pauseMenu.transform.Find("Resume Button").GetComponent<BoxCollider>().enabled = false;
		pauseMenu.SetActive(false);

		// Each reset call deactivates its banner. The lazy lookups inside them are redundant here
		// because Start has just found these objects.
		GoalReset();
		SuddenDeathReset();
		FoulReset();
		PauseReset();

		// Purchase results come back through these events after MakePurchase; the handlers only
		// change dialog and input state.
		Singleton<SingletonInAppManager>.Instance.OnGemsBought += OnGemsBought;
		Singleton<SingletonInAppManager>.Instance.OnPurchaseCancelled += OnPurchaseCancelled;
		Singleton<SingletonInAppManager>.Instance.OnPurchaseFailed += OnPurchaseFailed;
	}

	/// <summary>
	/// Update the left score.
	/// </summary>
	/// <param name="score">Score.</param>
	public void UpdateLeftScore(string score) 
	{
		// The label is always updated, but the pop tweens play only when the text is not exactly
		// "0", so a reset to zero doesn't animate. The emblem tween is enabled first in case it
		// was left disabled.
		leftPlayerScoreLabel.text = score;

		if ( score != "0" ) 
		{
			leftPlayerEmblemTweenScale.enabled = true;
			leftPlayerTeamTweenScale.PlayForward();
			leftPlayerEmblemTweenScale.PlayForward();
			leftPlayerScoreTweenScale.PlayForward();
			leftPlayerNameTweenScale.PlayForward();
		}

		// The goal side is reported even when the score is "0".
		GameManager.Instance.LastGoalSide(GoalController.GoalSides.Left);
	}

	/// <summary>
	/// Update the right score.
	/// </summary>
	/// <param name="score">Score.</param>
	public void UpdateRightScore(string score) 
	{
		rightPlayerScoreLabel.text = score;

		if ( score != "0" ) 
		{
			rightPlayerEmblemTweenScale.enabled = true;
			rightPlayerTeamTweenScale.PlayForward();
			rightPlayerEmblemTweenScale.PlayForward();
			rightPlayerScoreTweenScale.PlayForward();
			rightPlayerNameTweenScale.PlayForward();
		}

		GameManager.Instance.LastGoalSide(GoalController.GoalSides.Right);
	}


	/// <summary>
	/// This and the next three methods rewind the paired left and right tweens to their start state
	/// without playing them, ready for the next PlayForward.
	/// </summary>
	public void PlayerNamesTweenReset()
	{
		leftPlayerNameTweenScale.ResetToBeginning();
		rightPlayerNameTweenScale.ResetToBeginning();
	}

	public void EmblemTweensReset()
	{
		leftPlayerEmblemTweenScale.ResetToBeginning();
		rightPlayerEmblemTweenScale.ResetToBeginning();
	}

	public void ScoreTweensReset()
	{
		leftPlayerScoreTweenScale.ResetToBeginning();
		rightPlayerScoreTweenScale.ResetToBeginning();
	}

	public void TeamsTweensReset()
	{
		leftPlayerTeamTweenScale.ResetToBeginning();
		rightPlayerTeamTweenScale.ResetToBeginning();
	}

	/// <summary>
	/// Update the timer.
	/// </summary>
	/// <param name="timeLeft">Time left.</param>
	public void UpdateTimer( string timeLeft ) 
	{
		timer.text = timeLeft;
	}

	/// <summary>
	/// Toggles the timer color between red and white.
	/// </summary>
	public void UpdateTimerColor() 
	{
		// Swaps only between exact red and white. Any other color stays as it is, so
		// UpdateTimerColorWithColor must set red or white first for the blinking to start.
		if ( timer.color == Color.red ) 
		{
			timer.color = Color.white;
		} 
		else if ( timer.color == Color.white ) 
		{
			timer.color = Color.red;
		}
	}

	/// <summary>
	/// Updates the timer color.
	/// </summary>
	public void UpdateTimerColorWithColor( Color color ) 
	{
		timer.color = color;
	}

	/// <summary>
	/// Gameover position tween.
	/// </summary>
	public void GameOverPositionTween() 
	{
		// Only one of the two game-over tweens is enabled at a time, so they never drive the menu
		// together.
		gameOverMenu.GetComponent<TweenPosition>().enabled = true;
		gameOverMenu.GetComponent<TweenScale>().enabled = false;
	}

	/// <summary>
	/// Gameover scale tween.
	/// </summary>
	public void GameOverScaleTween() 
	{
		gameOverMenu.GetComponent<TweenPosition>().enabled = false;
		gameOverMenu.GetComponent<TweenScale>().enabled = true;
	}


	
	/// <summary>
	/// Goals the position tween.
	/// </summary>
	public void GoalPositionTween() 
	{
		// The object is activated before its tweens are enabled, because tweens on an inactive
		// object don't run. GoalHide plays the scale back, and GoalReset then sees the x scale at
		// or below 0.
		goalAnimation.SetActive(true);
		goalAnimation.GetComponent<TweenPosition>().enabled = true;
		goalAnimation.GetComponent<TweenScale>().enabled = true;
		goalAnimation.GetComponent<TweenScale>().PlayForward();
	}
	

	/// <summary>
	/// Hides the goal animation.
	/// </summary>
	public void GoalHide() 
	{
		goalAnimation.GetComponent<TweenScale>().PlayReverse();
	}
	
	/// <summary>
	/// Gets the goal image scale.
	/// </summary>
	public Vector3 GoalImageScale() 
	{
		// This is the live local scale that the scale tween changes, so it shows how far the
		// banner has grown or shrunk.
		return goalAnimation.transform.localScale;
	}

	/// <summary>
	/// Hides the foul animation.
	/// </summary>
	public void FoulHide() 
	{
		foulAnimation.GetComponent<TweenScale>().PlayReverse();
	}
	
	/// <summary>
	/// Hides the sudden death animation.
	/// </summary>
	public void SuddenDeathHide() 
	{
		suddenDeathAnimation.GetComponent<TweenScale>().PlayReverse();
	}


	/// <summary>
	/// Fouls the position tween.
	/// </summary>
	public void FoulPositionTween() 
	{
		foulAnimation.SetActive(true);
		foulAnimation.GetComponent<TweenPosition>().enabled = true;
		foulAnimation.GetComponent<TweenScale>().enabled = true;
		foulAnimation.GetComponent<TweenScale>().PlayForward();
	}


	/// <summary>
	/// SuddenDeath the scale tween.
	/// </summary>
	public void SuddenDeathScaleTween() 
	{
		// Only the scale tween is left running, so the banner stays where it is while it scales.
		suddenDeathAnimation.GetComponent<TweenPosition>().enabled = false;
		suddenDeathAnimation.GetComponent<TweenScale>().enabled = true;
	}
	
	/// <summary>
	/// SuddenDeath the position tween.
	/// </summary>
	public void SuddenDeathPositionTween() 
	{
		// Unlike the goal and foul banners, this enables the tweens without calling PlayForward,
		// so they continue in whatever direction they were last set to.
		suddenDeathAnimation.SetActive(true);
		suddenDeathAnimation.GetComponent<TweenPosition>().enabled = true;
		suddenDeathAnimation.GetComponent<TweenScale>().enabled = true;
	}
	
	/// <summary>
	/// Gets the sudden death image scale.
	/// </summary>
	public Vector3 SuddenDeathImageScale() 
	{
		return suddenDeathAnimation.gameObject.transform.localScale;
	}


	/// <summary>
	/// Alpha tween for pause.
	/// </summary>
	public void PauseAlphaTween() 
	{
		// While the menu fades in, both buttons (collider and UIButton) and the background
		// collider are disabled so nothing can be clicked half-visible. The finish callback is
		// sent by name to this object.
		pauseMenu.SetActive(true);
		pauseMenu.transform.Find("Exit Button").GetComponent<BoxCollider>().enabled = false;
		pauseMenu.transform.Find("Resume Button").GetComponent<BoxCollider>().enabled = false;
		pauseMenu.transform.Find("Exit Button").GetComponent<UIButton>().enabled = false;
		pauseMenu.transform.Find("Resume Button").GetComponent<UIButton>().enabled = false;
		pauseMenu.transform.Find("BackgroundBlack").GetComponent<BoxCollider>().enabled = false;

		TweenAlpha tween = pauseMenu.GetComponent<TweenAlpha>();
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "finishedAlpha";
		tween.enabled = true;
		tween.PlayForward();
	}

	/// <summary>
	/// Call when the tween finises to re-enable buttons.
	/// </summary>
	void finishedAlpha() 
	{
		// This toggles on the Exit collider's current state. After PauseAlphaTween that collider
		// is off, so the fade-in's finish turns all five components on. If it is ever called with
		// the collider on, it turns them all off.
		if( pauseMenu.transform.Find("Exit Button").GetComponent<BoxCollider>().enabled == true )
		{
			pauseMenu.transform.Find("Exit Button").GetComponent<BoxCollider>().enabled = false;
			pauseMenu.transform.Find("Resume Button").GetComponent<BoxCollider>().enabled = false;
			pauseMenu.transform.Find("Exit Button").GetComponent<UIButton>().enabled = false;
			pauseMenu.transform.Find("Resume Button").GetComponent<UIButton>().enabled = false;

			pauseMenu.transform.Find("BackgroundBlack").GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			pauseMenu.transform.Find("Exit Button").GetComponent<BoxCollider>().enabled = true;
			pauseMenu.transform.Find("Resume Button").GetComponent<BoxCollider>().enabled = true;
			pauseMenu.transform.Find("Exit Button").GetComponent<UIButton>().enabled = true;
			pauseMenu.transform.Find("Resume Button").GetComponent<UIButton>().enabled = true;

			pauseMenu.transform.Find("BackgroundBlack").GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Alpha tween reverse for pause.
	/// </summary>
	public void PauseAlphaTweenReverse() 
	{		
		TweenAlpha tween = pauseMenu.GetComponent<TweenAlpha>();
		
		// Call delegate when the alpha tween finished
		tween.eventReceiver = GameManager.Instance.gameObject;
		tween.callWhenFinished = "PauseTweenAlphaEnded";
		
		// The direction is set to reverse before the tween is enabled, so it doesn't run a frame
		// forward first.
		pauseMenu.GetComponent<TweenAlpha>().PlayReverse();
		pauseMenu.GetComponent<TweenAlpha>().enabled = true;
	}

	/// <summary>
	/// Delegate fired when finised.
	/// </summary>
	public void PauseTweenAlphaEnded() 
	{
		pauseMenu.SetActive(false);
	}

	

	#region RETRY VIDEO POPUip
	public void ShowRetyVideoPopup()
	{
		// The popup still opens when offline; the banner is only a warning.
		if(Singleton<SingletonInternetManager>.Instance.internetStatus == InternetStatus.Online)
			internetConnectionRequired.SetActive(false);
		else
			internetConnectionRequired.SetActive(true);
		RetryVideoAlphaTween();
	}
	
	public void RetryVideoAlphaTween() 
	{	
		// The current coins and gems from the blackboard are copied in once on open and are not
		// refreshed while the popup stays up.
		cashInRetryMenu.text = Singleton<Blackboard>.Instance.coins.ToString();
		goldInRetryMenu.text = Singleton<Blackboard>.Instance.gems.ToString();
		retryVideoMenu.SetActive(true);
		retryVideoMenu.transform.Find("BackgroundBlack").GetComponent<BoxCollider>().enabled = false;
		// Blur is looked up with FindObjectOfType each time, so one Blur component must exist in
		// the scene. HideRetryVideoPopup and RetryVideoAlphaTweenReverse turn it off.
		FindObjectOfType<Blur>().enabled = true;
		TweenAlpha tween = retryVideoMenu.GetComponent<TweenAlpha>();
		tween.eventReceiver = gameObject;
		// The countdown starts only when the fade-in finishes. The time and fill are reset below
		// at once, so the sprite shows full during the fade.
		tween.callWhenFinished = "StartRetyCountdown";
		tween.enabled = true;
		tween.PlayForward();
		videoButton.GetComponent<BoxCollider>().enabled = true;
		exitButton.GetComponent<BoxCollider>().enabled = true;
		countdownCurrentTime = countdownMaxTime;
		countdownSprite.fillAmount = 1f;
	}

	public void ResetCountdown()
	{
		// Stops the spinning, restores the upright rotation and refills the timer, but doesn't
		// start the coroutine.
		countdownHasToRotate = false;
		countdownCurrentTime = countdownMaxTime;
		countdownSprite.transform.rotation = Quaternion.identity;
		countdownSprite.fillAmount = 1f;
	}

	public void PauseCountdown() 
	{
		// StopCoroutine by string stops only coroutines started by string, which is why every
		// start in this class passes "Countdown" by name.
		StopCoroutine("Countdown");
		DisableRetryExitCollider();
	}

	public void ResumeCountdown()
	{
		EnableRetryExitCollider();
		StartCoroutine("Countdown");
	}

	public void StartRetyCountdown() 
	{
		StartCoroutine("Countdown");
	}

	/// <summary>
	/// Countdown coroutine.
	/// </summary>
	IEnumerator Countdown()
	{
		// Each frame subtracts deltaTime and sets the fill to the fraction left. For example, with
		// max 6 after 1.5 s, the time is 4.5 and the fill is 0.75. At 0 or below, CountdownOver
		// clears inCountdown and the loop ends after that frame's yield. The loop also ends when
		// the app pauses or another caller clears the flag, and then the sprite starts spinning.
		GameManager.Instance.inCountdown = true;

		while (!paused && GameManager.Instance.inCountdown)
		{
			countdownCurrentTime -= Time.deltaTime;
			countdownSprite.fillAmount =  countdownCurrentTime/countdownMaxTime;

			if (countdownCurrentTime <= 0f && GameManager.Instance.inCountdown)
				CountdownOver();

			yield return 0;
		}
		countdownHasToRotate = true;
	}

	/// <summary>
	/// Updates the countdown image.
	/// </summary>
	void Update() 
	{
		// Rotate takes degrees, while rotation.z is a quaternion component between -1 and 1, so
		// each frame turns the sprite by roughly 2 to 4 degrees clockwise about z.
		if( countdownHasToRotate == true)
			countdownSprite.gameObject.transform.Rotate(new Vector3(0,0,countdownSprite.transform.rotation.z - 3));
	}

	private void CountdownOver()
	{
		// The buttons are disabled at once, and the popup hides 0.5 s later by name via Invoke.
		GameManager.Instance.inCountdown = false;
		videoButton.GetComponent<BoxCollider>().enabled = false;
		exitButton.GetComponent<BoxCollider>().enabled = false;
		videoNGUIButton.isEnabled = false;
		Invoke("HideRetryVideoPopup", 0.5f);
	}
	
	public void HideRetryVideoPopup() 
	{
		// When the fade-out finishes, HideRetryVideoEnded deactivates the menu. Setting the game
		// state to Over here ends the match, whatever the fade's progress.
		TweenAlpha tween = retryVideoMenu.GetComponent<TweenAlpha>();
		tween.enabled = true;
		tween.PlayReverse();
		
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "HideRetryVideoEnded";

		GameManager.Instance.gameState = GameManager.Game.Over;
		FindObjectOfType<Blur>().enabled=false;
	}

	public void HideRetryVideoEnded() 
	{
		retryVideoMenu.SetActive(false);
	}
	
	public void RetryVideoAlphaTweenReverse()
	{
		countdownHasToRotate = false;
		// eventReceiver is not reassigned here, so RetryFinishedAlpha is sent to whatever object
		// the last fade set, which in this class is always this HUD.
		TweenAlpha tween = retryVideoMenu.GetComponent<TweenAlpha>();
		tween.PlayReverse();
		tween.enabled = true;
		tween.callWhenFinished = "RetryFinishedAlpha";
		FindObjectOfType<Blur>().enabled = false;
	}
	
	private void RetryFinishedAlpha() 
	{
		// After the popup fades out, the match restarts; this is the successful-video path.
		countdownHasToRotate = false;
		retryVideoMenu.SetActive(false);
		GameManager.Instance.RestartMatch();
	}

	public void PauseReset() 
	{
		// Rewinds the fade so the next PauseAlphaTween starts fully transparent.
		pauseMenu.GetComponent<TweenAlpha>().ResetToBeginning();
		pauseMenu.SetActive(false);
	}

	#endregion

	#region PURCHASE QUESTION
	public void ShowPurchaseYesNo( string text )
	{
		// Blur is turned on here but not turned off by HidePurchaseYesNo.
		FindObjectOfType<Blur>().enabled = true;
		purchaseLabel.text = text;
		purchaseYesNo.SetActive(true);
	}	
	
	public void HidePurchaseYesNo()
	{
		// Closing the dialog gives input back to the video and exit buttons and makes the popup's
		// exit area clickable again.
		purchaseYesNo.SetActive(false);
		EnableInput();
		EnableRetryExitCollider();
	}
	
	public void MakePurchase()
	{
		// The outcome comes back through OnGemsBought, OnPurchaseCancelled or OnPurchaseFailed.
		Singleton<SingletonInAppManager>.Instance.PurchaseSuggestedIAP();
	}

	#endregion


	private void OnGemsBought(IAPInfo iapInfo)
	{
		// Only a successful purchase closes the dialog; cancel and failure just give input back
		// and leave it open.
		HidePurchaseYesNo();
	}

	private void OnPurchaseCancelled(IAPInfo iapInfo)
	{
		EnableInput();
	}		

	private void OnPurchaseFailed(IAPInfo iapInfo)
	{
		EnableInput();
	}

	public void DisableRetryExitCollider() 
	{
		retyVideoExitCollider.enabled = false;
	}

	public void EnableRetryExitCollider()
	{
		retyVideoExitCollider.enabled = true;
	}

	/// <summary>
	/// Goals the reset.
	/// </summary>
	public void GoalReset() 
	{
		// The lazy lookup lets this run before Start. An x scale at or below 0 means the scale
		// tween has finished shrinking, so the position tween is rewound and both tweens are
		// disabled. The object is deactivated whatever its scale.
		if (goalAnimation == null) 
		{
			goalAnimation = GameObject.FindGameObjectWithTag("Goal Animation");
			goalAnimation.GetComponentInChildren<UITexture>().mainTexture = (Texture) Localization.LoadLocalizedImage("Match.Goal");
		}

		if ( goalAnimation.gameObject.transform.localScale.x <= 0f ) 
		{
			goalAnimation.GetComponent<TweenPosition>().ResetToBeginning();
			goalAnimation.GetComponent<TweenPosition>().enabled = false;
			goalAnimation.GetComponent<TweenScale>().enabled = false;
		}
		goalAnimation.SetActive(false);
	}

	/// <summary>
	/// Fouls the reset.
	/// </summary>
	public void FoulReset() 
	{
		if (foulAnimation == null) 
		{
			// Same lazy lookup and shrink check as GoalReset, for the foul banner.
			foulAnimation = GameObject.FindGameObjectWithTag ("Foul Animation");
			foulAnimation.GetComponentInChildren<UITexture>().mainTexture = (Texture) Localization.LoadLocalizedImage("Match.Foul");
		}

		if ( foulAnimation.gameObject.transform.localScale.x <= 0f ) 
		{
			foulAnimation.GetComponent<TweenPosition>().ResetToBeginning();
			foulAnimation.GetComponent<TweenPosition>().enabled = false;
			foulAnimation.GetComponent<TweenScale>().enabled = false;
		}
		foulAnimation.SetActive(false);
	}

	/// <summary>
	/// Suddens the death reset.
	/// </summary>
	public void SuddenDeathReset() 
	{
		if (suddenDeathAnimation == null) 
		{
			// Same pattern as GoalReset for the sudden-death banner.
			suddenDeathAnimation = GameObject.FindGameObjectWithTag("Sudden Death");
			suddenDeathAnimation.GetComponentInChildren<UITexture>().mainTexture = (Texture) Localization.LoadLocalizedImage("Match.SuddenDeath");
		}

		if ( suddenDeathAnimation.gameObject.transform.localScale.x <= 0f ) 
		{
			suddenDeathAnimation.GetComponent<TweenPosition>().ResetToBeginning();
			suddenDeathAnimation.GetComponent<TweenPosition>().enabled = false;
			suddenDeathAnimation.GetComponent<TweenScale>().enabled = false;
		}
		suddenDeathAnimation.SetActive(false);
	}

	public void ResetScore() 
	{
		// Sets the labels directly, so no tweens play and no goal side is reported.
		leftPlayerScoreLabel.text = "0";
		rightPlayerScoreLabel.text = "0";
	}

	public void hideShowControllers( bool connected )
	{
		// With a controller connected, the on-screen buttons become invisible through alpha 0 but
		// stay active.
		ControllerButtons.GetComponent<UIWidget>().alpha = connected ? 0.0f : 1.0f;
		ActionButtons.GetComponent<UIWidget>().alpha = connected ? 0.0f : 1.0f;
	}

	#region VIDEO NOTVOCATION

	public void WillRequestVideo()
	{
		// While a video is loading, the exit button and exit area are disabled. The video button's
		// collider is left as it is.
		retryVideoMenu.transform.FindChild("Data/Label - Retry").GetComponent<UILabel>().text = Localization.Get("LOADINGVIDEO");
		exitButton.GetComponent<BoxCollider>().enabled = false;
		DisableRetryExitCollider();
	}

	public void DisableInput()
	{
		Debug.Log("[GAMEHUD] - Disabling input...");
		// The second argument applies the disabled look at once instead of fading to it.
		videoButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
		exitButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
	}

	public void EnableInput()
	{
		Debug.Log("[GAMEHUD] - Enabling input...");
		videoButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
		exitButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
	}
	
	public void DidWatchVideo()
	{

		// Clearing inCountdown ends the Countdown loop. After 3 s the fade-out runs, and its
		// finish restarts the match through RetryFinishedAlpha.
		retryVideoMenu.transform.FindChild("Data/Label - Retry").GetComponent<UILabel>().text = Localization.Get("THANKSRETRY");
		videoButton.SetActive(false);
		exitButton.SetActive(false);
		GameManager.Instance.inCountdown = false;
		Invoke("RetryVideoAlphaTweenReverse", 3.0f);
		DisableRetryExitCollider();
		Singleton<SingletonVideoAdsManager>.Instance.requestInProgress = false;

	}

	public void DidAbortVideo()
	{
		// StartRetyCountdown sets inCountdown true again, and the time is not reset, so it
		// continues from what was left. The popup hides after 3 s, or sooner if the time runs out,
		// because CountdownOver schedules its own hide after 0.5 s.
		StartRetyCountdown();
		retryVideoMenu.transform.FindChild("Data/Label - Retry").GetComponent<UILabel>().text = Localization.Get("VIDEO_NOT_SKIPPING");
		videoButton.SetActive(false);
		exitButton.SetActive(false);	
		Invoke("HideRetryVideoPopup", 3.0f);
	}

	public void UnableToPresentVideo()
	{
		// The background collider becomes clickable, the label asks to try again later, and the
		// countdown restarts from full with its spin stopped.
		retryVideoMenu.transform.Find("BackgroundBlack").GetComponent<BoxCollider>().enabled = true;
		retryVideoMenu.transform.FindChild("Data/Label - Retry").GetComponent<UILabel>().text = Localization.Get("TRYAGAINLATER");
		exitButton.GetComponent<BoxCollider>().enabled = true;

		EnableRetryExitCollider();
		ResetCountdown();
		StartRetyCountdown();
	}

	void OnApplicationPause(bool pauseStatus) 
	{    
		// Unity calls this when the app is paused or resumed. Pausing makes the Countdown loop
		// exit, and resuming does not restart it.
		paused = pauseStatus;
	}

	#endregion

	#endregion

}
