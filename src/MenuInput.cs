/*
 * Drives a UI button: buttonType decides what a press does. Most types act on press-down, while
 * Exit plays a sound on press and acts on release. Pause buttons start with their BoxCollider off,
 * and Update turns it on once the match reaches Playing. Exit writes GameManager and Blackboard
 * state and, in TeamChallenge, schedules ChangeScene three seconds later; OnDestroy cancels that
 * if the button is destroyed first. OnApplicationPause pauses a running game when the app goes to
 * the background.
 */
using UnityEngine;

public class MenuInput : MonoBehaviour 
{
	public enum MenuButtonTypes { Restart, Pause, Exit, None, MenuPause, WatchVideo, NoWatchVideo }
	public MenuButtonTypes buttonType = MenuButtonTypes.None;
	private UIButton pauseButton;

	void Start ()
    {
		if(buttonType == MenuButtonTypes.Pause)
        {
			pauseButton = gameObject.GetComponent<UIButton>();
			if(pauseButton != null)
            {
				pauseButton.GetComponent<BoxCollider> ().enabled = false;
			}

			// This disables the collider even on a button without UIButton, and Update does not
			// turn it back on in that case.
			if(name == "Resume Button")
            {
				gameObject.GetComponent<BoxCollider> ().enabled = false;	
			}
		}
	}

	void Update ()
    {
		if (buttonType == MenuButtonTypes.Pause) 
		{
			if(pauseButton != null)
			{
				// Checked every frame; the collider is turned on, never off, here.
				if(GameManager.Instance.matchState == GameManager.Match.Playing)
	                {
					pauseButton.GetComponent<BoxCollider> ().enabled = true;
					}
			}
		}
	}

	void OnDestroy()
	{
		// Drops a pending ChangeScene scheduled by the Exit path, so it does not fire after this
		// object is gone.
		CancelInvoke ("ChangeScene");
	}

	void OnApplicationPause(bool pauseStatus)
    {
		// pauseStatus == true means App in background
		if (pauseStatus == true && GameManager.Instance != null && GameManager.Instance.gameState == GameManager.Game.Running)
        {
			GameManager.Instance.PauseButtonPressed ();
		}
	}

    void OnPress(bool isDown)
    {
		if (buttonType == MenuButtonTypes.Restart)
        {
			if(isDown)
            {
				GameManager.Instance.ResetGame ();
			}
		}
        else if (buttonType == MenuButtonTypes.Pause)
        {
			if(isDown)
            {
				GameManager.Instance.PauseButtonPressed ();
			}
		}
        else if (buttonType == MenuButtonTypes.MenuPause)
        {
			if(isDown)
            {
				GameManager.Instance.PauseButtonPressed ();
			}
		}
        else if (buttonType == MenuButtonTypes.Exit)
        {
			if(isDown)
            {
				SoundManager.Instance.playSfx("FX_Menu_Button");
			}
            else
            {
				GameManager.Instance.exitByButton = true;
				GameManager.Instance.gameState = GameManager.Game.Over;
				Blackboard.Instance.sceneToLoad = Blackboard.Scene.Menu;
				GameManager.Instance.LoadPause(true);
				
				// Leaving in these modes is recorded as a 0–10 result, copied to both Blackboard
				// and GameManager.
				if(Blackboard.Instance.gameMode == Blackboard.GameMode.Tournament || Blackboard.Instance.gameMode == Blackboard.GameMode.League || Blackboard.Instance.gameMode == Blackboard.GameMode.Survival || Blackboard.Instance.gameMode == Blackboard.GameMode.Friendly || Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge)
				{
					Blackboard.Instance.userScore = 0;
					Blackboard.Instance.cpuScore = 10;
					GameManager.Instance.userScore = Blackboard.Instance.userScore;
					GameManager.Instance.cpuScore = Blackboard.Instance.cpuScore;
				}

				if(Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge)
				{
					// With 0 challenge matches played, both match slots get -1 scores; with 1
					// played, only the second slot does, and match 1 keeps its result.
					if(Blackboard.Instance.challengeMatchesPlayed == 0)
					{
						Blackboard.Instance.challengeMatch1PlayerScore = -1;
						Blackboard.Instance.challengeMatch1CpuScore = -1;
						Blackboard.Instance.challengeMatch2PlayerScore = -1;
						Blackboard.Instance.challengeMatch2CpuScore = -1;
					}
					else if(Blackboard.Instance.challengeMatchesPlayed == 1)
					{
						Blackboard.Instance.challengeMatch2PlayerScore = -1;
						Blackboard.Instance.challengeMatch2CpuScore = -1;
					}

					// Only TeamChallenge schedules the scene change here.
					Invoke("ChangeScene", 3f);
				}
			}
		}
        else if (buttonType == MenuButtonTypes.WatchVideo)
        {
			if(isDown)
            {
				GameManager.Instance.GetGameHudInstance().WillRequestVideo();
                SingletonVideoAdsManager.Instance.RequestVideo(VideoRequestZone.Match);
                SingletonAnalyticsManager.Instance.DesignAdVideoWatched("RetryMatch");
                // Clears inCountdown right after the video request goes out.
                GameManager.Instance.inCountdown = false;
			}
		}
        else if (buttonType == MenuButtonTypes.NoWatchVideo)
        {
			if(isDown)
            {
				GameManager.Instance.DismissWatchVideo();
			}
		}
	}

	void ChangeScene()
    {
		GameManager.Instance.StopSounds();
		// Loads the scene by name.
		Application.LoadLevel("Loader Scene");
	}
}
