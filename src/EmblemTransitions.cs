/*
 * Animates an emblem selector between its browsing state and its expanded state, and reports the
 * screen to analytics. Playing forward hides the arrow buttons, runs the position and scale tweens
 * and shows the Team and Opponent Selector siblings; PlayReverse undoes each step. Both forward
 * paths stop while MenuManager's isCpuLocked or isPlayerLocked is set. playerSelectionScreenGASent
 * records whether the forward screen was reported, so it is sent once per visit.
 */
using UnityEngine;

public class EmblemTransitions : MonoBehaviour 
{
	
	#region Private Variables
	/// <summary>
	/// Set by the delayed forward send; cleared on enable, on reverse and by the backwards send.
	/// </summary>
	private bool playerSelectionScreenGASent;
	#endregion
	
	#region Public Variables
	public bool isCpu;
	#endregion
	
	#region MonoBehaviour Functions
	void Awake()
	{
		// Subscribed here and removed in OnDestroy, so the handler goes away with this object.
		MenuManager.Instance.OnGameModeChange += UpdateEmblemButtonState;
	}
	
	void OnDestroy()
	{
		// Unity objects compare false once destroyed, so this skips unsubscribing from a destroyed
		// MenuManager.
		if(MenuManager.Instance) 
		{
			MenuManager.Instance.OnGameModeChange -= UpdateEmblemButtonState;
		}
	}

	void Start () 
	{
		if( transform.name.Equals("Opponent Emblem Selector") || transform.name.Equals("Team Emblem Selector") )
		{
			// In these modes the selector opens expanded as soon as it starts.
			if( Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival || 
			Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League || 
			Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament)
			{
			    TweenTransitionPlayForward();
			}
		}
	}
	
	void OnEnable()
	{
	    playerSelectionScreenGASent = false;
	}
	#endregion
	
	#region Public	
	public void TweenTransitionPlayForward()
	{
		if (MenuManager.Instance.isCpuLocked || MenuManager.Instance.isPlayerLocked)
			return;
		
		transform.FindChild("Left Button").gameObject.SetActive( false );
		transform.FindChild("Right Button").gameObject.SetActive( false );
		
		GetComponent<TweenPosition>().PlayForward();
		GetComponent<TweenScale>().PlayForward();
		
		if(Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly)
		{
			// Only Friendly mode makes the emblem itself clickable in the expanded state.
			transform.FindChild("Emblem Menu/Emblem").GetComponent<UIButton>().enabled = true;;
		}
		
		transform.parent.transform.FindChild("Team Selector").gameObject.SetActive( true );
		transform.parent.transform.FindChild("Opponent Selector").gameObject.SetActive( true );
	}
	
	public void TweenTransitionPlayReverse()
	{
	    if (playerSelectionScreenGASent)
	    {
	        playerSelectionScreenGASent = false;
	    }
		
	    PlayReverse(true);
	}
	
	public void SendAnalyticsForward()
	{
		if (MenuManager.Instance.isCpuLocked || MenuManager.Instance.isPlayerLocked)
			return;
		
	    // League, Tournament and Survival do not send this screen, and a repeat send is
	    // suppressed; both cases leave the flag false.
	    if (playerSelectionScreenGASent || 
	        Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League ||
	        Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament ||
	        Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival)
	    {
	        playerSelectionScreenGASent = false;
	        return;
	    }
	    // Invoke calls the method by name, so renaming SendAnalyticsForwardDelayed breaks this
	    // call without a compile error.
	    Invoke("SendAnalyticsForwardDelayed", 0.5f);
	}
	
	public void SendAnalyticsBackwards()
	{
	    Invoke("SendAnalyticsBackwardsDelayed", 0.5f);
	}
	
	void SendAnalyticsBackwardsDelayed()
	{
	    Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen(gameObject.transform.parent.name);
	    playerSelectionScreenGASent = false;
	}
	
	void SendAnalyticsForwardDelayed()
	{
	    Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen(gameObject.transform.parent.name);
	    playerSelectionScreenGASent = true;
	}
	
	public void PlayReverse( bool buttonSfx )
	{
		if( buttonSfx )
		{
			Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button", SoundInterruptType.Interrupt);
		}

		// Marks on the Blackboard that the user is choosing a team again.
		Singleton<Blackboard>.Instance.selectingTeam = true;
		
		transform.FindChild("Left Button").gameObject.SetActive( true );
		transform.FindChild("Right Button").gameObject.SetActive( true );
		
		transform.FindChild("Emblem Menu/Emblem").GetComponent<UIButton>().enabled = false;
		
		GetComponent<TweenPosition>().PlayReverse();
		GetComponent<TweenScale>().PlayReverse();
		
		transform.parent.transform.FindChild("Team Selector").gameObject.SetActive( false );
		transform.parent.transform.FindChild("Opponent Selector").gameObject.SetActive( false );
	}
	#endregion

	#region Private

	/// <summary>
	/// On a game mode change, disables the emblem button, but only on the two selector objects.
	/// </summary>
	void UpdateEmblemButtonState()
	{
		if( transform.name.Equals("Opponent Emblem Selector") || transform.name.Equals("Team Emblem Selector") )
		{
			transform.FindChild("Emblem Menu/Emblem").GetComponent<UIButton>().enabled = false;;			
		}

	}
	#endregion

}
