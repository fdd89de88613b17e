/*
 * Runs one match scene between the user and a CPU opponent. Each frame, Update dispatches on
 * gameState: Running goes to Run, which moves matchState through Starting, Playing, Goal, Foul,
 * PowerUp and SuddenDeath and calls Timer once play is live. Timer counts timeLeft down once a
 * second, checks for fouls, drives weather and crowd particles, and at zero chooses between sudden
 * death and game over. HUD tweens and delayed Invoke calls come back through callbacks such as
 * GoalTweenDidDisapear, FoulTweenDidDisappear and KickOff, which reset players and ball and return
 * to Playing. At the end, scores go to the shared Blackboard, a tournament or league is simulated,
 * and challenges and achievements are checked. Then either a team-challenge result message is
 * queued or the loader scene is loaded.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElmeNex.HeadSoccer.Social.Gaming;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// When true, SetBackground picks a stadium sprite itself instead of using the one already
	/// stored on the Blackboard.
	/// </summary>
	public bool testMode = false;
    /// <summary>
    /// Read but never assigned in this class. When true, Update skips the injury-time retry offer
    /// on a loss, and a lost team-challenge match queues no result message.
    /// </summary>
    public bool exitByButton = false;

    /// <summary>
    /// Update dispatches on this value every frame: Running drives the match, Over runs the end
    /// flow, and Paused and Frozen stop time. InjuryVideoPopup has no branch, so nothing advances
    /// while the retry popup is up.
    /// </summary>
    public enum Game {
        Running,
        Frozen,
        Paused,
        Over,
        InjuryVideoPopup
    }

    /// <summary>
    /// Sub-state used while the game is Running. Run and Timer treat Playing, Goal, Foul, PowerUp
    /// and SuddenDeath as live states, in which the clock, ring and particles keep updating.
    /// </summary>
    public enum Match {
        Starting,
        Playing,
        PowerUp,
        Goal,
        Foul,
        SuddenDeath,
        Ended
    }

    /// <summary>
    /// Power-up phase for each side. When a freeze ends, Pause starts the power-up of any side
    /// still in Starting. Frozen turns Executing into Ended, PlayStopWhisle forces any active state
    /// to Ended, and Run leaves Match.PowerUp only when both sides are Ended.
    /// </summary>
    public enum PowerUpStates{
        Ready,
        Starting,
        Executing,
        Ended
    }

    public enum Players{
        User,
        CPU
    }

    /// <summary>
    /// Compared with the AI's playerPosition in Start to decide which scene object is leftPlayer
    /// and which is rightPlayer.
    /// </summary>
    public enum SidePositions{
        Left,
        Right
    }

    public enum PlayerStates {
        OnGround,
        Jumping,
        Stunned
    }

    /// <summary>
    /// Set to Running and matchState to Starting again in Start, so inspector values here only
    /// matter before the first frame.
    /// </summary>
    public Game gameState = Game.Running;
    /// <summary>
    /// Guards End so that it runs only once per game over. StartTheMatch and RestartMatch clear it
    /// again.
    /// </summary>
    public bool matchEnded = false;
    public Match matchState = Match.Starting;
    /// <summary>
    /// Copied from matchState at the end of every Update, so Run can spot the single frame on which
    /// the state moved from Starting to Playing.
    /// </summary>
    private Match previousMatchState;
    public ParticleSystem goalParticles;
    public ParticleSystem suddenDeathParticles;
    public ParticleSystem foulParticles;
    public ParticleSystem particleRain;
    public ParticleSystem particleRainDrop;
    public ParticleSystem particleSnow;
    public ParticleSystem particleSnowDrop;
    public GameObject particleFlashesGameObject;
    /// <summary>
    /// Filled by LoadEnvironmentParticles from the instantiated stadium prefab. It stays unset in
    /// TeamChallenge, where ManageFlashes and ManageFlags both return before reading it.
    /// </summary>
    private ParticleSystem[] flashesParticleSystems;
    /// <summary>
    /// Target flash count chosen at match start. A value of 0 also means "not chosen yet", so the
    /// starting branch of ManageFlashes runs again while it stays 0, for example in a tournament
    /// phase with no listed count.
    /// </summary>
    private int numFlashes = 0;
    public GameObject particleFlagsGameObject;
    private ParticleSystem[] flagsParticleSystems;
    /// <summary>
    /// Target flag count. ManageFlags lets the particle counts climb toward it one step per call.
    /// </summary>
    private int numFlags = 0;
    /// <summary>
    /// Public flags written outside this class. FoulDetected clears both.
    /// </summary>
    public bool rightPlayerInsideTheLeftGoal;
    public bool leftPlayerInsideTheRightGoal;
    /// <summary>
    /// Set once by StartRain or StartSnow. UpdateWeather keeps the particle systems playing or
    /// stopped to match.
    /// </summary>
    private bool itsRaining = false;
    private bool itsSnowing = false;
    public uint userScore = 0;
    public uint cpuScore = 0;
    /// <summary>
    /// Seconds left on the match clock: 60 by default and 30 during injury time.
    /// ActivateSuddenDeath pins it at 0 once a tie needs sudden death.
    /// </summary>
    public int timeLeft = 60;
    /// <summary>
    /// Length of the current period, used as the divisor that drains the timer ring. With 60, each
    /// second of frames removes about 1/60 of the fill, so the ring is half empty after 30 seconds.
    /// </summary>
    int originalTimeLeft;
    /// <summary>
    /// Frame time gathered since the last clock tick. Timer ticks once it passes 1 and then resets
    /// it to 0.
    /// </summary>
    private float elapsedTime = 0;
    private GameHud gameHud;
    private bool gameOverLoaded = false;
    private bool pauseLoaded = false;
    /// <summary>
    /// Makes SuddenDeathDidStart run only once. It also stops Run from forcing SuddenDeath again
    /// after the banner has been shown.
    /// </summary>
    private bool suddedDeathLoaded = false;
    public GameObject leftPlayer;
    public GameObject rightPlayer;
    private GameObject ball;
    /// <summary>
    /// Spawn positions captured in Start. ResetGame moves both players back to them.
    /// </summary>
    Vector2 leftPlayerPosition;
    Vector2 rightPlayerPosition;
    /// <summary>
    /// Holds "left" or "right". ScoreGoal uses it to decide which HUD score label shows each side's
    /// score.
    /// </summary>
    private string cpuPosition;
    public AI cpuPlayerAI;
    public PlayerController playerUserController;
    public GameObject rightGoal;
    public GameObject leftGoal;
    UISprite greenLineTimeCounter;
    PlayerInput powerUpButtonInput;
    BallController ballController;
    Rigidbody2D ballRigidbody;
    public PowerUpStates userPowerUpState = PowerUpStates.Ended;
    public PowerUpStates cpuPowerUpState = PowerUpStates.Ended;
    /// <summary>
    /// -1 means no rain this match. Otherwise rain starts on the first tick where timeLeft drops
    /// below this value.
    /// </summary>
    public int secondsToTheRainToStart = -1;
    public int secondsToTheSnowToStart = -1;
    /// <summary>
    /// Checked only by the Type5 challenge in CheckChallenges.
    /// </summary>
    public bool onlyGoalsByKicking = true;
    /// <summary>
    /// Side of the last goal, stored through LastGoalSide. KickOff passes it to ResetBall after a
    /// normal goal.
    /// </summary>
    private GoalController.GoalSides goalSide = GoalController.GoalSides.None;
    // The maximum time, in seconds, that the game can be in Frozen state
    private float maxTimeTheGameCanBeFrozen = 1f;
    private float timeWhenTheGameWasFrozen;
    private SpriteRenderer background;
    /// <summary>
    /// The five sounds match indexes 0–4 drawn in PlayAmbienceSound. None marks that no ambience is
    /// playing, and random draws never produce it.
    /// </summary>
    enum AmbienceSounds { Batukada1, Batukada2, Carixola, Pitos, Vuvuzelas, None }
    private AmbienceSounds currentAmbienceSound = AmbienceSounds.None;
    /// <summary>
    /// Makes sure the start whistle and the delayed StartTheMatch are scheduled only once, even
    /// though MatchWillStart runs on every Starting frame.
    /// </summary>
    private bool playingStartWhisle = false;
    /// <summary>
    /// Makes the end whistle play only once. RestartMatch clears it so a restarted match can end
    /// with a whistle again.
    /// </summary>
    private bool playingStopWhisle = false;
    // For some reason, in the team challenge the tournament match was simulated 2 times so every condition is unnecessary for me
    private bool tournamentSimulated;
    private bool leagueSimulated;
    /// <summary>
    /// Number of foul checks in a row with the players crossed. It drops back to 0 as soon as they
    /// separate.
    /// </summary>
    private int foulTimeCounter;
    /// <summary>
    /// The counter must reach this value before the next crossed check raises a foul. With 3, the
    /// foul fires on the fourth check in a row.
    /// </summary>
    private int timeToMakeFoul = 3;
    public bool kickOffCalled = false;
    public bool suddenDeathStarted = false;
    /// <summary>
    /// Set when the clock runs out during a goal celebration, or when GoalTweenDidDisapear ends the
    /// celebration in sudden death. While it is true, KickOff does not return the match to Playing.
    /// </summary>
    public bool suddenDeathWhenGoal = false;
    /// <summary>
    /// Toggles on each FoulTweenDidDisappear call, so the kick-off happens only on every second
    /// call.
    /// </summary>
    private bool foulDetected = false;
    /// <summary>
    /// Length of the extra period granted by StartInjuryTime, in seconds.
    /// </summary>
    private int injuryTimeLength = 30;
    Message challengesLateMessage;
    /// <summary>
    /// Set when the retry popup is offered, so a later loss in the same game ends normally instead
    /// of offering it again.
    /// </summary>
    private bool retryVideoShown;
    public bool inCountdown;
    public string selectedTeam;
    public int selectedPlayerId;
    private bool pauseStarted;
    /// <summary>
    /// Copied from the Blackboard in Awake. When false, the weather, flash and flag particles are
    /// never loaded or updated.
    /// </summary>
    private bool visualEffectsSupported = true;
    #region Singleton implementation
    private static GameManager instance;

	/// <summary>
	/// Lazy singleton. It returns the cached instance, otherwise the one in the scene; if the scene
	/// has none, it creates a persistent GameObject carrying a new GameManager.
	/// </summary>
	public static GameManager Instance
    {
        get
        {
			if (instance == null) {
				instance = (GameManager)FindObjectOfType (typeof(GameManager));

				// More than one GameManager in the scene only logs an error, and the first one
				// found is still returned.
				if (FindObjectsOfType (typeof(GameManager)).Length > 1) {
					Debug.LogError("[GameManager Singleton] Something went really wrong  - there should never be more than 1 singleton! Reopenning the scene might fix it.");
					return instance;
				}

                // Reached only when the scene has no GameManager. The new object survives scene
                // loads because of DontDestroyOnLoad.
                if (instance == null) {
					GameObject singleton = new GameObject();
					instance = singleton.AddComponent<GameManager>();
					singleton.name = "(GameManager) " + typeof(GameManager).ToString();
					DontDestroyOnLoad(singleton);

					Debug.Log("[GameManager Singleton] An instance of " + typeof(GameManager) + " is needed in the scene, so '" + singleton + "' was created with DontDestroyOnLoad.");
				}
                else
                    Debug.Log("[GameManager Singleton] Using instance already created: " + instance.gameObject.name);
            }
			
            return instance;
        }
    }
    #endregion


    void Awake()
    {
        Singleton<SingletonAnalyticsManager>.Instance.GoogleAnalyticsSendScreen("Partido");
        // Subscribes early so ad results for the match zone reach the HUD. OnEnable removes the
        // handler before adding it, which keeps this from becoming a double subscription.
        SingletonVideoAdsManager.Instance.SingletonManagerStateChanged += VideoAdsStateChanged;
        // Must run before anything reads the stadium sprite or name, because in testMode it picks
        // them.
        SetBackground();

        greenLineTimeCounter = GameObject.Find("TimeCircle").GetComponent<UISprite>();
        greenLineTimeCounter.fillAmount = 1;

        // Low-end devices destroy the rain and snow systems here. UpdateWeather is then never
        // called, because Timer checks the same flag.
        visualEffectsSupported = Singleton<Blackboard>.Instance.deviceSupportsHighQuality;
        if (visualEffectsSupported) {
            ChooseBetweenRainOrSnow();
        } else {
            Destroy(particleRain);
            Destroy(particleRainDrop);
            Destroy(particleSnow);
            Destroy(particleSnowDrop);
        }

        // Only acts in TeamChallenge mode, where it clears the stored scores for the slot about to
        // be played.
        InitTeamChallenge();
    }

	void OnEnable()
	{
        // Awake has already subscribed and runs before OnEnable. Removing first keeps one
        // subscription across both calls and across disable and enable cycles.
        SingletonVideoAdsManager.Instance.SingletonManagerStateChanged -= VideoAdsStateChanged;
        SingletonVideoAdsManager.Instance.SingletonManagerStateChanged += VideoAdsStateChanged;
	}

	void OnDisable()
	{
        // Checks IsInstanceValid before touching the ads manager during teardown.
        if (SingletonVideoAdsManager.IsInstanceValid) {
            SingletonVideoAdsManager.Instance.SingletonManagerStateChanged -= VideoAdsStateChanged;
        }
	}

    public void InitTeamChallenge() 
    {
        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) {
            // Chooses which stored score slots to reset to -1 from the number of challenge matches
            // already played.
            switch (Singleton<Blackboard>.Instance.challengeMatchesPlayed) {
                case 0:
                    // A set match-2 score means a whole earlier challenge was recorded, so match 1
                    // is cleared too before a new challenge starts.
                    if (Singleton<Blackboard>.Instance.challengeMatch2PlayerScore != -1) {
                        Singleton<Blackboard>.Instance.challengeMatch1PlayerScore = -1;
                        Singleton<Blackboard>.Instance.challengeMatch1CpuScore = -1;
                    }
                    
                    Singleton<Blackboard>.Instance.challengeMatch2PlayerScore = -1;
                    Singleton<Blackboard>.Instance.challengeMatch2CpuScore = -1;
                break;
                case 1:
                    // Second match of the challenge: only the match-2 slot is cleared, and the
                    // match-1 result is kept.
                    Singleton<Blackboard>.Instance.challengeMatch2PlayerScore = -1;
                    Singleton<Blackboard>.Instance.challengeMatch2CpuScore = -1;
                break;
                default:
                    Debug.LogWarning("Invalid Blackboard.Instance.challengeMatchesPlayed value: " + Singleton<Blackboard>.Instance.challengeMatchesPlayed);
                break;
            }

            // A challenge is never marked won at the start of a match. MatchEnded sets this only
            // after the second win.
            Singleton<Blackboard>.Instance.teamChallengeWon = false;
        }
    }

	public GameHud GetGameHudInstance()
	{
		return gameHud;
	}

	public void RestartTeamChallengeMatch()
	{
		// Undoes the increment that MatchEnded makes after a team-challenge result, so the same
		// match slot is played again.
		Singleton<Blackboard>.Instance.challengeMatchesPlayed--;
	}

    #region Weather

    /// <summary>
    /// Load and look for the environment particles for the rain or the snow.
    /// </summary>
    private void LoadEnvironmentParticles()
    {
        // Inspector references win. Scene objects are looked up by name only when a reference is
        // missing.
        if (particleRain == null) 
		{   particleRain = GameObject.Find("Particlerain").GetComponent<ParticleSystem>(); 	}
        if (particleRainDrop == null) 
		{	particleRainDrop = GameObject.Find("Particleraindrop").GetComponent<ParticleSystem>();	}
        // Stops all four weather systems so that only StartRain, StartSnow and UpdateWeather
        // decide when they play.
        if (particleRain != null) {		particleRain.Stop();	}
        if (particleRainDrop != null) {		particleRainDrop.Stop();	}

        if (particleSnow == null) 
		{	particleSnow = GameObject.Find("ParticleSnow").GetComponent<ParticleSystem>(); 			}
        if (particleSnowDrop == null) 
		{	particleSnowDrop = GameObject.Find("ParticleSnowdrop").GetComponent<ParticleSystem>();	}
        if (particleSnow != null) {		particleSnow.Stop();	}
        if (particleSnowDrop != null) {		particleSnowDrop.Stop();	}
        
		// TeamChallenge loads no flash or flag prefabs. This matches the early returns in
		// ManageFlashes and ManageFlags.
		if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) {
            return;
        }    
        
        // The prefab path ends with the selected stadium name, so each stadium has its own flash
        // and flag prefab.
        particleFlashesGameObject = Instantiate(Resources.Load("Prefabs/Stadium Effects/Flashes/ParticleFlashes_"+Singleton<Blackboard>.Instance.selectedStadiumName)) as GameObject;
        particleFlagsGameObject = Instantiate(Resources.Load("Prefabs/Stadium Effects/Flags/ParticleFlags_"+Singleton<Blackboard>.Instance.selectedStadiumName)) as GameObject;
        
        // Collects every child particle system. The manage methods adjust them all together and
        // use index 0 as the reference.
        flashesParticleSystems = particleFlashesGameObject.GetComponentsInChildren<ParticleSystem>();
        flagsParticleSystems = particleFlagsGameObject.GetComponentsInChildren<ParticleSystem>();
    }

    /// <summary>
    /// Adjust the number of flashes indicating the importance of the match.
    /// Also play the particle systems if it's necesary in the start of the match.
    /// </summary>
    private void ManageFlashes()
    {
        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) {
            return;
        }


        // Runs when the match is starting and no target has been chosen yet. It is first reached
        // from the 0.5 s Invoke in Start.
        if (matchState == Match.Starting && numFlashes == 0) 
		{
            // Tournament phases map to flash targets 25, 50 and 100. Any other phase leaves the
            // target at 0.
            if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
                if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.QuarterFinal) {
                    numFlashes = 25;
                } else if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.SemiFinal) {
                    numFlashes = 50;
                } else if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Final) {
                    numFlashes = 100;
                }

                for (int i = 0; i < flashesParticleSystems.Length; i++) {
                    flashesParticleSystems[i].maxParticles = numFlashes;
                    flashesParticleSystems[i].emissionRate = numFlashes;
                }
            }
            else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
                // League target grows with the stage. For example, stage 2 gives (2 + 1) * 2 = 6
                // flashes.
                numFlashes = (CompetitionManager.Instance.CurrentLeague.CurrentStage + 1) * 2;

                for (int i = 0; i < flashesParticleSystems.Length; i++) {
                    flashesParticleSystems[i].maxParticles = numFlashes;
                    flashesParticleSystems[i].emissionRate = numFlashes;
                }
            }

            for (int i = 0; i < flashesParticleSystems.Length; i++) {
                flashesParticleSystems[i].maxParticles = numFlashes;
                flashesParticleSystems[i].emissionRate = numFlashes;
            }
        } else if (matchState == Match.Playing && flashesParticleSystems.Length > 0 && flashesParticleSystems[0].maxParticles > numFlashes) {
            for (int i = 0; i < flashesParticleSystems.Length; i++) {
                flashesParticleSystems[i].maxParticles--;
                flashesParticleSystems[i].emissionRate--;
            }
        } else if (matchState == Match.Goal && flashesParticleSystems.Length > 0 && flashesParticleSystems[0].maxParticles < 75) {
            for (int i = 0; i < flashesParticleSystems.Length; i++) {
                flashesParticleSystems[i].maxParticles += 5;
                flashesParticleSystems[i].emissionRate += 5;
            }
        }

        // Starts the systems if they are stopped, for example on the first call after
        // LoadEnvironmentParticles stopped nothing and the prefab began idle.
        if (flashesParticleSystems.Length > 0 && flashesParticleSystems[0].isStopped) {
            for (int i = 0; i < flashesParticleSystems.Length; i++) {
                flashesParticleSystems[i].Play();
            }
        }
    }

    /// <summary>
    /// Adjust the number of flags indicating the importance of the match.
    /// Also play the particle systems if it's necesary in the start of the match.
    /// </summary>
    private void ManageFlags()
    {
        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) {
            return;
        }
        
        // At the start, all flag systems are set to 0 first and the target is chosen afterwards,
        // so the flags appear by climbing from 0.
        if (matchState == Match.Starting && numFlags == 0) {

            for (int i = 0; i < flagsParticleSystems.Length; i++) {
                flagsParticleSystems[i].maxParticles = numFlags;
                flagsParticleSystems[i].emissionRate = numFlags;
            }

            // Tournament phases give 15, 30 or 60 flags, league (stage + 1) * 5, survival (round +
            // 1) * 2, and any other mode 20.
            if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
                if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.QuarterFinal) {
                    numFlags = 15;
                } else if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.SemiFinal) {
                    numFlags = 30;
                } else if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Final) {
                    numFlags = 60;
                }
            } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
                numFlags = (CompetitionManager.Instance.CurrentLeague.CurrentStage + 1) * 5;
            }
            else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
                numFlags = (CompetitionManager.Instance.CurrentSurvival.Round + 1) * 2;
            } 
            else {
                numFlags = 20;
            }
        } else if ((matchState == Match.Starting || matchState == Match.Playing) && flagsParticleSystems.Length > 0 && flagsParticleSystems[0] != null && flagsParticleSystems[0].maxParticles < numFlags) {
            for (int i = 0; i < flagsParticleSystems.Length; i++) {
                flagsParticleSystems[i].maxParticles++;
                flagsParticleSystems[i].emissionRate++;
            }
        } else if (matchState == Match.Playing && flagsParticleSystems.Length > 0 && flagsParticleSystems.Length > 0 && flagsParticleSystems[0].maxParticles > numFlags) {
            for (int i = 0; i < flagsParticleSystems.Length; i++) {
                flagsParticleSystems[i].maxParticles--;
                flagsParticleSystems[i].emissionRate--;
            }
        } else if (matchState == Match.Goal && flagsParticleSystems.Length > 0 && flagsParticleSystems.Length > 0 && flagsParticleSystems[0].maxParticles < 75) {
            for (int i = 0; i < flagsParticleSystems.Length; i++) {
                flagsParticleSystems[i].maxParticles += 5;
                flagsParticleSystems[i].emissionRate += 5;
            }
        }

        if (flagsParticleSystems.Length > 0 && flagsParticleSystems.Length > 0 && flagsParticleSystems[0].isStopped) {
            for (int i = 0; i < flagsParticleSystems.Length; i++) {
                flagsParticleSystems[i].Play();
            }
        }
    }

    /// <summary>
    /// This method chooses between start the rain, snow or neither depending of the date.
    /// </summary>
    private void ChooseBetweenRainOrSnow()
    {
        // Reseeds the shared Unity generator with a value from 0 to 100 before drawing the weather
        // roll.
        UnityEngine.Random.seed = UnityEngine.Random.Range(0, 101);
        // Random.value includes 1.0, so this roll runs from 0 to 100.
        int value = (int)(UnityEngine.Random.value*100);

        // In winter months, a roll below 30 gives snow and 30–49 gives rain. In other months, a
        // roll below 40 gives rain. Only one of the two start times is ever set.
        if (ItsDecemberJanuaryOrFebruary()) {
            //Posibilidad de nieve del 30%
			if (value < 30) 
				ManageSnow();
            else if (value < 50) 
				ManageRain();
        } else {
            if (value < 40) //Posibilidad de lluvia del 40%
                ManageRain();
        }
    }

    /// <summary>
    /// Determine if some meeting is in december, january or february. The possibility of having rain or snow is bigger in these months.
    /// </summary>
    /// <returns><c>true</c>, if its december january or february was ated, <c>false</c> otherwise.</returns>
    private bool ItsDecemberJanuaryOrFebruary()
    {
        // Uses the device's local date.
        return DateTime.Today.Month == 12 || DateTime.Today.Month == 1 || DateTime.Today.Month == 2 ? true : false;
    }

    /// <summary>
    /// Load the backgroung texture.
    /// </summary>
    public void SetBackground() 
	{
        // The Background object must be in the scene. The sprite comes from the Blackboard unless
        // testMode picks one here.
        background = GameObject.Find("Background").GetComponent<SpriteRenderer>();    
    
        if (testMode) {
            if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) {
				// TeamChallenge test runs always use the last stadium in the list.
				Singleton<Blackboard>.Instance.selectedStadiumSprite = (Sprite)Resources.Load(Singleton<Blackboard>.Instance.stadiums[Singleton<Blackboard>.Instance.stadiums.Count-1], typeof(Sprite));  
            } else {
				// Integer Range excludes its upper bound, so this picks indexes 0 to Count − 2.
				// With 5 stadiums, the last one is never drawn here.
				Singleton<Blackboard>.Instance.selectedStadiumSprite = (Sprite)Resources.Load(Singleton<Blackboard>.Instance.stadiums[UnityEngine.Random.Range(0, Singleton<Blackboard>.Instance.stadiums.Count - 1)], typeof(Sprite));  
				// The stadium name is the first team "stadium" value contained in the sprite name.
				// It is null when none matches, and LoadEnvironmentParticles builds its prefab
				// paths from it.
				Singleton<Blackboard>.Instance.selectedStadiumName = Singleton<Blackboard>.Instance.teamsDictionary.Where(teams => Singleton<Blackboard>.Instance.selectedStadiumSprite.name.Contains(teams["stadium"])).Select(teams => teams["stadium"]).FirstOrDefault();
            }
        }
        
        background.sprite = Singleton<Blackboard>.Instance.selectedStadiumSprite;
    }  
  
    /// <summary>
    /// Method for random chance to rain.
    /// 35% of chance for starting the rain between seconds 60 and 25
    /// 65% of chance for starting the rain in second 59
    /// </summary>
    private void ManageRain()
    {  
        // Integer Range with upper bound 101 gives 0 to 100.
        int value = UnityEngine.Random.Range(0, 101);
        
        // Rolls of 35 or less start rain between second 60 and second 25; for example, 10 gives
        // 50, so rain begins at the tick where timeLeft reaches 49. Higher rolls start it at 59,
        // that is on the tick where timeLeft reaches 58.
        if (value <= 35) secondsToTheRainToStart = 60 - value;
        else secondsToTheRainToStart = 59;

        Debug.Log("Starting rain in second " + secondsToTheRainToStart);
    }
    
    /// <summary>
    /// Method for random chance to snow.
    /// 35% of chance for starting the snow between seconds 60 and 25
    /// 65% of chance for starting the snow in second 59
    /// </summary>
    private void ManageSnow()
    {
        // Reseeds the Unity generator and draws 0 to 100, then maps the roll to a start second
        // exactly like ManageRain.
        UnityEngine.Random.seed = UnityEngine.Random.Range(0, 101);
        int value = (int)(UnityEngine.Random.value*100);
        
        if (value <= 35) secondsToTheSnowToStart = 60 - value;
        else secondsToTheSnowToStart = 59;

        Debug.Log("Starting snow in second " + secondsToTheSnowToStart);
    }
    
    /// <summary>
    /// Updates the weather: Play or stop the rain or snow particle system depending on the time left.
    /// </summary>
    private void UpdateWeather()
    {
        // Rain is checked first, and snow only when the rain branch does not apply. Since only one
        // start time is set, at most one of them starts.
        if (gameState == Game.Running && !itsRaining && secondsToTheRainToStart != -1) {
            // This is a strict comparison: with a start second of 59, rain begins on the tick
            // where timeLeft becomes 58.
            if (timeLeft < secondsToTheRainToStart) {
                StartRain();
            }
        } else if (gameState == Game.Running && !itsSnowing && secondsToTheSnowToStart != -1) {
            if (timeLeft < secondsToTheSnowToStart) {
                StartSnow();
            }
        }
        // Keeps the particle systems in step with the flags each tick. A system stopped by
        // something else is restarted here.
        if (itsRaining && particleRain.isStopped) {
            particleRain.Play();
            particleRainDrop.Play();    
        } if (!itsRaining && particleRain.isPlaying) {
            particleRain.Stop();
            particleRainDrop.Stop();    
        }
        if (itsSnowing && particleSnow.isStopped) {
            particleSnow.Play();
            particleSnowDrop.Play();    
        } if (!itsSnowing && particleSnow.isPlaying) {
            particleSnow.Stop();
            particleSnowDrop.Stop();    
        }
    }
    
    /// <summary>
    /// Starts the rain.
    /// </summary>
    private void StartRain()
    {
        // The flag is set before the play check, so UpdateWeather stops calling StartRain even
        // when rain was already playing.
        itsRaining = true;

        if (particleRain.isStopped) {
            particleRain.Play();
            particleRainDrop.Play();   
            // The rain sound starts 0.7 s after the particles. Snow has no sound.
            Invoke("PlayRainSound", 0.7f);
        } else {
            Debug.Log("It's raining already.");
        }
    }
    
    /// <summary>
    /// Starts the snow.
    /// </summary>
    private void StartSnow()
    {
        itsSnowing = true;
        
        if (particleSnow.isStopped) {
            particleSnow.Play();
            particleSnowDrop.Play();   
        } else {
            Debug.Log("It's snowing already.");
        }
    }

    private void PlayRainSound()
    {
        // The second argument asks the sound manager to loop the rain.
        Singleton<SoundManager>.Instance.playSfx("FX_Rain", true);     
    }
    #endregion

    /// <summary>
    /// This method is just for backup.
    /// If the game is going to be closed the number of the current match will be saved (currentMatchIndex property).
    /// </summary>
    private void HandleBackups()
    {       
        // Saves the running tournament or league under "backup" when a match scene starts. Other
        // modes save nothing.
        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
            CompetitionManager.Instance.CurrentTournament.Save("backup");
        } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
            CompetitionManager.Instance.CurrentLeague.Save("backup");
        }
    }

	void Start ()
    {
        // Recording starts at scene start. It is paused and resumed with the pause menu and
        // stopped in MatchEnded or when the retry popup opens.
        SingletonEngagementManager.Instance.EveryplayStartRecording();
        HandleBackups();
        // Starts the crowd music and the first ambience clip. PlayAmbienceSound then keeps
        // rescheduling itself until StopSounds cancels it.
        PlayCrowdSound();
        PlayAmbienceSound();

        // The HUD has to be in the scene. Most methods below call it without a null check.
        gameHud = (GameHud)FindObjectOfType(typeof(GameHud));
        if (!gameHud) {
            Debug.LogError("[Singleton] Game Hud not found. Add the component GameHud to a GameObject in the scene.");
        } 

        // Shows the inspector value of timeLeft before the clock starts.
        gameHud.UpdateTimer((timeLeft)+"''");
        gameState = Game.Running;
        matchState = Match.Starting;

        // Captured before any tick so the timer ring drains over the full period.
        originalTimeLeft = timeLeft;
        // The ball, both players and the power-up button are found by tag. Each must exist when
        // the scene starts.
        ball = GameObject.FindGameObjectWithTag("Ball");
        ballController = ball.GetComponent<BallController>();
        ballRigidbody = ball.GetComponent<Rigidbody2D>();

        //find players
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        cpuPlayerAI = enemy.GetComponent<AI>();
        playerUserController = player.GetComponent<PlayerController>();

        //set sides
		if (cpuPlayerAI.playerPosition == GameManager.SidePositions.Left) 
		{
			leftPlayer = enemy;
			cpuPosition = "left";
			rightPlayer = player;
		} 
		else 
		{
			leftPlayer = player;
			rightPlayer = enemy;
			cpuPosition = "right";
		}

        // Spawn positions recorded for ResetGame.
        leftPlayerPosition = leftPlayer.transform.position;
        rightPlayerPosition = rightPlayer.transform.position;

        powerUpButtonInput = GameObject.FindGameObjectWithTag("PowerUp Button").GetComponent<PlayerInput>();

        // These three effects are looked up by name here, so inspector values for them are
        // replaced.
        goalParticles = GameObject.Find("ParticleGoal").GetComponent<ParticleSystem>();
        suddenDeathParticles = GameObject.Find("ParticleSuddenDeath").GetComponent<ParticleSystem>();
        foulParticles = GameObject.Find("ParticleFoul").GetComponent<ParticleSystem>();

        string device = SystemInfo.deviceModel;

        //We load the match environment particles only if visual effects are supported.
		if (visualEffectsSupported) {
            // The flash and flag managers run after 0.5 s while matchState is still Starting, so
            // their starting branches choose the target counts.
            LoadEnvironmentParticles();
            Invoke("ManageFlashes", 0.5f);
            Invoke("ManageFlags", 0.5f);
        }          

        // Hooks the gamepad change event and syncs the on-screen controls with the current
        // connection state.
        InitGamepadControllers();
	}

	/// <summary>
	/// Called by Invoke 2 s after the start whistle. It makes the ball dynamic and moves the match
	/// to Playing, and on the next frame Run calls MatchDidStart.
	/// </summary>
	public void StartTheMatch()
	{
        matchEnded = false;
		matchState = Match.Playing;
		// The ball stays still under a kinematic body until this point, so physics takes over only
		// after the whistle.
		ballRigidbody.isKinematic = false;

        if (visualEffectsSupported) {
            // Called right after the state becomes Playing, so the flag ramp-up branch runs at
            // once.
            ManageFlashes();
            ManageFlags();
        }
		SingletonEngagementManager.Instance.EveryplayCreateThumbnail();
		Singleton<SingletonAnalyticsManager>.Instance.DesignStartGame();
        Singleton<SingletonAnalyticsManager>.Instance.ProgressionStartMatch();
	}

	/// <summary>
	/// Plays the pause overlay tween forward when the argument is false and backward when it is
	/// true, and records in pauseLoaded whether the overlay is now shown.
	/// </summary>
	public void LoadPause(bool loaded)
	{
        if (!loaded) {
            gameHud.PauseAlphaTween();
            loaded = true;
            pauseLoaded = true;
        } else {
            gameHud.PauseAlphaTweenReverse();
            loaded = false;
            pauseLoaded = false;
        }
    }

	/// <summary>
	/// First press while Running switches to Paused; on the next frame, Update's Paused branch
	/// calls PauseWillLoad to stop time and show the overlay. A press while Paused with the overlay
	/// shown plays it backward, and PauseTweenAlphaEnded then resumes.
	/// </summary>
	public void PauseButtonPressed()
	{
        Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");

		if (gameState == Game.Running) {
			gameState = Game.Paused;
			SingletonEngagementManager.Instance.EveryplayPauseRecording();
            FindObjectOfType<Blur>().enabled = true;
		} else if (gameState == Game.Paused && pauseLoaded) {
			gameHud.PauseAlphaTweenReverse();
			pauseLoaded = false;	
		}
	}

	/// <summary>
	/// Called when the pause tween ends. Only the reverse run, with pauseLoaded false, resumes
	/// play: it hides the menu, restores timeScale, resumes recording and clears pauseStarted so
	/// the next pause can start.
	/// </summary>
	public void PauseTweenAlphaEnded()
	{  
		if (pauseLoaded)
			Debug.Log("[GAMEMANAGER] - Pause tween alpha ended with pauseLoadad set to true: "+gameState);
		else 
		{
			Debug.Log("[GAMEMANAGER] - Pause tween alpha ended with pauseLoadad set to false: "+gameState);
			gameHud.pauseMenu.SetActive(false);
			Time.timeScale = 1;
			gameState = Game.Running;
			SingletonEngagementManager.Instance.EveryplayResumeRecording();
			pauseStarted=false;
		}
    }

    /// <summary>
    /// Run method, call the timer.
    /// </summary>
	private void Run()
	{
        // Time can still be stopped after a freeze or pause. Any live match state forces normal
        // speed back on the next running frame.
        if (Time.timeScale != 1) {
            if (matchState == Match.Playing || matchState == Match.PowerUp || matchState == Match.SuddenDeath || matchState == Match.Foul || matchState == Match.Goal) 
            {
                Time.timeScale = 1;
            }
        }

		// Match.PowerUp lasts only while either side's power-up is still active.
		if (matchState == Match.PowerUp && userPowerUpState == PowerUpStates.Ended && cpuPowerUpState == PowerUpStates.Ended) {
			matchState = Match.Playing;
        }         

        // A tie at zero time moves the match into sudden death once, but not during a goal or
        // power-up. Timer handles the goal case through suddenDeathWhenGoal.
        if (ActivateSuddenDeath() && !suddedDeathLoaded && matchState != Match.Goal && matchState != Match.PowerUp) matchState = Match.SuddenDeath;

		// MatchWillStart runs every frame while Starting. Its whistle guard makes the start
		// sequence happen only once.
		if (matchState == Match.Starting) {
			MatchWillStart();
		} else if (matchState == Match.Playing && previousMatchState == Match.Starting) {
			MatchDidStart();
		}

		// Runs on the first running frame after a team-challenge MatchEnded set gameOverLoaded. It
		// plays the game-over tween and sends the match back to Starting.
		if (gameOverLoaded) {
			gameHud.GameOverScaleTween();
			gameOverLoaded = false;
            matchState = Match.Starting;
        } else if (matchState == Match.Playing || matchState == Match.Goal || matchState == Match.Foul || matchState == Match.PowerUp || matchState == Match.SuddenDeath) {
			Timer();
		} 
	}

	/// <summary>
	/// Called once from Timer when sudden death first begins. It shows the sudden-death particles
	/// and banner.
	/// </summary>
	private void SuddenDeathDidStart()
	{
        suddenDeathParticles.Play();
        gameHud.SuddenDeathPositionTween();
	}
	
	/// <summary>
	/// Hides the tutorial and puts both players into their starting state as play begins.
	/// </summary>
	private void MatchDidStart()
	{               
		Singleton<SingletonTutorial>.Instance.ShowTutorial(false);
		playerUserController.ResetPlayer();
		cpuPlayerAI.ResetPlayer();
	}

	private void MatchWillStart()
	{
		if (Time.timeScale != 1) Time.timeScale = 1;
		// Clears the Blackboard's final scores to 0–0 and the per-match challenge tracking before
		// kick-off.
		Singleton<Blackboard>.Instance.FinalScores(0, 0);
		ChallengeManager.Instance.ResetControlAttributes();
        PlayStartWhisleAndStartTheMatch();
    }

    /// <summary>
    /// This method is in charge of consuming the time (playing) and checking for possible fouls. In addiction it calls the method UpdateWeather() to keep the weather updated.
    /// </summary>
    private void Timer()
	{
        // Particle counts are updated every live frame, before the clock logic below.
        if (visualEffectsSupported) {
            ManageFlashes();
            ManageFlags();
        }

		// In sudden death the clock and ring stop, because the method returns before elapsedTime
		// grows. CheckFoul then runs every frame, so the foul counter counts frames instead of
		// seconds.
		if (matchState == Match.SuddenDeath) {
			if (!suddedDeathLoaded) {
				suddedDeathLoaded = true;
				SuddenDeathDidStart();
            }
            CheckFoul();
            return;
		} 
        else if (matchState == Match.Playing && userPowerUpState == PowerUpStates.Ended && cpuPowerUpState == PowerUpStates.Ended && SingletonEngagementManager.Instance.thumbnailProcessStart) 
		{
            // Clears the engagement manager's thumbnail flag on the first plain Playing frame with
            // no power-up active.
            Debug.Log("[GAMEMANAGER] - Thumbnail process ended.");
			SingletonEngagementManager.Instance.thumbnailProcessStart = false;
        }

		// The ring drains continuously, including during Goal, Foul and PowerUp states, while the
		// number on the HUD changes once per tick.
		elapsedTime += Time.deltaTime;
		greenLineTimeCounter.fillAmount -= (Time.deltaTime / originalTimeLeft);

		// A tick happens once more than a second has gathered. elapsedTime then resets to 0 and
		// drops the excess, so each tick takes slightly more than one second of frames.
		if (elapsedTime > 1) {
			// At zero, a tie in a knockout mode goes to sudden death, or is deferred while a goal
			// celebration runs. Any other result ends the game.
			if (timeLeft == 0) {
				if (ActivateSuddenDeath()) {
					if (matchState != Match.Goal && matchState != Match.PowerUp) {
						matchState = Match.SuddenDeath;
					} else if (matchState == Match.Goal) {
						// The goal in progress will be followed by sudden death. KickOff and
						// GoalTweenDidDisapear read this flag.
						suddenDeathWhenGoal = true;
					}
				} else {
					// Update's Over branch then decides between the retry offer and End.
					gameState = Game.Over;
				}
			} else {
				timeLeft--;
				gameHud.UpdateTimer(timeLeft + "''");
				// Fouls and weather are checked once per tick during normal play.
				CheckFoul();

                if (visualEffectsSupported) {
                    UpdateWeather();
                }

				// The HUD timer color is refreshed on every tick below 10 seconds.
				if (timeLeft < 10) {
					gameHud.UpdateTimerColor();
				}
				else if (timeLeft == 20) {
					// The internet check starts once, on the tick where 20 seconds remain.
					Singleton<SingletonInternetManager>.Instance.CheckInternetConnectionAsync();
				}
			}
			elapsedTime = 0;
		}
	}

	/// <summary>
	/// Reached from Update when the user is losing in a competitive mode. The popup state freezes
	/// Update's dispatch until the popup resolves.
	/// </summary>
	private void InjuryTimeOption()
	{
        PlayStopWhisle();
		gameState = Game.InjuryVideoPopup;
        retryVideoShown = true;
		// The retry popup opens 3 s later. It also stops recording.
		Invoke("ShowRetryVideoPopup", 3);	// Wait until the goals disappear
	}

	/// <summary>
	/// Pays for a retry with 2 gems. The HUD countdown is paused first so it cannot expire during
	/// the purchase flow.
	/// </summary>
	public void WasteGemsToRetry()
	{
		Debug.Log("[GAMEMANAGER] - Wasting gems to retry...");
		gameHud.PauseCountdown();

		//In case the user press many times the button
		if (!Singleton<SingletonInAppManager>.Instance.Purchasing) {
			// With enough gems, it adds a try for the current mode: League and Tournament tries
			// are stored in player prefs, while Survival only counts in memory.
			if (2 <= Singleton<Blackboard>.Instance.gems) {
				if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League ) {
					SingletonVideoAdsManager.Instance.currentTriesForThisMatchLeague++;
					EncryptedPlayerPrefs.SetInt("Tries.League", SingletonVideoAdsManager.Instance.currentTriesForThisMatchLeague);    
				} else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament ) {
					SingletonVideoAdsManager.Instance.currentTriesForThisMatchTournament++;
					EncryptedPlayerPrefs.SetInt("Tries.Tournament", SingletonVideoAdsManager.Instance.currentTriesForThisMatchTournament);
				} else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival ) {
					SingletonVideoAdsManager.Instance.currentTriesForThisMatchSurvival++;
				}
				
				// The gem balance is lowered and saved at once through UpdatePlayerInformation,
				// which also refreshes the popup's information panel.
				Singleton<Blackboard>.Instance.gems -= 2;
                UpdatePlayerInformation();
                Singleton<SingletonAnalyticsManager>.Instance.ResourceUseGemsToRetry(SingletonAnalyticsManager.resourceCurrency.premiumCurrency, 2f);
                Singleton<SoundManager>.Instance.playSfx("FX_Menu_Gems");

                // Continues through the same HUD path as a watched video, so a paid retry and an
                // ad retry behave the same from here.
                gameHud.DidWatchVideo();
			} else {
				// With fewer than 2 gems, the player is offered a gem pack instead.
				SuggestTheNextInApp();
			}
		}
	}

	private void SuggestTheNextInApp()
	{
		// Asks the in-app manager for a gem product that covers the 2 gems needed, then fills the
		// placeholders in the localized offer text with the needed count, the units offered and
		// the price.
		Singleton<SingletonInAppManager>.Instance.SuggestedIAP = Singleton<SingletonInAppManager>.Instance.FindIAP(Currency.Gems, 2);
		IAPCurrency iap = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(Singleton<SingletonInAppManager>.Instance.SuggestedIAP) as IAPCurrency;
		string text = Localization.Get("GEMSIAPOFFERED");
		text = text.Replace("GEMSNEEDED", 2.ToString());
		text = text.Replace("GEMSOFFERED", iap.TotalUnits.ToString()); 
		text = text.Replace("PRICE", iap.Price.ToString());
		gameHud.ShowPurchaseYesNo(text);
	}
    
    /// <summary>
    /// Clamps the user level to at least 1 and writes the level, encrypted coins and gems, and the
    /// selected league and cup to encrypted prefs, then saves them.
    /// </summary>
    public void UpdatePlayerInformation()
    {
        bool didUpgradeLevel = false;
        
        // Check if the player upgraded his level
        if (Singleton<Blackboard>.Instance.userLevel > EncryptedPlayerPrefs.GetInt("Settings.User.Level", 1)) {
            didUpgradeLevel = true;
        }
        
        // The level can't be lower than 1
        if (Singleton<Blackboard>.Instance.userLevel < 1) {
            Singleton<Blackboard>.Instance.userLevel = 1;
        }
        
        EncryptedPlayerPrefs.SetInt("Settings.User.Level", Singleton<Blackboard>.Instance.userLevel);    
        EncryptedPlayerPrefs.SetString("Settings.Coins", Singleton<Blackboard>.Instance.Encrypt(Singleton<Blackboard>.Instance.coins));
        EncryptedPlayerPrefs.SetString("Settings.Gems", Singleton<Blackboard>.Instance.Encrypt(Singleton<Blackboard>.Instance.gems));
        EncryptedPlayerPrefs.SetInt("Competition.League", Singleton<Blackboard>.Instance.selectedLeague);
        EncryptedPlayerPrefs.SetInt("Competition.Cup", Singleton<Blackboard>.Instance.selectedTournament);       
        EncryptedPlayerPrefs.Save();
        
        // Refreshes the information panel inside the retry popup so the new gem count shows at
        // once.
        gameHud.retryVideoMenu.transform.FindChild("Information Panel").GetComponent<InformationPanel>().RefreshInformation();
    }

	/// <summary>
	/// Invoked 3 s after InjuryTimeOption. It stops recording and shows the retry popup.
	/// </summary>
	private void ShowRetryVideoPopup()
    {
        SingletonEngagementManager.Instance.EveryplayStopRecording();
		gameHud.ShowRetyVideoPopup();
	}

	/// <summary>
	/// Ad events for other zones are ignored. For the match zone, load failures and errors show an
	/// unavailable message, a cancel counts as an aborted video, and both Watched and
	/// ReachedLimitsPerDay grant the retry through DidWatchVideo.
	/// </summary>
	private void VideoAdsStateChanged(SingletonVideoAdsState state, VideoRequestZone requestZone)
	{
        if (requestZone != VideoRequestZone.Match) {
            return;
        }

        Debug.Log("[ADSTATE] - " + state);
		switch(state)
		{
			case SingletonVideoAdsState.NotLoaded:
				gameHud.UnableToPresentVideo();
			break;
			
			case SingletonVideoAdsState.Error:
				gameHud.UnableToPresentVideo();
			break;

			case SingletonVideoAdsState.CancelledByUser:
				gameHud.DidAbortVideo();
			break;

			case SingletonVideoAdsState.Watched:
				gameHud.DidWatchVideo();
			break;
            
            case SingletonVideoAdsState.ReachedLimitsPerDay:
                gameHud.DidWatchVideo();
            break;

			default:
			break;
		}
	}

    /// <summary>
    /// Starts the injury time.
    /// </summary>
    public void StartInjuryTime()
    {
        // Injury time keeps the current score and plays a fresh 30-second period. originalTimeLeft
        // is set to 30 so the ring drains over those 30 seconds.
        timeLeft = injuryTimeLength;
        originalTimeLeft = injuryTimeLength;
        gameHud.UpdateTimer(timeLeft + "''");
        greenLineTimeCounter.fillAmount = 1;
        playerUserController.ResetFinalAnimation();
        cpuPlayerAI.ResetFinalAnimation();
        // gameState is still InjuryVideoPopup here, so KickOff centers the ball with no goal side
        // and makes it dynamic.
        KickOff();
        // Resume recording in Ever Play
        SingletonEngagementManager.Instance.EveryplayResumeRecording();
        matchState = Match.Playing;
        gameState = Game.Running;
    }

    /// <summary>
    /// Restart the match resetting the time and the scores.
    /// </summary>
	public void RestartMatch()
    {
        // Full restart: the clock returns to 60 s and both scores to 0, power-up timers and end
        // animations are reset, and the stop whistle is allowed again before kick-off.
        playingStopWhisle = false;
        timeLeft = 60;
        originalTimeLeft = timeLeft;
        gameHud.UpdateTimer(timeLeft + "''");
        gameHud.UpdateTimerColorWithColor(Color.white);
        greenLineTimeCounter.fillAmount = 1;
        playerUserController.ResetPowerUpTimer();
        cpuPlayerAI.ResetPowerUpTimer();
        playerUserController.ResetFinalAnimation();
        cpuPlayerAI.ResetFinalAnimation();
        cpuScore = 0;
        userScore = 0;
        gameHud.UpdateLeftScore("0");
        gameHud.UpdateRightScore("0");       
        KickOff();

        SingletonEngagementManager.Instance.EveryplayStartRecording();
        // Setting both states last means Run resumes the live clock on the next frame.
        matchState = Match.Playing;
        gameState = Game.Running;
        matchEnded = false;
    }

    /// <summary>
    /// Dismisses the "Watch video" popup: the countdown stops and the popup hides as when it runs out,
    /// so the match ends.
    /// </summary>
    public void DismissWatchVideo()
    {
        inCountdown = false;
        gameHud.HideRetryVideoPopup();
    }

    /// <summary>
    /// End this instance of play showing the final GameOver dialog.
    /// </summary>
    private void End()
	{
        // Marks the end first so Update does not call End again while waiting for MatchEnded.
        matchEnded = true;
        // Tournament or league results are simulated before MatchEnded runs.
        SimulateCompetitionIfNeeded();
        PlayStopWhisle();

        // Invoke runs on scaled time, so time must be running for the delayed MatchEnded to fire.
        if (Time.timeScale == 0) Time.timeScale = 1;

        // MatchEnded runs 3 s later, which leaves time for the whistle.
        Invoke("MatchEnded", 3);
    }
    
    private void PauseWillLoad()
    {
		// pauseStarted is set on the first paused frame and cleared in PauseTweenAlphaEnded. Because
		// of this, timeScale is set to 0 and the pause tween starts only once per pause.
		if (pauseStarted) 
		{
			return;
		}
		pauseStarted=true;
        if (Time.timeScale != 0) Time.timeScale = 0;
        if (!pauseLoaded) {			
			gameHud.PauseAlphaTween();
            pauseLoaded = true;
        }
    }
    
    /// <summary>
    /// Frozen the specified seconds in state frozen to avoid others conditions during the time established.
    /// </summary>
    private void Frozen()
    {
        // Time stays stopped for the whole freeze. The Pause coroutine ends the freeze on real
        // time, and Run restores normal speed.
        if (Time.timeScale != 0) Time.timeScale = 0;
        // A power-up still executing when a freeze happens is ended, so the freeze marks a clean
        // boundary between power-ups.
        if (userPowerUpState == PowerUpStates.Executing) userPowerUpState = PowerUpStates.Ended;
		if (cpuPowerUpState == PowerUpStates.Executing) cpuPowerUpState = PowerUpStates.Ended;
    }

	private void Update()
	{
		// Only one branch runs per frame, chosen by gameState. InjuryVideoPopup and any other
		// state skip straight to the previousMatchState update.
		if (gameState == Game.Running) {
			Run();
		} else if (gameState == Game.Over) {
			// A positive value means the CPU is ahead. For example, 1–3 gives 2.
			int scoreDifference = (int)cpuScore - (int)userScore;
			// The retry offer is made once per game, only to a user who is losing outside Friendly
			// and TeamChallenge and who did not leave by the exit button. Every other case ends
			// the game.
			if (Singleton<Blackboard>.Instance.gameMode != Blackboard.GameMode.Friendly 
                && Singleton<Blackboard>.Instance.gameMode != Blackboard.GameMode.TeamChallenge 
                && !exitByButton && scoreDifference > 0	&& !retryVideoShown) {
                InjuryTimeOption();
			} else if (!matchEnded) {
				End();
			}
		} else if (gameState == Game.Paused) {
			PauseWillLoad();
		} else if (gameState == Game.Frozen) {
			Frozen();
		}

		// Recorded after all logic so that Run sees the previous frame's state on the next frame.
		previousMatchState = matchState;
	}

	#region ManageAchievements
    
    /// <summary>
    /// There are four achievements:
    /// The first refers to ending the first league and the second one to ending the first cup.
    /// 1) Promote to the 3rd, 2nd or 1st level (national, international or spanish league). If the badge is active then the player ended this league.
    /// 2) Win the champions, UEFA or Mexico cup. If the badge is green then the player won this cup.
    /// +++ The other achievements are related to the first goal and the first match played.
    /// </summary>
    private void ManageAchievements()
    {
        // The cup or league achievement is unlocked at most once, guarded by its Blackboard value
        // and stored in encrypted prefs.
        switch (Singleton<Blackboard>.Instance.gameMode) {
            case Blackboard.GameMode.Tournament:
                // First CUP
                if (Singleton<Blackboard>.Instance.AchievementFirstCupValue == 0) {
                    SocialGamingFactory.Build(false).UnlockAchievement("firstCup");
                    Singleton<Blackboard>.Instance.AchievementFirstCupValue = 1;
                    EncryptedPlayerPrefs.SetInt("firstCup", Singleton<Blackboard>.Instance.AchievementFirstCupValue);
                }
                break;
            case Blackboard.GameMode.League:
                // First LEAGUE
                if (Singleton<Blackboard>.Instance.AchievementFirstLeagueValue == 0) {                
                    SocialGamingFactory.Build(false).UnlockAchievement("firstLeague");
                    Singleton<Blackboard>.Instance.AchievementFirstLeagueValue = 1;
                    EncryptedPlayerPrefs.SetInt("firstLeague", Singleton<Blackboard>.Instance.AchievementFirstLeagueValue);
                }
                break;
        }
        // The first-match achievement is checked at the end of any match type, whatever the mode.
        if (Singleton<Blackboard>.Instance.AchievementFirstMatchValue == 0) {
            SocialGamingFactory.Build(false).UnlockAchievement("firstMatch");
            Singleton<Blackboard>.Instance.AchievementFirstMatchValue = 1;
            EncryptedPlayerPrefs.SetInt("firstMatch", Singleton<Blackboard>.Instance.AchievementFirstMatchValue);
        }
    }

	#endregion

    /// <summary>
    /// If one player is hitting other during the timeToMakeFoul seconds then the referee detect that like a foul...
    /// </summary>
    private void CheckFoul()
    {
        // A foul needs the players closer than 0.75 units and with the right-side player's x left
        // of the left-side player's x, meaning they have crossed.
        if (ThePlayersCanMakeFoul() && (rightPlayer.transform.position.x < leftPlayer.transform.position.x || leftPlayer.transform.position.x > rightPlayer.transform.position.x)) {
            // The counter climbs once per check until it reaches timeToMakeFoul. The next crossed
            // check then raises the foul.
            if (foulTimeCounter < timeToMakeFoul) {
                foulTimeCounter++;
            } else {
                FoulDetected();
            }
        } else {
            // Any check where the players are apart or uncrossed resets the count, so only
            // unbroken runs lead to a foul.
            if (foulTimeCounter != 0) {
                foulTimeCounter = 0;
            }
        }
    }
    
    /// <summary>
    /// For starting the secuence of a foul detection.
    /// </summary>
    private void FoulDetected()
    {
        // Foul is a live state, so the clock keeps running while the foul banner plays.
        matchState = Match.Foul; 
		foulParticles.Play();
		gameHud.FoulPositionTween();
		// The foul banner starts hiding after 0.75 s. FoulTweenDidDisappear then kicks off again.
		Invoke("HideFoulTween", 0.75f);
        // Clears the counter so the next foul needs a new unbroken run.
        foulTimeCounter = 0;
		Singleton<SoundManager>.Instance.playSfx("FX_Whisle_Start");
		Singleton<SoundManager>.Instance.playSfx("FX_Goal_en_contra");
		rightPlayerInsideTheLeftGoal = false;
		leftPlayerInsideTheRightGoal = false; 
    }

    /// <summary>
    /// To determinate if both players are closes enought to potentially make a foul: 0.75f
    /// </summary>
    /// <returns><c>true</c>, if the players can make foul, <c>false</c> otherwise.</returns>
    private bool ThePlayersCanMakeFoul()
    {
        // Only the horizontal distance counts. For example, x values 1.2 and 1.8 are 0.6 apart,
        // which is close enough.
        return Mathf.Abs(rightPlayer.transform.position.x - leftPlayer.transform.position.x) < 0.75f ? true : false;
    }

    /// <summary>
    /// Match result are Win/Lose/Tie.
    /// </summary>
	public void MatchEnded()
    {
		// Stats, leaderboards and analytics are posted only while time is running. End sets
		// timeScale to 1 before invoking this.
		if (Time.timeScale != 0) 
		{
			SingletonEngagementManager.Instance.EveryplayStopRecording();
  		    Singleton<Blackboard>.Instance.FinalScores(userScore, cpuScore);
            Singleton<SingletonAnalyticsManager>.Instance.ResourceMatchEndedGoals((int)userScore,(int)cpuScore); 

            Debug.Log("Challenge: " + ChallengeManager.Instance.OnlyGoalsInRivalFieldInMatch);

            Singleton<SingletonLeaderboardManager>.Instance.postGoalsScoredIncreasingByNumber((int)userScore);
            Singleton<SingletonLeaderboardManager>.Instance.postMatchedIncreasingByOne();
            Singleton<SingletonAnalyticsManager>.Instance.CustomDimensionCheckPlayerSkillToSend(Singleton<Blackboard>.Instance.currentMatchesPlayed, Singleton<Blackboard>.Instance.GetPlayerTotalSkillUpgrades());
            // A positive value means the user won. Progression analytics are sent for Friendly
            // matches, and in other modes only for a tie or a win.
            int scoreDifference = (int)userScore - (int)cpuScore;
            // Elapsed seconds are measured against 60. For example, timeLeft 0 reports 60 and
            // timeLeft 12 reports 48.
            Singleton<SingletonAnalyticsManager>.Instance.DesignEndGame((60 - timeLeft), scoreDifference);

            if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly)
            {
                Singleton<SingletonAnalyticsManager>.Instance.ProgressionEndFriendlyMatch(scoreDifference);
            }
            else if (scoreDifference >= 0)  //TIE or WIN
            {
                Singleton<SingletonAnalyticsManager>.Instance.ProgressionEndNonFriendlyMatch(scoreDifference);
            }
            if(userScore > cpuScore) Singleton<SingletonLeaderboardManager>.Instance.postWonMatchedIncreasingByOne();
		}

        // Does nothing while a goal celebration is in progress, and does nothing again after the
        // results have been handled once.
        if (!gameOverLoaded && matchState != Match.Goal) {
	        Instance.gameState = GameManager.Game.Over;
	        Singleton<Blackboard>.Instance.sceneToLoad = Blackboard.Scene.Menu;   

	        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
	        } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament 
	                   && CompetitionManager.Instance.CurrentTournament != null 
	                   && CompetitionManager.Instance.CurrentTournament.Groups.Count > 0) {
		        for (int i = 0; i < CompetitionManager.Instance.CurrentTournament.Groups.Count; i++) {
		            League group = CompetitionManager.Instance.CurrentTournament.Groups[i];
		            if (group.Teams.Contains(CompetitionManager.Instance.CurrentTournament.PlayerTeam)) {
		                break;
		            }
		        }
			}

			if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) 
			{
				// A team-challenge win only counts while fewer matches than the maximum have been
				// played.
				if (userScore > cpuScore &&	Singleton<Blackboard>.Instance.challengeMatchesPlayed < Singleton<Blackboard>.Instance.challengeMaxMatchesToWin) 
				{
					Singleton<Blackboard>.Instance.matchPlayed = true;
					CheckChallenges();
					ManageAchievements();
					StopSounds();
					
					gameOverLoaded = true;
					
					// The result goes into the slot for the match just played, before the played
					// count moves on.
					if (Singleton<Blackboard>.Instance.challengeMatchesPlayed == 0) {
						Singleton<Blackboard>.Instance.challengeMatch1PlayerScore = (int)userScore;
						Singleton<Blackboard>.Instance.challengeMatch1CpuScore = (int)cpuScore;
					}
					else if (Singleton<Blackboard>.Instance.challengeMatchesPlayed == 1) {
						Singleton<Blackboard>.Instance.challengeMatch2PlayerScore = (int)userScore;
						Singleton<Blackboard>.Instance.challengeMatch2CpuScore = (int)cpuScore;
					}
					
					Singleton<Blackboard>.Instance.challengeMatchesPlayed++;
					
					Message m = new Message();				
					m.Type = Message.MessageType.TeamChallengeResult;
					m.param1 = Localization.Localize("YOUWIN"); //"You win!";
					// Shows progress as played/maximum. For example, after the first win it shows
					// "1/" followed by the maximum.
					m.param2 = Singleton<Blackboard>.Instance.challengeMatchesPlayed.ToString() + "/" + Singleton<Blackboard>.Instance.challengeMaxMatchesToWin.ToString();
					
					// The second recorded win completes the challenge. After the first win, the
					// CPU for the next match is set to the user level plus 2.
					if (Singleton<Blackboard>.Instance.challengeMatchesPlayed == 2) {
						m.param3 = Localization.Localize("CHALLENGE_COMPLETED"); //"Challenge completed";
						Singleton<Blackboard>.Instance.teamChallengeWon = true;
					} else {
						m.param3 = Localization.Localize("CHALLENGE_POPUP_DESCRIPTION"); //"Challenge pending";
						cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.userLevel + 2);
					}

					Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNowWithDelay(m,0.3f);					
				}
				else if (userScore < cpuScore) {
					Singleton<Blackboard>.Instance.matchPlayed = true;
					CheckChallenges();
					ManageAchievements();
					StopSounds();
					
					gameOverLoaded = true;
					
					if (Singleton<Blackboard>.Instance.challengeMatchesPlayed == 0) {
						Singleton<Blackboard>.Instance.challengeMatch1PlayerScore = (int)userScore;
						Singleton<Blackboard>.Instance.challengeMatch1CpuScore = (int)cpuScore;
					} else if (Singleton<Blackboard>.Instance.challengeMatchesPlayed == 1) {
						Singleton<Blackboard>.Instance.challengeMatch2PlayerScore = (int)userScore;
						Singleton<Blackboard>.Instance.challengeMatch2CpuScore = (int)cpuScore;
					}
					
					Singleton<Blackboard>.Instance.challengeMatchesPlayed++;
					
					if (!exitByButton) {
						Message m = new Message();
						
						m.Type = Message.MessageType.TeamChallengeLost;
						m.param1 = Localization.Localize("YOULOSE"); //"You lose!";
						m.param2 = Singleton<Blackboard>.Instance.challengeMatchesPlayed.ToString() + "/" + Singleton<Blackboard>.Instance.challengeMaxMatchesToWin.ToString();
						m.param3 = Localization.Localize("CHALLENGE_FAILED"); //"Challenge failed";
						
						Singleton<SingletonMessagesCenter>.Instance.EnqueueAndShowNowWithDelay(m,0.3f);
					}    
				}
			}
			else
			{
				Singleton<Blackboard>.Instance.selectedStadiumSprite = null;
				Resources.UnloadAsset(Singleton<Blackboard>.Instance.selectedStadiumSprite);
				
				// Outside team challenges, this match scene is left. The handlers are unhooked
				// before the loader scene loads.
				SingletonVideoAdsManager.Instance.SingletonManagerStateChanged -= VideoAdsStateChanged;
				if (SingletonGamePadController.Instance != null )
					SingletonGamePadController.Instance.SingletonGamePadControllerChanged -= ToggleGamePadCheckboxClicked;

				Singleton<Blackboard>.Instance.matchPlayed = true;
				CheckChallenges();
				ManageAchievements();
				StopSounds();

				// The level load comes after the challenge and achievement checks, because those
				// still read the current scores and players.
				Application.LoadLevel("Loader Scene");
				gameOverLoaded = true;
			}
        }
    }
    
    /// <summary>
    /// Pause the game during some seconds.
    /// </summary>
    /// <returns>The pause.</returns>
    public IEnumerator Pause()
    {
        // Freezes the match for maxTimeTheGameCanBeFrozen seconds of real time. Real time is used
        // because Frozen stops timeScale, so scaled waits would never finish.
        gameState = Game.Frozen;
        float pauseEndTime = Time.realtimeSinceStartup + maxTimeTheGameCanBeFrozen;
        while (Time.realtimeSinceStartup < pauseEndTime) {
            yield return 0;
        }
        gameState = Game.Running;
        // When the freeze ends, any side still waiting in Starting has its power-up launched.
        if (userPowerUpState == PowerUpStates.Starting) playerUserController.StartThePowerUp();
        if (cpuPowerUpState == PowerUpStates.Starting) cpuPlayerAI.StartThePowerUp();
    }

    /// <summary>
    /// Returns both players to their spawn positions with zero velocity, restores the period clock,
    /// and clears the scores. The ball is not touched.
    /// </summary>
    public void ResetGame()
    {
        rightPlayer.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        rightPlayer.transform.position = rightPlayerPosition;
        leftPlayer.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        leftPlayer.transform.position = leftPlayerPosition;
        timeLeft = originalTimeLeft;
        gameHud.UpdateTimer(timeLeft + "''");
        elapsedTime = 0;
        gameState = Game.Running;
        ResetScores();
    }

    public void TurnOnThePowerUpButtonParticles()
    {
        // Setting the flag on the power-up button's input is what this method uses to turn its
        // particles on.
        if (!powerUpButtonInput.powerUpAllowed) powerUpButtonInput.powerUpAllowed = true;
    }

    public void TurnOffThePowerUpButtonParticles()
    {
        if (powerUpButtonInput.powerUpAllowed) powerUpButtonInput.powerUpAllowed = false;
    }

    /// <summary>
    /// Returns the side recorded by LastGoalSide. KickOff uses it after a normal goal.
    /// </summary>
    public GoalController.GoalSides LastGoalSideWasIn()
    {
        return goalSide;
    }

    public void LastGoalSide(GoalController.GoalSides lastGoalSide)
    {
        goalSide = lastGoalSide;
    }

    /// <summary> Updates the challenges completed if its challenge match.
    /// Calls the Team object function with the data to check if the challenge was completed.
    /// </summary>
    public void CheckChallenges()
    {
        // Challenges are only evaluated when the user won. This also keeps the unsigned userScore
        // − cpuScore below from going negative.
        if (userScore <= cpuScore) {
            return;
        }

        Team cpuTeam = CompetitionManager.Instance.GetTeamWithID(cpuPlayerAI.playersTeam);
        // Challenges belong to the CPU team. A null list means that team has none.
        List<Challenge> challenges = ChallengeManager.Instance.GetChallengesForTeam(cpuTeam);
        if (challenges == null) {
            Debug.Log("There's no challenges for this team.");
            return;
        }

        bool showMessageChallenge = false;
        int completedChallenges = 0;

        // Already completed challenges are only counted. Each open one is tested against this
        // match.
        foreach (Challenge challenge in challenges) {
            if (challenge.Completed) {
                completedChallenges++;
                continue;
            }
            switch (challenge.Type) {
                case ChallengeType.Type1_GoalsAgainst:
                    // Type1 is met by a clean sheet.
                    if (cpuScore == 0) {
                        challenge.Completed = true;
                    }
                    break;
                case ChallengeType.Type2_WithoutPU:
                    if (!ChallengeManager.Instance.PowerUpUsedInMatch) {
                        challenge.Completed = true;
                    }
                    break;
                case ChallengeType.Type3_MoreThanXGoals:
                    // Type3 is met when the user scores at least challenge.Goals. For example, a
                    // 4–2 win meets a target of 4.
                    if (userScore >= challenge.Goals) {
                        challenge.Completed = true;
                    }
                    break;
                case ChallengeType.Type4_GoalsDifference:
                    // Type4 is met by the winning margin. For example, 4–1 gives 3, which meets a
                    // target of 3 or less.
                    if ((userScore - cpuScore) >= challenge.Goals) {
                        challenge.Completed = true;
                    }
                    break;
                case ChallengeType.Type5_OnlyGoalsInRivalField:
                    if (onlyGoalsByKicking && !ChallengeManager.Instance.OnlyGoalsInRivalFieldInMatch) {
                        challenge.Completed = true;
                    }
                    break;
                case ChallengeType.Type6_WithoutSprint:
                    if (!ChallengeManager.Instance.SprintUsedInMatch) {
                        challenge.Completed = true;
                    }
                    break;
            }

            // Challenges newly met this match that have not been shown yet count toward the total
            // and trigger a message.
            if (challenge.Completed && !challenge.Showed) {
                showMessageChallenge = true;
                completedChallenges++;
            }
        }

        // The updated completion flags are saved for the team before any message is built.
        ChallengeManager.Instance.SaveChallengesForTeam(cpuTeam, challenges);

	        // Below 6 completed challenges, only a challenge notice is sent. In TeamChallenge it
	        // is held in challengesLateMessage instead of being queued.
	        if (completedChallenges < 6) {
	            if (showMessageChallenge && completedChallenges < 6) {
	                Message messageChallenge = new Message();
	                messageChallenge.Type = Message.MessageType.Challengue;
		            messageChallenge.param1 = cpuPlayerAI.playersTeam;
	                messageChallenge.param2 = Message.MessageTypeChallengue.WithWaitingTime.ToString();
	                if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) {
	                    challengesLateMessage = messageChallenge;
	                } else { 
	                    Singleton<SingletonMessagesCenter>.Instance.EnqueueMessageToShowItLater(messageChallenge);
	                }
	            }
				
	        }
	        else if (showMessageChallenge && completedChallenges == 6) {
	            int coinsReward = 400;
	            Team cpuTeamm = CompetitionManager.Instance.GetTeamWithID(cpuPlayerAI.playersTeam);
	            
	            if (cpuTeamm.GroupQuality() == Team.TeamGroup.GroupA) coinsReward = 750;                    
	            else if (cpuTeamm.GroupQuality() == Team.TeamGroup.GroupB) coinsReward = 700;
	            else if (cpuTeamm.GroupQuality() == Team.TeamGroup.GroupC) coinsReward = 650;
	            else if (cpuTeamm.GroupQuality() == Team.TeamGroup.GroupD) coinsReward = 600;
	            else if (cpuTeamm.GroupQuality() == Team.TeamGroup.GroupE) coinsReward = 550;
	            else if (cpuTeamm.GroupQuality() == Team.TeamGroup.GroupF) coinsReward = 500;
	            else if (cpuTeamm.GroupQuality() == Team.TeamGroup.GroupG) coinsReward = 450;
	            else if (cpuTeamm.GroupQuality() == Team.TeamGroup.GroupH) coinsReward = 400;   
	            
	            Message messageReward = new Message();
	            
	            messageReward.Type = Message.MessageType.DefaultReward;
	            messageReward.param1 = Localization.Get("CHALLENGES_COMPLETED");
	            messageReward.param2 = coinsReward.ToString();
	            messageReward.coinsInsteadOfGems = true;
	            if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) {
	                challengesLateMessage = messageReward;
	            } else {
	                Singleton<SingletonMessagesCenter>.Instance.EnqueueMessageToShowItLater(messageReward);
	            }
	        }
	}

	public bool ActivateSuddenDeath()
	{
		// Sudden death needs zero time and a tied score, and only applies in Survival, in a
		// tournament phase after the group stage, or in TeamChallenge.
		if (timeLeft <= 0 && cpuScore == userScore) 
		{
			if ( Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival || 
			    (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament && CompetitionManager.Instance.CurrentTournament.CurrentPhase != Phase.GroupStage) ||
                Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge) 
			{
				// Pins the clock at 0 and turns the timer red. Run calls this every frame, so the
				// HUD is refreshed each frame while the tie lasts.
				timeLeft = 0;
				gameHud.UpdateTimer(timeLeft + "''");
				gameHud.UpdateTimerColorWithColor(Color.red);
				return true;
			}
		}
		return false;
	}

    public void ScoreGoal (Players playerType)
    {
        // A goal in sudden death keeps the SuddenDeath state. In any other state the match enters
        // Goal.
        if (matchState != Match.SuddenDeath) matchState = Match.Goal;

		if (playerType == Players.CPU) 
		{
			// Audio hinchadas 
			Singleton<SoundManager>.Instance.playSfx ("FX_Goal_en_contra");

			cpuScore++;
			
			// The score label follows the CPU's side. For example, with the CPU on the left, a CPU
			// goal updates the left label and a user goal updates the right one.
			if (cpuPosition == "left") gameHud.UpdateLeftScore (cpuScore.ToString ());
			else if (cpuPosition == "right") gameHud.UpdateRightScore (cpuScore.ToString ());
		} 
		else if (playerType == Players.User) 
		{
			Singleton<SoundManager>.Instance.playSfx ("FX_Crowd_Goal");	
			Singleton<SoundManager>.Instance.playSfx ("FX_Goal");

			userScore++;

			if (cpuPosition == "left") gameHud.UpdateRightScore (userScore.ToString ());
			else if (cpuPosition == "right") gameHud.UpdateLeftScore (userScore.ToString ());
            
            // The first-goal achievement is unlocked once and the fact is stored in encrypted
            // prefs.
            int firstGoal = EncryptedPlayerPrefs.GetInt("firstGoal", 0);
            if (firstGoal == 0) {
                SocialGamingFactory.Build(false).UnlockAchievement("firstGoal");
                EncryptedPlayerPrefs.SetInt("firstGoal", 1);
            }
		} 
        // After every goal the CPU level is recomputed from the new score, then the goal effects
        // and banner play.
        ReadjustAI();
        goalParticles.Play();
        gameHud.GoalPositionTween();
    }

    /// <summary>
    /// If there is an even difference between the goals the CPU increase/decrease his level.
    /// </summary>
    void ReadjustAI()
    {
        // Only even score gaps change the CPU level. Half the gap is added to the base level when
        // the user leads and subtracted when the CPU leads, and a tie restores the base level.
        int difference;
        double value = userScore-cpuScore;
        if (Math.Abs(value) % 2 == 0) {
            if (userScore > cpuScore) {
                // For example, the user leading 4–0 gives a gap of 4, half is 2, and in Friendly
                // the CPU moves to userLevel + 2 if that is below the level list's count.
                difference = (int)(userScore - cpuScore);
                difference /= 2;

                if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly) {
                    if (Singleton<Blackboard>.Instance.userLevel + difference < Singleton<Blackboard>.Instance.userLevelsList.Count) { 
                        cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.userLevel + difference);
                    }
                } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
                    
                    // Tournament and league modes use the selected competition index as the base
                    // level and keep the result below their award list counts.
                    if (Singleton<Blackboard>.Instance.selectedTournament + difference < Singleton<Blackboard>.Instance.awardsTournamentList.Count) {
                        cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.selectedTournament + difference);
                    }
                } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
                    
                    if (Singleton<Blackboard>.Instance.selectedLeague + difference < Singleton<Blackboard>.Instance.awardsLeagueList.Count) {
                        cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.selectedLeague + difference);
                    }
                } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
                    if (Singleton<Blackboard>.Instance.userLevel + difference < Singleton<Blackboard>.Instance.userLevelsList.Count) {
                        cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.userLevel + difference);
                    }
                }
            } else if (cpuScore > userScore) {
                
                // For example, the CPU leading 3–1 gives a gap of 2, half is 1, and the CPU drops
                // one level. Friendly needs the result to stay above 0, while the other modes
                // allow 0.
                difference = (int)(cpuScore - userScore);
                difference /= 2;
                
                if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly) {
                    if (Singleton<Blackboard>.Instance.userLevel - difference > 0) {
                        cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.userLevel - difference);
                    }
                } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
                    
                    if (Singleton<Blackboard>.Instance.selectedTournament - difference >= 0) {
                        cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.selectedTournament - difference);
                    }
                } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
                    
                    if (Singleton<Blackboard>.Instance.selectedLeague - difference >= 0) {
                        cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.selectedLeague - difference);
                    }
                } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
                    if (Singleton<Blackboard>.Instance.userLevel - difference >= 0) {
                        cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.userLevel - difference);
                    }
                }
            } else if (cpuScore == userScore) {
                
                // A tied score puts the CPU back on the mode's base level, undoing earlier
                // changes.
                difference = 0;
                
                if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly) {
                    cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.userLevel + difference);
                } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
                    
                    cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.selectedTournament);
                } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
                    
                    cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.selectedLeague);
                } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival) {
                    cpuPlayerAI.AdjustTheCPUAIToTheLevel(Singleton<Blackboard>.Instance.userLevel);
                }
            }
        }
    }

    /// <summary>
    /// Zeroes both scores and both HUD labels. Unlike RestartMatch, it does not touch the clock.
    /// </summary>
    public void ResetScores()
    {
        cpuScore = 0;
        userScore = 0;
        
		gameHud.UpdateRightScore ("0");
		gameHud.UpdateLeftScore ("0");
    }        

    #region Tweens
	public void TweenDidAppear()
	{
	}

	/// <summary>
	/// Called through Invoke by name from GoalTweenDidDisapear.
	/// </summary>
	private void HideGoalTween()
	{
        gameHud.GoalHide();
	}

	private void HideFoulTween()
	{
        gameHud.FoulHide();
	}

	private void HideSuddenDeathTween()
	{
        gameHud.SuddenDeathHide();
	}

    private void ResetEmblemTweens()
    {
        gameHud.EmblemTweensReset();
    }

    private void ResetNameTweens()
    {
        gameHud.PlayerNamesTweenReset();
    }
    
    private void ResetScorePositionTweens()
    {
        gameHud.ScoreTweensReset();
    }
    
    private void ResetTeamsTweens()
    {
        gameHud.TeamsTweensReset();
    }

    private void GoalResetTween()
    {
        gameHud.GoalReset();     
	}

	/// <summary>
	/// Puts both players back at the start, then resets the ball and returns the match to Playing.
	/// </summary>
	private void KickOff()
	{   
		playerUserController.ResetPlayer();
		cpuPlayerAI.ResetPlayer();

		// After sudden death starts, after a foul or after the injury popup, the ball restarts
		// with no goal side and is made dynamic at once. After a normal goal, the last scoring
		// side decides where it restarts.
		if (matchState == Match.SuddenDeath || matchState == Match.Foul || gameState == Game.InjuryVideoPopup) {
			ballController.ResetBall(GoalController.GoalSides.None);
			ballRigidbody.isKinematic = false;
		} else {        		
			ballController.ResetBall(goalSide);
		}
		kickOffCalled = false;
        // When sudden death follows a goal, the state is left unchanged so GoalTweenDidDisapear
        // can switch it to SuddenDeath.
        if (!suddenDeathWhenGoal) matchState = Match.Playing;
	}
    #endregion

    /// <summary>
    /// When a tween disappear.
    /// </summary>
	public void TweenDidDisappear()
	{
	}

    /// <summary>
    /// When the goal tween disappear and the players and the ball is reset.
    /// </summary>
	public void GoalTweenDidDisapear()
	{
        // A goal image scaled to 0 on x means the banner is fully hidden. Until then,
        // HideGoalTween is scheduled 0.5 s later.
        if (gameHud.GoalImageScale().x == 0) {
            // A normal goal leads to a kick-off and resets all HUD tweens. If the game is over or
            // sudden death is pending, the match enters SuddenDeath instead.
            if (!suddenDeathWhenGoal && gameState != Game.Over) {
                KickOff();
                ResetEmblemTweens();
                ResetScorePositionTweens();
                ResetTeamsTweens();
                GoalResetTween();
                ResetNameTweens();
            } else {
                suddenDeathWhenGoal = true;
                matchState = Match.SuddenDeath;
            }
        } else {
            Invoke("HideGoalTween", 0.5f);
        }
	}

    /// <summary>
    /// When the foul tween disappear and the players and the ball is reset.
    /// </summary>
	public void FoulTweenDidDisappear()
	{
        // Acts on every second call. The first call only sets the flag, and the second kicks off,
        // resets the foul banner and clears the flag.
        if (foulDetected) {
            foulDetected = false;
            KickOff();
            gameHud.FoulReset();
        } else {
            foulDetected = true;
        }
	}

    /// <summary>
    /// When the sudden death tween disappear and the players and the ball is reset.
    /// </summary>
	public void SuddenDeathTweenDidDisappear()
	{
        // While the sudden-death banner is still visible, the ball is centered and held kinematic,
        // and the banner is hidden 0.5 s later. Once it is hidden, play resumes with a dynamic
        // ball and suddenDeathStarted set.
        if (gameHud.SuddenDeathImageScale().x == 0) {
            KickOff();
			ballRigidbody.isKinematic = false;
			suddenDeathStarted = true;
			gameHud.SuddenDeathReset();
        } else {
            ballController.ResetBall(GoalController.GoalSides.None);
            ballRigidbody.isKinematic = true;
            Invoke("HideSuddenDeathTween", 0.5f);
        }
	}
    #region Sounds
    /// <summary>
    /// Play the main game ambience sound, here chooses between two different ambiences.
    /// </summary>
    public void PlayCrowdSound()
    {
        System.Random r = new System.Random();
        // Next(0, 2) returns 0 or 1, so the two crowd loops are equally likely, both at volume
        // 0.8.
        int value = r.Next(0, 2);
        if (value == 0) {
			Singleton<SoundManager>.Instance.playMusic("Ambience_Crowd1",0.8f);
		} else if (value == 1) {
            Singleton<SoundManager>.Instance.playMusic("Ambience_Crowd2",0.8f);
        }
    }

    /// <summary>
    /// Play one of the ambience sounds randomly choosed.
    /// </summary>
    public void PlayAmbienceSound()
    {
        // Cancelling first makes sure only one ambience schedule is pending, even when this is
        // called directly while a repeat is queued.
        CancelInvoke("PlayAmbienceSound");
        AmbienceSounds whatSound = AmbienceSounds.None;
        System.Random r = new System.Random();

        // It's a long sound, so the same sound can play repeat times in a loop
        do {
            r = new System.Random();
            whatSound = (AmbienceSounds)r.Next(0, 5);
        } while (whatSound == currentAmbienceSound);
        
        currentAmbienceSound = whatSound;
        r = new System.Random();
        // Next excludes its upper bound, so the extra gap is 3 to 9 seconds.
        uint delay = (uint)r.Next(3, 10);
        
        if (currentAmbienceSound == AmbienceSounds.Batukada1) {
            Singleton<SoundManager>.Instance.playSfx("Ambience_Batukada1", 0.7f, false);
            // Each sound waits its own base length plus the gap before the next one is chosen. For
            // example, Batukada1 with a gap of 5 repeats after 19 s.
            Invoke("PlayAmbienceSound", 14 + delay);
        } else if (currentAmbienceSound == AmbienceSounds.Batukada2) {
            Singleton<SoundManager>.Instance.playSfx("Ambience_Batukada2", 0.7f, false);
            Invoke("PlayAmbienceSound", 19 + delay);
        } else if (currentAmbienceSound == AmbienceSounds.Carixola) {
            Singleton<SoundManager>.Instance.playSfx("Ambience_Carixola", 0.7f, false);
            Invoke("PlayAmbienceSound", 11 + delay);
        } else if (currentAmbienceSound == AmbienceSounds.Pitos) {
            Singleton<SoundManager>.Instance.playSfx("Ambience_Pitos", 0.7f, false);
            Invoke("PlayAmbienceSound", 7 + delay);
        } else if (currentAmbienceSound == AmbienceSounds.Vuvuzelas) {
            Singleton<SoundManager>.Instance.playSfx("Ambience_Vuvuzelas", 0.7f, false);
            Invoke("PlayAmbienceSound", 5 + delay);
        }
    }

    /// <summary>
    /// Plays the whisle and start the match.
    /// </summary>
    public void PlayStartWhisleAndStartTheMatch()
    {
        // The start sequence runs only once. The whistle sounds now and StartTheMatch follows 2 s
        // later.
        if (!playingStartWhisle) {
            playingStartWhisle = true;
            Singleton<SoundManager>.Instance.playSfx("FX_Whisle_Start");
            Invoke("StartTheMatch", 2);
        }
    }

    /// <summary>
    /// For some reason, in the team challenge the tournament match was simulated 2 times so every condition is unnecessary for me
    /// </summary>
    /// <returns></returns>
    private bool IsNecessaryToSimulateTheTournament()
    {

        // True only in Tournament mode, when this manager has not simulated yet and a tournament
        // exists that has not reached its Ended phase.
        return 
            Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament && 
            !tournamentSimulated && 
            (CompetitionManager.Instance.CurrentTournament != null && CompetitionManager.Instance.CurrentTournament.CurrentPhase != Phase.Ended);
    }

    private bool IsNecessaryToSimulateTheLeague()
    {
        // True only in League mode, when this manager has not simulated yet and the current stage
        // is still within the league's stages.
        return
            Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League && !leagueSimulated && CompetitionManager.Instance.CurrentLeague != null && CompetitionManager.Instance.CurrentLeague.CurrentStage < CompetitionManager.Instance.CurrentLeague.Stages.Count;
    }

    public void SimulateCompetitionIfNeeded()
    {
        
        // At most one competition is simulated per manager. The flag is set before the simulation
        // call.
        if (IsNecessaryToSimulateTheTournament()) {     

            tournamentSimulated = true;
            // The user's score is always written as the local score and the CPU's as the visitor
            // score.
            Singleton<Blackboard>.Instance.currentTournamentMatch.ScoreLocal = (int)userScore;
            Singleton<Blackboard>.Instance.currentTournamentMatch.ScoreVisitor = (int)cpuScore;
            CompetitionManager.Instance.SimulateTournament(Singleton<Blackboard>.Instance.currentTournamentMatch);
		}
        else if (IsNecessaryToSimulateTheLeague()) {
           
            leagueSimulated = true;
            Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreLocal = (int)userScore;
            Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreVisitor = (int)cpuScore;
            CompetitionManager.Instance.SimulateLeague(Singleton<Blackboard>.Instance.currentLeagueMatch);
        }
    }

    /// <summary>
    /// Plays the whisle if it's necessary (if playingStopWhisle == false).
    /// </summary>
    public void PlayStopWhisle()
    {
        // Plays the end whistle once per match, followed by the goal sound on a user win and the
        // opposing-goal sound on a tie or loss.
        if (!playingStopWhisle) {
            playingStopWhisle = true;
            Singleton<SoundManager>.Instance.playSfx("FX_Whisle_End");
            if (userScore > cpuScore) Singleton<SoundManager>.Instance.playSfx("FX_Goal");
            else Singleton<SoundManager>.Instance.playSfx("FX_Goal_en_contra");
            // Any power-up still active is forced to Ended, and that side's power-up state is
            // cleaned up.
            if (userPowerUpState != GameManager.PowerUpStates.Ended) {
                userPowerUpState = GameManager.PowerUpStates.Ended;
                playerUserController.CleanUserPUStuff();
            }
            if (cpuPowerUpState != GameManager.PowerUpStates.Ended) {
                cpuPowerUpState = GameManager.PowerUpStates.Ended;
                cpuPlayerAI.CleanAIPUStuff();
            }
        }
    }

    /// <summary>
    /// Stops the ambience cycle, fades out the music and stops all sound effects.
    /// currentAmbienceSound returns to None, so the next ambience draw may pick any sound.
    /// </summary>
    public void StopSounds()
    {
        CancelInvoke("PlayAmbienceSound");
		Singleton<SoundManager>.Instance.fadeOutMusic();
        currentAmbienceSound = AmbienceSounds.None; 
        Singleton<SoundManager>.Instance.stopSfxs();
    }
        #endregion
    /// <summary>
    /// Application quit for Android or Back Button for iOS.
    /// </summary>
    private void OnApplicationQuit()
    {   
        // Quitting mid-match only brings up the pause overlay. After the match, it only logs when
        // a league or tournament has already reached its end.
        if (gameState != Game.Over) {
            if (!pauseLoaded) {
				gameHud.PauseAlphaTween();
                pauseLoaded = true;
            }
        }
        else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League 
            && CompetitionManager.Instance.CurrentLeague != null 
            && CompetitionManager.Instance.CurrentLeague.CurrentStage == CompetitionManager.Instance.CurrentLeague.Stages.Count) {
            Debug.LogWarning("[GetNewLeagueMatch] - The user did exit the game after the match ends and before returning the Menu Scene...");
        } else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament 
                   && CompetitionManager.Instance.CurrentTournament != null 
                   && CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Ended) {
            Debug.LogWarning("[GetNewTournamentMatch] - The user did exit the game after the match ends and before returning the Menu Scene...");
        }
    }

	// Resets every Trigger using in all animations to avoid animation glitch
	public void ResetTriggers(Animator grabbedAnimator)
	{
		// Clears every trigger the player animations use, so a trigger set but not consumed cannot
		// fire later in another state.
		grabbedAnimator.ResetTrigger("RunBackwards");
		grabbedAnimator.ResetTrigger("StopRunning");
		grabbedAnimator.ResetTrigger("Jump");
		grabbedAnimator.ResetTrigger("StopJumping");
		grabbedAnimator.ResetTrigger("ReturnToNormal");
		grabbedAnimator.ResetTrigger("RunForward");
		grabbedAnimator.ResetTrigger("Kick");
		grabbedAnimator.ResetTrigger("Dash");
		grabbedAnimator.ResetTrigger("DashBack");
		grabbedAnimator.ResetTrigger("HeadButt");
		grabbedAnimator.ResetTrigger("ChangeDirection");
	}

    #region Gamepads Logic
	/// <summary>
	/// Gamepad pause toggle. Pausing enables the blur and lets Update's Paused branch stop time.
	/// Resuming sets Running directly, without the overlay tween, and Run restores normal speed in
	/// any live match state.
	/// </summary>
	public void PauseGame()
	{
        if (Instance.gameState == Game.Running) {
            Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
            Instance.gameState = Game.Paused;
            FindObjectOfType<Blur>().enabled = true;
        } else {
            FindObjectOfType<Blur>().enabled = false;
            Instance.gameState = Game.Running;
        }
    }

	/// <summary>
	/// Runs only while the game is Running. It syncs the on-screen controls with the connection
	/// state and then pauses, because PauseGame takes its pause branch.
	/// </summary>
	private void ToggleGamePadCheckboxClicked(bool connect) {    
        if (Instance.gameState == Game.Running) {
            gameHud.hideShowControllers(SingletonGamePadController.Instance.connected);
            PauseGame();
        }
    }

    private void InitGamepadControllers()
    {
        // The handler is hooked only when a gamepad manager exists. It is unhooked in OnDestroy
        // and in MatchEnded's scene-leaving branch.
        if (SingletonGamePadController.Instance != null) {
            SingletonGamePadController.Instance.SingletonGamePadControllerChanged += ToggleGamePadCheckboxClicked;
        }
        
        if (gameHud != null && SingletonGamePadController.Instance != null) {
            gameHud.hideShowControllers(SingletonGamePadController.Instance.connected);
        }
    }

    private void OnDestroy()
    {
        // Both handlers are removed only while their managers are still valid.
        if (SingletonGamePadController.IsInstanceValid) {
            SingletonGamePadController.Instance.SingletonGamePadControllerChanged -= ToggleGamePadCheckboxClicked;
        }
        
        if (SingletonVideoAdsManager.IsInstanceValid) {
            SingletonVideoAdsManager.Instance.SingletonManagerStateChanged -= VideoAdsStateChanged;
        }
    }
    #endregion
}
