/*
 * Runs the user's player in a two-sided 2D ball game. Awake loads the team, appearance, chosen
 * power-up and stats from the shared Blackboard, and Start caches the scene objects, particle
 * systems and power bar it needs. Update reads GameManager's game and match state and remembers
 * the previous match state to spot transitions; its Play and UpdatePlayerState calls tick the
 * status-effect and power-up timers. FixedUpdate turns the input flags set by Left, Right, Kick,
 * Jump and PowerUp into animator and Rigidbody2D changes. Ball trigger callbacks apply enemy ball
 * effects, launch the armed power-up or give dash shots, and the power-up runs as Invoke-delayed
 * steps mirrored to OnlineComponent in online games.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Start and the Action methods fetch this Rigidbody2D with GetComponent and use it without a null
/// check, so the attribute keeps it on the GameObject.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class PlayerController : MonoBehaviour {

	// public var
	public bool activateOnGui;

	/// <summary>
	/// Must be assigned in the inspector; Start reads the ball's BallController, Rigidbody2D,
	/// collider material and child particle systems through it.
	/// </summary>
	public GameObject ball;

	/// <summary>
	/// Used only by the dash shot in the trigger callbacks: the ball's horizontal speed becomes
	/// kickVelocity times 12 on the ground or times 6 in the air.
	/// </summary>
	public float kickVelocity;					// Fuerza con la que se incrementa velocidad del balón
	/// <summary>
	/// Replaced in SetPlayerStats by the Blackboard jump value; ActionJump writes it straight into
	/// the vertical velocity.
	/// </summary>
	public float jumpVelocity;
	/// <summary>
	/// Replaced in SetPlayerStats by the Blackboard speed value; ActionRun sets the horizontal
	/// velocity to plus or minus this.
	/// </summary>
	public float speedVelocity;					// Velocidad del player
	/// <summary>
	/// Seconds a dash (dash counter at plus or minus 2) lasts before CheckDashExpirationTimer puts
	/// the counter back to 0.
	/// </summary>
	public float dashExpirationDuration = 0.2F;		// Expiración del dash
	/// <summary>
	/// Seconds after a first tap (counter at plus or minus 1) in which a second tap the same way
	/// turns into a dash.
	/// </summary>
	public float dashAvailabilityDuration = 0.2F;	// Tiempo disponible para realizar un dash tras levantar la tecla de movimiento di
	/// <summary>
	/// Replaced in SetPlayerStats by the Blackboard dash value; ActionDash sets the horizontal
	/// velocity to plus or minus this.
	/// </summary>
	public float dashVelocity;
	
	// Power Up
	public bool canStartThePowerUp;
	/// <summary>
	/// When true, PowerUpManagement drains powerUpTimer 50 times faster, so a 20 second charge
	/// fills in 0.4 seconds.
	/// </summary>
	public bool fastPowerUp;
	/// <summary>
	/// Picks which side's UI objects, goal, teleport point and power-up transform are used, and
	/// flips how left and right input map to forward and backward animations.
	/// </summary>
	public GameManager.SidePositions playerPosition = GameManager.SidePositions.Right;
	/// <summary>
	/// UI object whose UITexture switches to the enabled fire texture when the charge completes and
	/// back to the disabled one when the power-up is armed.
	/// </summary>
	public GameObject powerUpFire;
	/// <summary>
	/// Charge time in seconds; SetPlayerStats replaces it with the Blackboard power value, and
	/// powerUpTimer counts down from it.
	/// </summary>
	public float timeToPowerUp = 20F;
	/// <summary>
	/// Seconds spent stunned so far; UpdatePlayerState adds deltaTime and ActionStunStateEnded
	/// resets it to 0.
	/// </summary>
	private float timeStunned;
	/// <summary>
	/// Once timeStunned reaches this, UpdatePlayerState ends the stun through UserStunned(false).
	/// </summary>
	public float maxTimeStunned = 5F; 
	/// <summary>
	/// Gates UserStunned(true); while false, UpdatePlayerState counts timeToBeStunnedCounter down
	/// and then sets this back to true.
	/// </summary>
	public bool canBeStunned = true;
	/// <summary>
	/// Value timeToBeStunnedCounter is refilled with each time the stun cooldown completes.
	/// </summary>
	public float timeToBeStunnedAgain = 3F;
	/// <summary>
	/// Cooldown left before canBeStunned turns true again; counted down only while canBeStunned is
	/// false.
	/// </summary>
	public float timeToBeStunnedCounter = 3F;
	/// <summary>
	/// Seconds frozen so far; UnfreezeThePlayer resets it.
	/// </summary>
	private float timeFrozen;
	/// <summary>
	/// Freeze length; UpdatePlayerState calls UnfreezeThePlayer once timeFrozen reaches it.
	/// </summary>
	private float maxTimeFrozen = 3F;
    public int kicksToStunTheUser = 10;

    // OTROS POWERUPS
    public int timesKickedTheUser;

    /// <summary>
    /// Seconds poisoned so far; counted only while the poison flag is set and reset to 0 when
    /// poison ends.
    /// </summary>
    public float timePoison;
    /// <summary>
    /// Poison length; after it UpdatePlayerState clears poison and the input flags.
    /// </summary>
    public float maxTimePoison = 3F;

    /// <summary>
    /// Seconds electrocuted so far; ElectrocutionEnds resets it.
    /// </summary>
    private float timeElectrocuted;
    /// <summary>
    /// Electrocution length used by UpdatePlayerState.
    /// </summary>
    private float maxTimeElectrocuted = 3F;

    /// <summary>
    /// Seconds burning so far; BurnStateEnds resets it.
    /// </summary>
    private float timeBurn;
    /// <summary>
    /// Burn length used by UpdatePlayerState.
    /// </summary>
    private float maxTimeBurn = 3F;

    /// <summary>
    /// Seconds inside the bubble so far; GetThePlayerOutOfTheBubble resets it.
    /// </summary>
    private float timeBubbled;
    /// <summary>
    /// Bubble length used by UpdatePlayerState.
    /// </summary>
    private float maxTimeBubbled = 2f;
    private GameObject bubbleGameObject;
	
	// Particles
	private UISprite powerUpBar;
	private UISprite rightPowerUpBar;
	/// <summary>
	/// Found in Start by its tag among this player's child particle systems; plays while dashing.
	/// </summary>
	private ParticleSystem dashParticleSystem;
	/// <summary>
	/// Found in Start by tag; plays while the power-up is armed (Ready) and stops when it launches
	/// or is cleaned up.
	/// </summary>
	private ParticleSystem powerUpParticleSystem;
    /// <summary>
    /// Default poison effect; the red and yellow variants below replace it for certain opponent
    /// team codes, and the same choice is made when poison starts and ends.
    /// </summary>
    private ParticleSystem playerPoisonParticles;
    /// <summary>
    /// Poison variant picked for one opponent team code.
    /// </summary>
    private ParticleSystem playerPoisonRedParticles;
    /// <summary>
    /// Poison variant picked for another opponent team code.
    /// </summary>
    private ParticleSystem playerPoisonYellowParticles;
    /// <summary>
    /// Electrocution effect used unless the opponent's team code selects the red variant.
    /// </summary>
    private ParticleSystem electrocutedParticleSystem;
    /// <summary>
    /// Electrocution variant for one opponent team code.
    /// </summary>
    private ParticleSystem electrocutedRedParticleSystem;
    /// <summary>
    /// Burn effect used unless the opponent's team code selects the blue variant.
    /// </summary>
    private ParticleSystem burnParticleSystem;
    /// <summary>
    /// Burn variant for one opponent team code.
    /// </summary>
    private ParticleSystem burnBlueParticleSystem;

    /// <summary>
    /// Played at the arrival point when TeleportEnded runs for one opponent team code.
    /// </summary>
    private ParticleSystem teleportParticles;
    /// <summary>
    /// Red arrival variant for another opponent team code.
    /// </summary>
    private ParticleSystem teleportRedParticles;
    /// <summary>
    /// Scene effect, not a child of the player; Start stops it and TeleportThePlayer moves it to
    /// the departure point.
    /// </summary>
    private ParticleSystem teleportFieldParticles;
    /// <summary>
    /// Red departure variant, stopped in Start like the one above.
    /// </summary>
    private ParticleSystem teleportFieldRedParticles;

    /// <summary>
    /// Scene effect; while it plays and the CPU power-up is Executing, UpdatePlayerState
    /// electrocutes this player if it is on the ground or jumping.
    /// </summary>
    private ParticleSystem massiveThunderParticles;
	
	// Other components
	private FootController footControllerInTheHead;
	/// <summary>
	/// Found in SetPlayerStats by the Foot tag; its footOnGround flag drives the Jumping and
	/// OnGround switch in UpdatePlayerState.
	/// </summary>
	private FootController footControllerInTheFoot;
	
	// Kicks
	private float powerUpTimer;
	/// <summary>
	/// Set once when the charge completes and cleared when ActionGetReadyToPowerUp arms the
	/// power-up.
	/// </summary>
	private bool powerUpReady;
	/// <summary>
	/// Animator state sampled at the start of FixedUpdate; the Action methods and UpdatePlayerState
	/// compare its nameHash, so it can be up to one physics step old.
	/// </summary>
	private AnimatorStateInfo stateInfo;
	/// <summary>
	/// First Animator in the children; every animation call on the player goes through it.
	/// </summary>
	private Animator playerGrabbedAnimator;
	/// <summary>
	/// Makes the win, lose or draw animation play once per game over; ResetFinalAnimation clears
	/// it.
	/// </summary>
	private bool finalAnimationPlayed;
	/// <summary>
	/// Makes the random waiting animation play once during the Starting match state.
	/// </summary>
	private bool startAnimationPlayed;
	/// <summary>
	/// The player's own Rigidbody2D; its velocity, mass, gravityScale and isKinematic are rewritten
	/// by most state changes.
	/// </summary>
	private Rigidbody2D playerGrabbedRigidbody;
	
	/// <summary>
	/// Central movement state. Input is only taken and FixedUpdate only moves the player in
	/// OnGround or Jumping; each status effect sets its own value, and its ending method puts
	/// OnGround back.
	/// </summary>
	public PlayerStates playerState = PlayerStates.OnGround;		
	/// <summary>
	/// Poison also exists as a value, but the shown code tracks poison with the separate poison
	/// flag, so it can overlap with OnGround or Jumping.
	/// </summary>
	public enum PlayerStates {
		OnGround,
		Jumping,
		Stunned,
		Frozen,
        Poison,
        Electrocuted,
        Bubbled,
        Burn,
        Teleported
    }

	// Dash
	private float dashExpirationTimer;
	/// <summary>
	/// Time since the last first tap; reset to 0 when the tap window closes or another press
	/// arrives.
	/// </summary>
	private float dashAvailabilityTimer;
	/// <summary>
	/// Signed tap counter from -2 to 2; plus or minus 1 marks one tap that way, plus or minus 2
	/// means dash, with negative to the left and positive to the right.
	/// </summary>
	private int dash = 0;
	
	// Input del usuario
	private bool playerInputLeft = false;
	/// <summary>
	/// Set through Right, or through Left while poisoned; read by FixedUpdate and
	/// ManageDashDirection.
	/// </summary>
	private bool playerInputRight = false;
	/// <summary>
	/// Set through Kick, or through Jump while poisoned; left set until a kick animation can start.
	/// </summary>
	private bool playerInputKick = false;
	/// <summary>
	/// Set through Jump, or through Kick while poisoned; cleared as soon as a jump or head shot
	/// starts.
	/// </summary>
	private bool playerInputJump = false;
	/// <summary>
	/// Set through PowerUp; ActionGetReadyToPowerUp always clears it.
	/// </summary>
	private bool playerInputPowerUp = false;
	/// <summary>
	/// Press-edge flag so a held direction counts as one tap; Left(false) and Right(false) clear
	/// it.
	/// </summary>
	private bool previousButtonPressed = false;
	
	/// <summary>
	/// First FootController in the children; Play switches its headshotAllowed on and off.
	/// </summary>
	private FootController headAndFootController;
	
	// Ball
	private Transform overTheRightGoalTransform;
	/// <summary>
	/// The left-side player is moved to this point when teleported; the right side uses
	/// overTheRightGoalTransform.
	/// </summary>
	private Transform overTheLeftGoalTransform;
	
	// Enemy
	private GameObject enemy;						// Enemigo
	/// <summary>
	/// Read in the trigger callbacks to cancel the enemy's running power-up effect when it allows
	/// that.
	/// </summary>
	private AI enemyAI;								// AI del enemigo
	/// <summary>
	/// Its mass is set to 1 while the user power-up starts and put back to 50 when the power-up
	/// ends or physics is restored.
	/// </summary>
	private Rigidbody2D enemyRigidbody;				// Rigidbody del enemigo
	
	// Gestor del script
	private GameManager.Match previousMatchState;
	
	/// <summary>
	/// Cached transform of this player, set in Start.
	/// </summary>
	private Transform myTransform;					// Transform del player
	/// <summary>
	/// Start position saved in Start; ResetPlayer moves the player back to it.
	/// </summary>
	private Vector3 playerOriginalPosition;			// Posición original del player
	/// <summary>
	/// Ball position minus player position, rebuilt by GetDistances; positive x means the ball is
	/// to the right.
	/// </summary>
	public Vector2 ballDistance;
	/// <summary>
	/// Effect on the ball that plays during the user power-up.
	/// </summary>
	private ParticleSystem ballPowerUpParticleSystem;
	private Sprite originalHeadSprite;
	/// <summary>
	/// Found in Start by tag; its GameObject is switched on while stunned and off again afterward.
	/// </summary>
	private ParticleSystem stunParticleSystem;
	/// <summary>
	/// Where FixedUpdate places the ball when the power-up starts; Start picks a side-specific
	/// scene point for some power-ups and the player's child point for the rest.
	/// </summary>
	private Transform powerUpTransform;
	
	/// <summary>
	/// True while the ball is counted as inside this player's trigger; Play and OnTriggerExit2D
	/// clear it.
	/// </summary>
	private bool ballInsideTheTrigger;
	/// <summary>
	/// The ball's controller; this class sets its touching flags, last toucher and ball state.
	/// </summary>
	private BallController ballController;
	/// <summary>
	/// The ball's Rigidbody2D; status effects and dash shots write its velocity directly.
	/// </summary>
	private Rigidbody2D ballRigidbody;
	/// <summary>
	/// Makes the ball snap to powerUpTransform only once per power-up; ActionPowerUpEnds,
	/// PowerUpManagement and RestorePhysicsNormalValues clear it.
	/// </summary>
	private bool ballPositioned;
	
	/// <summary>
	/// Downward raycast result from UpdatePlayerState, also read by DrawPlayerShadow, Play and
	/// OnGUI; before the first cast, its point is the origin.
	/// </summary>
	private RaycastHit2D hit;
	/// <summary>
	/// Shadow sprite found in LoadSelectedPlayer or LoadEditorPlayer; DrawPlayerShadow uses it
	/// every frame, so one of them must run first.
	/// </summary>
	private SpriteRenderer shadow;
	/// <summary>
	/// Shadow's starting position; its y value keeps the shadow on the floor while the player
	/// jumps.
	/// </summary>
	private Vector2 originalShadowPoint;
	
	/// <summary>
	/// Instance of the power-up prefab created in ActionStartThePowerUp.
	/// </summary>
	private GameObject powerUpPrefab;
	/// <summary>
	/// PowerUpFX component of powerUpPrefab; set up and started in ActionStartThePowerUp.
	/// </summary>
	public PowerUpFX powerUpFX;
	/// <summary>
	/// Scene object tagged Goal Left, used for the distance to the goal and the Rock/Smoke nudge.
	/// </summary>
	private GameObject leftGoal;					// Goal izquierdo
	/// <summary>
	/// Scene object tagged Goal Right, used the same way as leftGoal.
	/// </summary>
	private GameObject rightGoal;					// Goal derecho
	/// <summary>
	/// Gets a call for each action when the Blackboard game type is Online.
	/// </summary>
	private OnlineComponent onlineComponent;
	/// <summary>
	/// Break effect shown at the ball when the user power-up interrupts a running CPU power-up;
	/// hidden otherwise.
	/// </summary>
	private GameObject powerUpBreak;
	/// <summary>
	/// Ice cage instance, created shortly after freezing and destroyed one second after unfreezing.
	/// </summary>
	private GameObject iceCage;
	/// <summary>
	/// Bubble cage instance; it follows the player while bubbled and is destroyed one second after
	/// release.
	/// </summary>
	private GameObject bubbleCage;

	// Jugador
	private GameObject emblem;
	/// <summary>
	/// UI object whose UILabel gets the team name; which one depends on the side.
	/// </summary>
	private GameObject teamName;
	/// <summary>
	/// Player record matched by number in LoadSelectedPlayer, or picked at random if no record
	/// matches.
	/// </summary>
	private PlayerObject selectedPlayer;
	/// <summary>
	/// The privateName entry of the Blackboard power-up entry; it names the prefab and decides the
	/// ball placement point and the Rock/Smoke goal nudge.
	/// </summary>
	private string selectedPowerUp;
	/// <summary>
	/// Team code; chooses the player list, the emblem and the sprite folders.
	/// </summary>
	public string playersTeam;
	/// <summary>
	/// Shirt number, used to find the player record and, formatted with two digits, in custom
	/// sprite paths.
	/// </summary>
	private int playerId;
	private Dictionary<string, List<PlayerObject>> jsonDictionary;
	/// <summary>
	/// Array of maps from team code to display name, parsed from the Teams resource.
	/// </summary>
	private Dictionary<string, string>[] teamsDictionary;

	/// <summary>
	/// Poison flag, separate from playerState. While it is set, Left and Right swap and Kick and
	/// Jump swap, and power-up use and most other ball effects are blocked.
	/// </summary>
	public bool poison;

	/// <summary>
	/// Nickname label; it gets this player's name whichever side the player is on.
	/// </summary>
	private UILabel leftPlayerName;
		
	private enum BallStates { Touching, None }

	/// <summary>
	/// Set when a jump input is handled; a kick pressed while Jumping with this set plays a head
	/// shot instead of a foot shot.
	/// </summary>
	private bool IsPlayerJumping = false;

	/// <summary>
	/// Last sampled position while jumping; the initial -1 y fails the y &gt; 0 test in Play, so
	/// the first airborne frame only records a sample.
	/// </summary>
	private Vector2 positionInTheJump = new Vector2(-1f, -1f);
	
	/// <summary>
	/// Order matters: the JSON must load before LoadSelectedTeam, the team and player must be
	/// settled before sprites load, and SetPlayerStats needs the Head and Foot tagged
	/// FootControllers in the children. The handlers added here are removed again in OnDestroy.
	/// </summary>
	void Awake() {
        CompetitionManager.Instance.OnLeagueSimulated += ShowSimulatedStage;
        CompetitionManager.Instance.OnTournamentSimulated += ShowSimulatedPhase;

		// Every timer in this class adds Time.deltaTime per frame, so the frame rate only sets how
		// smooth the timers are, not how long they last.
		Application.targetFrameRate = 60;

		// Looked up by name; this object must exist in the scene before Awake runs.
		leftPlayerName = GameObject.Find("Left Player Nickname").GetComponent<UILabel>();

		// Fills teamsDictionary, which LoadSelectedTeam searches.
		LoadJsonResources();
		
		// Defaults to the number and team stored by the selection screens; the test-mode branch
		// below can replace both.
		playerId = Singleton<Blackboard>.Instance.userPlayerSelectedID;
		playersTeam = Singleton<Blackboard>.Instance.userPlayerSelectedTeam;
		
		// En caso de no tener ningún jugador seleccionado
		if (GameManager.Instance.testMode || !Singleton<Blackboard>.Instance.playersDictionary.ContainsKey(playersTeam)) {
			// Run in test mode or when the stored team has no player list, so there is always a
			// team and number to load.
			SelectRandomTeam ();
			SelectRandomPlayer ();
		}
		
		// Sets the emblem and team label; TeamChallenge mode uses the editor team instead.
		LoadSelectedTeam ();
		LoadSelectedPlayer ();
		LoadPowerUp();
		SetPlayerStats();
	}

	/// <summary>
	/// Creates a default entry when none was chosen, so later reads of "privateName" and the
	/// analytics "id" find their keys.
	/// </summary>
	private void LoadPowerUp()
	{
		if (Singleton<Blackboard>.Instance.userPowerUpEntry == null)
		{
			//Valores por defecto
			Singleton<Blackboard>.Instance.userPowerUpEntry = new Dictionary<string, string>();
			Singleton<Blackboard>.Instance.userPowerUpEntry.Add("publicName", "PYRO BLAST");
			Singleton<Blackboard>.Instance.userPowerUpEntry.Add("privateName", "MediumHeadFire");
			Singleton<Blackboard>.Instance.userPowerUpEntry.Add("locked", "false");
			Singleton<Blackboard>.Instance.userPowerUpEntry.Add("prize", "0");
			Singleton<Blackboard>.Instance.userPowerUpEntry.Add("id", "13");
		}
		// Only the internal name is kept here; the other fields are read again from the Blackboard
		// entry when needed.
		selectedPowerUp = Singleton<Blackboard>.Instance.userPowerUpEntry["privateName"];
	}

	/// <summary>
	/// Sorts the child FootControllers by tag, then copies the Blackboard stats into this class and
	/// into those controllers. If no child is tagged Head or Foot, the matching field stays null
	/// and the assignments below fail.
	/// </summary>
	private void SetPlayerStats()
	{
		FootController[] _footControllers = gameObject.GetComponentsInChildren<FootController>();
		foreach(FootController _footController in _footControllers)
		{
			if(_footController.gameObject.transform.tag == "Head")
				footControllerInTheHead = _footController;
			else if(_footController.gameObject.transform.tag == "Foot")
				footControllerInTheFoot = _footController;
		}
		//Valores extraídos de cada categoría
		speedVelocity = Singleton<Blackboard>.Instance.speed;
		jumpVelocity = Singleton<Blackboard>.Instance.jump;
		dashVelocity = Singleton<Blackboard>.Instance.dash;
		// The power stat becomes the charge time; Start copies it into powerUpTimer, so this must
		// run before Start.
		timeToPowerUp = Singleton<Blackboard>.Instance.power;
		footControllerInTheHead.headshotForce = Singleton<Blackboard>.Instance.headbutt;
		footControllerInTheFoot.kickForce = Singleton<Blackboard>.Instance.kick;
	}

    /// <summary>
    /// Removes the handlers added in Awake so a destroyed player is not left subscribed.
    /// </summary>
    void OnDestroy()
    {
        CompetitionManager.Instance.OnLeagueSimulated -= ShowSimulatedStage;
        CompetitionManager.Instance.OnTournamentSimulated -= ShowSimulatedPhase;
    }

    /// <summary>
    /// Only logs the stage CompetitionManager reports while a league is being simulated.
    /// </summary>
    private void ShowSimulatedStage()
    {
        Debug.Log("Simulating match day " + CompetitionManager.Instance.CurrentLeague.CurrentStage);
    }

    /// <summary>
    /// Only logs the phase CompetitionManager reports while a tournament is being simulated.
    /// </summary>
    private void ShowSimulatedPhase()
    {
        Debug.Log("Simulating phase " + CompetitionManager.Instance.CurrentTournament.CurrentPhase);
    }
	
	/// <summary>
	/// Caches scene lookups and resets the power-up state. Every Find and FindGameObjectWithTag
	/// here must succeed, because the results are used without null checks.
	/// </summary>
	void Start () {
		
		// Only logs; the lines below still use ball.
		if(ball == null)
		{
			Debug.LogError("Error: Ball needs a GameObject assigned!");
		}
		
		// Objetos necesarios del player
		ballController = ball.GetComponent<BallController>();
		ballRigidbody = ball.GetComponent<Rigidbody2D>();

		// sharedMaterial is the physics material asset itself, so this change reaches every
		// collider that shares it.
		if (ball.GetComponent<Collider2D>().sharedMaterial.bounciness != 0.88f)
		{
			ball.GetComponent<Collider2D>().sharedMaterial.bounciness = 0.88f;
		}

		// Goal objects must carry the Goal Left and Goal Right tags.
		leftGoal = GameObject.FindGameObjectWithTag("Goal Left");
		rightGoal = GameObject.FindGameObjectWithTag("Goal Right");
		overTheRightGoalTransform = GameObject.Find("OverTheRightGoalTransform").transform;
		overTheLeftGoalTransform = GameObject.Find("OverTheLeftGoalTransform").transform;
		playerGrabbedRigidbody = GetComponent<Rigidbody2D>();
		playerGrabbedAnimator = GetComponentInChildren<Animator>();
		headAndFootController = gameObject.GetComponentInChildren<FootController>();
		// The opponent must carry the Enemy tag and have AI and Rigidbody2D components.
		enemy = GameObject.FindGameObjectWithTag("Enemy");
		enemyAI = enemy.GetComponent<AI> ();
		enemyRigidbody = enemy.GetComponent<Rigidbody2D>();
		massiveThunderParticles = GameObject.Find("ParticleMassiveThunder").GetComponent<ParticleSystem>();

		// Objetos necesarios del player
		if (selectedPowerUp.Contains("Multishot") || selectedPowerUp.Contains("ScissorKick") || selectedPowerUp == "Ice" || selectedPowerUp.Contains("Crossbar") || selectedPowerUp == "Ice_MB" || selectedPowerUp == "MassiveThunder")
		{
			// These power-ups launch the ball from a fixed side-specific scene point instead of
			// the player's own child point.
			if (playerPosition == GameManager.SidePositions.Left)
			{
				powerUpTransform = GameObject.FindGameObjectWithTag("Power Up Left Superheadshot").transform;
			}
			else if (playerPosition == GameManager.SidePositions.Right)
			{
				powerUpTransform = GameObject.FindGameObjectWithTag("Power Up Right Superheadshot").transform;
			}
		}
		else
		{
			// Takes the first Power Up Transform object whose parent is tagged Player, so the
			// enemy's point of the same tag is skipped.
			foreach (GameObject _powerUpTransform in GameObject.FindGameObjectsWithTag ("Power Up Transform")) 
			{
				if(_powerUpTransform.transform.parent.tag == "Player")
				{
					powerUpTransform = _powerUpTransform.transform;
					break;
				}
			}		
		}
		
		// Variables locales del player
		playerState = PlayerStates.OnGround;
		// Resets any state left from a previous match before this match begins.
		myTransform = gameObject.transform;
		playerOriginalPosition = myTransform.position;
		// The charge starts full, so the power bar fills from 0 as PowerUpManagement counts down.
		powerUpTimer = timeToPowerUp;
		// Reuses this side's break effect if the scene has one, otherwise instantiates the prefab.
		powerUpBreak = GameObject.Find("PowerUp_Break_" + playerPosition);
		if (powerUpBreak == null)
		{
			powerUpBreak = Instantiate(Resources.Load("Prefabs/PowerUp_Break")) as GameObject;
			powerUpBreak.name = "PowerUp_Break" + playerPosition;
			if (playerPosition == GameManager.SidePositions.Left)
			{
				// Turning 180 degrees around Y mirrors the effect for the left side.
				powerUpBreak.transform.Rotate(0, 180, 0);
			}
		}
		// Hidden until ActionStartThePowerUp shows it at the ball.
		powerUpBreak.SetActive(false);
		// Ended is the idle state: input is allowed and the power-up can be armed once charged.
		GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ended;
		
		// Barra de poder
		if (playerPosition == GameManager.SidePositions.Left) 
		{
			// Fill starts at 0 and PowerUpManagement raises it as the charge builds.
			powerUpBar = GameObject.Find("Left Player Power Bar/Full").GetComponent<UISprite>() as UISprite;
			powerUpBar.fillAmount = 0f;
		} else if (playerPosition == GameManager.SidePositions.Right) 
		{
			powerUpBar = GameObject.Find("Right Player Power Bar/Full").GetComponent<UISprite>() as UISprite;
			powerUpBar.fillAmount = 0f;
		}

		// Three effects are matched by tag and the rest by exact GameObject name; a renamed child
		// stays null and later Play or Stop calls on it fail.
		ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem particle in particleSystems) 
		{
			if (particle.tag == "PowerUp Particle System")
			{
				powerUpParticleSystem = particle;
			}
			if (particle.tag == "Dash Particle System") 
			{
				dashParticleSystem = particle;
			}
			if (particle.tag == "Stun Particle System")
			{
				stunParticleSystem = particle;
			}

            if (particle.name == "Particle_Poison_Player")
			{
                playerPoisonParticles = particle;
            }

            if (particle.name == "Particle_Poison_Player_Red")
            {
                playerPoisonRedParticles = particle;
            }

            if (particle.name == "Particle_Poison_Player_Yellow")
            {
                playerPoisonYellowParticles = particle;
            }

            if (particle.name == "Particle_Electrocuted")
            {
                electrocutedParticleSystem = particle;
            }

            if (particle.name == "Particle_Electrocuted_Red")
			{
                electrocutedRedParticleSystem = particle;
            }

            if (particle.name == "Particle_Burn")
			{
                burnParticleSystem = particle;
            }

            if (particle.name == "Particle_Burn_Blue")
			{
                burnBlueParticleSystem = particle;
            }

            if (particle.name == "ParticleTeleport")
            {
                teleportParticles = particle;
            }

            if (particle.name == "ParticleTeleportRed")
            {
                teleportRedParticles = particle;
            }
        }

        // These field effects are scene objects, stopped here so they only run when a teleport
        // starts.
        teleportFieldParticles = GameObject.Find("ParticleTeleportField").GetComponent<ParticleSystem>();
        teleportFieldParticles.Stop();

        teleportFieldRedParticles = GameObject.Find("ParticleTeleportFieldRed").GetComponent<ParticleSystem>();
        teleportFieldRedParticles.Stop();
		
		// Keeps the ball's power-up effect and stops each named ball effect so none is running at
		// kickoff.
		particleSystems = ball.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem _particleSystem in particleSystems) 
		{
			if (_particleSystem.tag == "Ball Particle System") 
			{
				ballPowerUpParticleSystem = _particleSystem;
			} else if (_particleSystem.name == "ParticleCircle") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleElectric") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleFire") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleFireBlue") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleLine") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleSand") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleSmokePurpure") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleThunder") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleWater") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ShadowIce") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleEase_MB") 
			{
				_particleSystem.Stop();
			} else if (_particleSystem.name == "ParticleEase_MB_LightBlue") 
			{
				_particleSystem.Stop();
			}else if (_particleSystem.name == "ParticleBackFoot_MB") 
			{
				_particleSystem.Stop();
			}
		}
		
        // Needed only when the Blackboard game type is Online; every such branch calls it.
        onlineComponent = gameObject.GetComponent<OnlineComponent>();
	}

	/// <summary>
	/// Work is picked by match state; previousMatchState is saved at the end, so the Playing branch
	/// can tell its first frame after Starting or Goal from later frames.
	/// </summary>
	void Update () {
		
		// Gestor del comportamiento del personaje
		if(GameManager.Instance.gameState == GameManager.Game.Running) 
		{
			
			// Primera vez
			if (GameManager.Instance.matchState == GameManager.Match.Starting) 
			{
				// The guard plays the waiting animation once, not every frame of Starting.
				if (!startAnimationPlayed) 
				{
					startAnimationPlayed = true;
					PlayStartingAnimation();
				}
			}
			// Partido
			else if (GameManager.Instance.matchState == GameManager.Match.Playing || GameManager.Instance.matchState == GameManager.Match.SuddenDeath) 
			{
				// First playing frame after kickoff: restart the charge, stop the ball effect and
				// clear any stun; Play is not called on this frame.
				if (previousMatchState == GameManager.Match.Starting) 
				{
					ResetPowerUpTimer(); 		
					if (ballPowerUpParticleSystem.isPlaying == true) ballPowerUpParticleSystem.Stop();
					
					if (playerState == PlayerStates.Stunned) 
					{
						UserStunned(false);
					}
				}
				else if (previousMatchState == GameManager.Match.Playing || GameManager.Instance.matchState == GameManager.Match.SuddenDeath) 
				{
					// The outer test already ensures Playing or SuddenDeath, so in SuddenDeath
					// this branch runs every frame other than the one after Starting, while in
					// Playing it needs the previous frame to be Playing as well.
					Play();
				}
				else if (previousMatchState == GameManager.Match.Goal) 
				{ 
					// First frame after a goal: stop animation playback and tell the ball the user
					// is not touching it.
					playerGrabbedAnimator.StopPlayback();
					ballController.userPlayerIsTouching(false);
				}
			}
			// Power Up
			else if (GameManager.Instance.matchState == GameManager.Match.PowerUp) 
			{
				// During a power-up only the ball distances and state timers run; Play is skipped,
				// so no dash counting or jump gravity changes.
				GetDistances();
				UpdatePlayerState();	
			}
			// Goal
			else if (GameManager.Instance.matchState == GameManager.Match.Goal || GameManager.Instance.matchState == GameManager.Match.Foul) 
			{
				ballController.userPlayerIsTouching(false);
				// Cancels every pending Invoke on this component, including power-up steps,
				// TeleportEnded and cage destruction.
				CancelInvoke();
				ActionForbidPowerUp();
				UpdatePlayerState();
			}
			// Ended
			else if (GameManager.Instance.matchState == GameManager.Match.Ended) 
			{
				// Called every frame after the match ends so an armed or starting power-up cannot
				// carry on.
				ActionForbidPowerUp();
                playerGrabbedAnimator.StopPlayback();
            }
		}
		// Final del Juego
		else if (GameManager.Instance.gameState == GameManager.Game.Over && GameManager.Instance.matchState != GameManager.Match.Ended) 
		{
			// Setting Ended makes this branch run only once; finalAnimationPlayed guards the
			// animation as well.
			GameManager.Instance.matchState = GameManager.Match.Ended;
			if (!finalAnimationPlayed) 
			{
				finalAnimationPlayed = true;
				CancelInvoke();
				// Ends any status effect first, so the result animation plays from a normal state.
				SetPlayerNormalState();
				PlayWinOrLoseAnimation();
			}
		}
		
		// Runs in every game state, so the shadow keeps following the player even when the match
		// is not running.
		DrawPlayerShadow();		
		previousMatchState = GameManager.Instance.matchState;
	}

	public void ResetFinalAnimation()
	{
		// Lets PlayWinOrLoseAnimation run again at the next game over.
		finalAnimationPlayed = false;
	}

	public void CleanUserPUStuff()
	{
		// Hides the break effect and stops the armed-power-up effect; each is checked first so it
		// is only changed when active.
		if (powerUpBreak.activeSelf)
		{
			powerUpBreak.SetActive(false);
		}

		if (powerUpParticleSystem.isPlaying)
		{
			powerUpParticleSystem.Stop();
		}
	}
	
	private void PlayStartingAnimation()
	{
		// The int overload of Random.Range excludes its maximum, so this picks 1 to 4; "D2" pads
		// it, giving for example "Playerstandar_wait_menu03".
		int _anim = UnityEngine.Random.Range(1, 5);
		playerGrabbedAnimator.Play("Base Layer.Playerstandar_wait_menu" + _anim.ToString("D2"));
	}
	
	/// <summary>
	/// Result animation chosen by score: win picks 1 to 6, lose picks 1 to 3 and a draw plays Idle.
	/// Nothing plays while an electrocuted or burn effect is still running.
	/// </summary>
	private void PlayWinOrLoseAnimation()
	{
		GameManager.Instance.ResetTriggers(playerGrabbedAnimator);
		playerGrabbedAnimator.StopPlayback();
		if (powerUpParticleSystem.isPlaying)
		{
			powerUpParticleSystem.Stop();
		}
		if(electrocutedParticleSystem.isStopped && electrocutedRedParticleSystem.isStopped && burnParticleSystem.isStopped && burnBlueParticleSystem.isStopped) 
		{
			// Puts physics back for both bodies in case the game ended during a power-up.
			if (playerGrabbedRigidbody.isKinematic)
			{
				playerGrabbedRigidbody.isKinematic = false;
			}
			if (ballRigidbody.isKinematic)
			{
				ballRigidbody.isKinematic = false;
			}

			Debug.Log("Result: " + GameManager.Instance.userScore + " - " + GameManager.Instance.cpuScore);
			if (GameManager.Instance.userScore > GameManager.Instance.cpuScore) 
			{
				int _anim = UnityEngine.Random.Range(1, 7);
				playerGrabbedAnimator.Play("Base Layer.Playerstandar_win" + _anim.ToString("D2"));
			}else if (GameManager.Instance.userScore < GameManager.Instance.cpuScore) 
			{
				int _anim = UnityEngine.Random.Range(1, 4);
				playerGrabbedAnimator.Play("Base Layer.Playerstandar_loser" + _anim.ToString("D2"));
			}else 
			{                                                                                                                                              
				playerGrabbedAnimator.Play("Base Layer.Playerstandar_Idle");
			}
		}
	}

	private void SetPlayerNormalState()
	{
        // Exactly one branch runs, calling the ending method for the current state; poison only
        // clears its flag here, leaving its particles and timer as they are.
        if (playerState == PlayerStates.Bubbled) GetThePlayerOutOfTheBubble();
        else if (playerState == PlayerStates.Burn) BurnStateEnds();
        else if (playerState == PlayerStates.Poison) poison = false;
        else if (playerState == PlayerStates.Electrocuted) ElectrocutionEnds();
        else if (playerState == PlayerStates.Frozen) UnfreezeThePlayer();
        else if (playerState == PlayerStates.Stunned) UserStunned(false);
        else if (playerState == PlayerStates.Teleported)
        {
            // The pending TeleportEnded is cancelled and run now, so it cannot reactivate the
            // player a second time later.
            CancelInvoke("TeleportEnded");
            TeleportEnded();
        }

		if (dashParticleSystem.isPlaying) dashParticleSystem.Stop();
	}

	/// <summary>
	/// Steps in order: charge the power-up, cast the ground ray, update jumping, count the stun
	/// cooldown, stop dashes during a power-up, then tick each status timer and check the thunder
	/// effect.
	/// </summary>
	private void UpdatePlayerState() 
	{
		// Power Up
		PowerUpManagement();
		
		// Paralela
		hit = Physics2D.Raycast(new Vector2(myTransform.position.x, myTransform.position.y), -Vector2.up, 2, 1 << 8);
		Debug.DrawRay(new Vector2(myTransform.position.x, myTransform.position.y), -Vector2.up * 2);
		
		// ¿Está en el aire?
		if (gameObject.transform.position.y - hit.point.y > 0.45F)
		{
			// More than 0.45 above the hit point: the foot collider decides, with a grounded foot
			// ending a jump and a lifted foot on the ground starting one.
			if (footControllerInTheFoot.footOnGround && playerState == PlayerStates.Jumping)
			{
				playerState = PlayerStates.OnGround;
				IsPlayerJumping = false;
			} else if (playerState == PlayerStates.OnGround && !footControllerInTheFoot.footOnGround)
			{
				Singleton<SoundManager>.Instance.playSfx("FX_Jump", 0.5F, false);
				playerState = PlayerStates.Jumping;
			}
		}
		else
		{
			// Close to the floor: leave jump or head-shot animations and force OnGround if still
			// Jumping.
			if (stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Jump") || stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Head_Shot"))
			{
				playerGrabbedAnimator.SetTrigger("StopJumping");
			}
			if (playerState == PlayerStates.Jumping)
			{
                #region LITE_ZONE
                Debug.Log ("<color=green>[PLAYERCONTROLLER] - Normal set to OnGround.</color>");
                #endregion
				playerState = PlayerStates.OnGround;
				IsPlayerJumping = false;
			}
		}	
		
		#region STUNNED	
		// Cooldown after a stun: counts timeToBeStunnedCounter down, then allows stuns again and
		// refills the counter.
		if(!canBeStunned)
		{
			if (timeToBeStunnedCounter > 0) 
			{
				timeToBeStunnedCounter -= Time.deltaTime;
			} else 
			{
				canBeStunned = true;
				timeToBeStunnedCounter = timeToBeStunnedAgain;
			}
		}
		#endregion
		
		// A dash animation cannot carry into a power-up; it is switched to Idle and horizontal
		// speed dropped.
		if (GameManager.Instance.matchState == GameManager.Match.PowerUp)
		{
			if (playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playerstandar_dash") || playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playerstandar_dash_Back"))
			{
				ActionStopDashing();
			}
		}

		// Each status timer works the same way: add deltaTime until the maximum, then call the
		// ending method, which resets the timer; for example a 3 second freeze lasts about 180
		// frames at 60 fps.
		if (playerState == PlayerStates.Stunned)
		{
			if (timeStunned < maxTimeStunned)
			{
				timeStunned += Time.deltaTime;
			} else {
				UserStunned(false);
			}
		}

        if (playerState == PlayerStates.Bubbled)
        {
            if (timeBubbled < maxTimeBubbled)
            {
                timeBubbled += Time.deltaTime;
                // The cage is placed 0.35 above the player when created and then follows 0.25
                // above it while bubbled.
                bubbleCage.transform.position = this.transform.position + (Vector3.up * 0.25f);
            } else {
                GetThePlayerOutOfTheBubble();
            }
        }

		if (playerState == PlayerStates.Frozen)
		{
			if (timeFrozen < maxTimeFrozen)
			{
				timeFrozen += Time.deltaTime;
			} else {
				UnfreezeThePlayer();
			}
		}

        if (playerState == PlayerStates.Electrocuted)
        {
            if (timeElectrocuted < maxTimeElectrocuted)
            {
                timeElectrocuted += Time.deltaTime;
            } else {
                ElectrocutionEnds();
            }
        }

        if (playerState == PlayerStates.Burn)
        {
            if (timeBurn < maxTimeBurn)
            {
                timeBurn += Time.deltaTime;
            } else {
                BurnStateEnds();
            }
        }

        // Poison is a flag, not a state, so it is checked apart from the state branches and can
        // overlap jumping or running.
        if (poison)
		{
			if (timePoison < maxTimePoison)
			{
				timePoison += Time.deltaTime;
			} else {
				// Must stop the same particle variant the trigger callbacks started for this
				// opponent team code.
				if (GameManager.Instance.cpuPlayerAI.playersTeam == "ATM")
				{
                    playerPoisonRedParticles.Stop();
                } else if (GameManager.Instance.cpuPlayerAI.playersTeam == "PAL")
				{
                    playerPoisonYellowParticles.Stop();
                } else {
                    playerPoisonParticles.Stop();
                }

                timePoison = 0F;
				poison = false;
				GameManager.Instance.ResetTriggers(playerGrabbedAnimator);
				// With poison now false, each call clears its own input flag, provided
				// TheUserCanMoveThePlayer allows it at this moment.
				Jump(false);
				Kick(false);
				Left(false);
				Right(false);
			}
		}

        // Only a player that is on the ground or jumping is electrocuted, so other status effects
        // are not overwritten.
        if (playerState == PlayerStates.OnGround || playerState == PlayerStates.Jumping)
        {
            if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Executing && massiveThunderParticles.isPlaying)
            {
                ElectrocuteThePlayer();
            }
        }
    }
	
	/// <summary>
	/// Scales the shadow with the height above the ground hit point and keeps its y fixed on the
	/// floor.
	/// </summary>
	private void DrawPlayerShadow()
	{
		float _distanceToTheFloor = gameObject.transform.position.y - hit.point.y;
		
		if (GameManager.Instance.matchState != GameManager.Match.Ended)
		{
			// Above 0.6 the shadow shrinks by half the height times 0.25 per frame while wider
			// than 0.65; at height 1.0 that is 0.125 per frame, so it can end a step below 0.65.
			if (_distanceToTheFloor > 0.6F)
			{
				if (shadow.transform.localScale.x > 0.65)
				{
					shadow.transform.localScale = new Vector3(shadow.transform.localScale.x - ((_distanceToTheFloor - (_distanceToTheFloor / 2)) * 0.25F), shadow.transform.localScale.y, shadow.transform.localScale.z - ((_distanceToTheFloor - (_distanceToTheFloor / 2)) * 0.25F));
				}
			}
			else
			{
				// Near the floor it grows by half the height times 0.5 per frame while narrower
				// than 0.8; at height 0.4 that adds 0.1.
				if (shadow.transform.localScale.x < 0.8)
				{
					shadow.transform.localScale = new Vector3(shadow.transform.localScale.x + ((_distanceToTheFloor - (_distanceToTheFloor / 2)) * 0.5F), shadow.transform.localScale.y, shadow.transform.localScale.z + ((_distanceToTheFloor - (_distanceToTheFloor / 2)) * 0.5F));
				}
			}
		}
		else
		{
			// After the match ends the shadow goes back to full size.
			shadow.transform.localScale = Vector3.one;
		}
		
		// Only x and z follow the player; y stays at the original floor point.
		shadow.transform.position = new Vector3(gameObject.transform.position.x, originalShadowPoint.y, gameObject.transform.position.z);
	}

    /// <summary>
    /// Moves the player only while it is on the ground or jumping and the user power-up is Ready or
    /// Ended. In any other state it snaps the ball to the power-up point once or clears every input
    /// flag.
    /// </summary>
    void FixedUpdate() {
		
		// Gestor "físico" del avance del player
        if ((playerState == PlayerStates.OnGround || playerState == PlayerStates.Jumping) &&
            (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ready ||
             GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ended))
        {
            if (GameManager.Instance.gameState == GameManager.Game.Running)
            {
                // Sampled once per physics step; the Action methods below compare against this
                // snapshot.
                stateInfo = playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0);

                // Correr
                if (playerInputLeft || playerInputRight)
                {
                    // A dash needs the counter at plus or minus 2 and the Playing state, so sudden
                    // death only runs.
                    if ((dash == -2 || dash == 2) && GameManager.Instance.matchState == GameManager.Match.Playing)
                        ActionDash();
                    else
                        ActionRun();
                }
                else
                {
                    // With no direction held, stop running; ActionStopRunning only acts in run or
                    // dash animations.
                    ActionStopRunning();
                }

                // Saltar
                if (playerInputJump)
                {
                    // Records that this jump input was handled, so a kick while airborne becomes a
                    // head shot.
                    IsPlayerJumping = true;
                    if (playerState == PlayerStates.OnGround)
                        ActionJump();
                    else if (playerState == PlayerStates.Jumping)
                        ActionHeadShot();
                }

                // Patear
                if (playerInputKick)
                {
                    // A kick in the air after a handled jump plays the head shot and clears the
                    // kick input.
                    if (playerState == PlayerStates.Jumping && IsPlayerJumping)
                    {
                        playerGrabbedAnimator.Play("Base Layer.Playerstandar_Head_Shot");
                        playerInputKick = false;
                        Kick(false);
                    }
                    else
                    {
                        ActionKick();
                    }
                }

                // PowerUp
                if (playerInputPowerUp)
                {
                    // Only arms the power-up; it launches later when the ball touches the player.
                    ActionGetReadyToPowerUp();
                }
            }
        }
        else
        {
            // During a starting power-up the ball is moved to the launch point once; a frozen game
            // skips this, and otherwise all input is dropped.
            if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Starting && !ballPositioned &&
                GameManager.Instance.gameState != GameManager.Game.Frozen)
            {
                ball.transform.position = powerUpTransform.position;
                ballPositioned = true;
            }
            else
            {
                Jump(false);
                Kick(false);
                Left(false);
                Right(false);
                PowerUp(false);
            }
        }
    }

	
	// Pruebas
	void WinMatch() 
	{ 	
		// Debug result: Next excludes its upper bound, so the user scores 6 to 9 and the CPU 1 to
		// 4, giving a win. A timeLeft of 0 ends the match, and in tournaments the scores are
		// copied to the current match.
		System.Random _random = new System.Random ();
		GameManager.Instance.userScore = (uint)_random.Next(6, 10);
		GameManager.Instance.cpuScore = (uint)_random.Next(1, 5);
		GameManager.Instance.timeLeft = 0;	
		
		if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
			Singleton<Blackboard>.Instance.currentTournamentMatch.ScoreLocal = (int)GameManager.Instance.userScore;
			Singleton<Blackboard>.Instance.currentTournamentMatch.ScoreVisitor = (int)GameManager.Instance.cpuScore;
		}
	}
	
	/// <summary>
	/// Mirror of WinMatch: the user scores 1 to 4 and the CPU 6 to 9, so this is always a loss.
	/// </summary>
	void LoseMatch() 
	{ 
		System.Random _random = new System.Random ();
		GameManager.Instance.userScore = (uint)_random.Next(1, 5);
		GameManager.Instance.cpuScore = (uint)_random.Next(6, 10);
		GameManager.Instance.timeLeft = 0;
		
		if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
			Singleton<Blackboard>.Instance.currentTournamentMatch.ScoreLocal = (int)GameManager.Instance.userScore;
			Singleton<Blackboard>.Instance.currentTournamentMatch.ScoreVisitor = (int)GameManager.Instance.cpuScore;
		}
	}
	
	/// <summary>
	/// One random score from 1 to 4 goes to both sides, so the result is always a draw.
	/// </summary>
	void DrawMatch() 
	{
		System.Random _random = new System.Random ();
		uint score = (uint)_random.Next(1, 5);
		
		GameManager.Instance.userScore = score;
		GameManager.Instance.cpuScore = score;
		GameManager.Instance.timeLeft = 0;	
		
		if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament) {
			Singleton<Blackboard>.Instance.currentTournamentMatch.ScoreLocal = (int)GameManager.Instance.userScore;
			Singleton<Blackboard>.Instance.currentTournamentMatch.ScoreVisitor = (int)GameManager.Instance.cpuScore;
		}
	}
	
	/// <summary>
	/// Debug panel laid out with fixed pixel rows, shifted 275 pixels left of the screen center;
	/// drawn only when activateOnGui is set.
	/// </summary>
	void OnGUI() {
		if (activateOnGui) {
			int screenWidth = Screen.width;
			float baseLeftPosition = screenWidth / 2f - 275;
			GUIStyle _style = new GUIStyle();
			_style.fontStyle = FontStyle.Bold;
			GUI.Label(new Rect(baseLeftPosition,650,200,100), string.Format("Stats"), _style);
			GUI.Label(new Rect(baseLeftPosition,600,200,100),string.Format("Hit: " + hit.point.y));
			GUI.Label(new Rect(baseLeftPosition,690,200,100),string.Format("Player state: " + playerState));
			GUI.Label(new Rect(baseLeftPosition,710,200,100),string.Format("Player hit difference: " + (gameObject.transform.position.y - hit.point.y)));
			
			if(GUI.Button(new Rect(baseLeftPosition,400,200,50),"WIN MATCH")) 
			{
				WinMatch();
			}
			
			if(GUI.Button(new Rect(baseLeftPosition,475,200,50),"LOSE MATCH")) 
			{
				LoseMatch();
			}
			
			if(GUI.Button(new Rect(baseLeftPosition,550,200,50),"DRAW MATCH")) 
			{
				DrawMatch();
			}
			
			if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
				// Each loop simulates the user's current league match with fixed-range scores and
				// then fetches the next; this button runs from the current stage to the last one,
				// then ends the live match as a win.
				if (GUI.Button (new Rect (baseLeftPosition + 250, 400, 200, 50), "WIN LEAGUE") && Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
					System.Random _random = new System.Random ();

					// i and j are read once at the click, so the count is Stages.Count minus
					// CurrentStage; with 10 stages and current stage 4 that is six simulated
					// matches.
					for (int i = CompetitionManager.Instance.CurrentLeague.Stages.Count, j = CompetitionManager.Instance.CurrentLeague.CurrentStage; j < i; j++) {

                        CompetitionManager.Instance.SimulatingTheWholeLeague = true;
                        Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreLocal = _random.Next(6, 10);
                        Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreVisitor = _random.Next(1, 5);
                        CompetitionManager.Instance.SimulateLeague(Singleton<Blackboard>.Instance.currentLeagueMatch);

                        Singleton<Blackboard>.Instance.currentLeagueMatch = CompetitionManager.Instance.CurrentLeague.GetNextMatchForUser();
					}
					
					
					GameManager.Instance.userScore = (uint)_random.Next(6, 10);
					GameManager.Instance.cpuScore = (uint)_random.Next(1, 5);
					GameManager.Instance.timeLeft = 0;	
				}
				
				// Same loop with losing scores; it stops one stage earlier than the win button.
				if (GUI.Button (new Rect (baseLeftPosition + 250, 475, 200, 50), "LOSE LEAGUE") && Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
					System.Random _random = new System.Random ();
					
					// With 10 stages and current stage 4, j runs from 4 to 8, simulating five
					// matches.
					for (int i = CompetitionManager.Instance.CurrentLeague.Stages.Count, j = CompetitionManager.Instance.CurrentLeague.CurrentStage; j < i -1; j++) {

                        CompetitionManager.Instance.SimulatingTheWholeLeague = true;
                        Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreLocal = _random.Next(1, 5);
                        Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreVisitor = _random.Next(6, 10);
                        CompetitionManager.Instance.SimulateLeague(Singleton<Blackboard>.Instance.currentLeagueMatch);

                        Singleton<Blackboard>.Instance.currentLeagueMatch = CompetitionManager.Instance.CurrentLeague.GetNextMatchForUser();
					}
					
					
					GameManager.Instance.userScore = (uint)_random.Next(1, 5);
					GameManager.Instance.cpuScore = (uint)_random.Next(6, 10);
					GameManager.Instance.timeLeft = 0;	
				}
				
				
				// Stops three stages before the end and then wins the live match.
				if (GUI.Button (new Rect (baseLeftPosition + 500, 400, 200, 50), "ADVANCE LEAGUE TO WIN") && Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
					System.Random _random = new System.Random ();
					
					// With 10 stages and current stage 4, j runs from 4 to 6, simulating three
					// matches.
					for (int i = CompetitionManager.Instance.CurrentLeague.Stages.Count, j = CompetitionManager.Instance.CurrentLeague.CurrentStage; j < i -3; j++) {
						CompetitionManager.Instance.SimulatingTheWholeLeague = true;
						Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreLocal = _random.Next (6, 10);
						Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreVisitor = _random.Next (1, 5);
						CompetitionManager.Instance.SimulateLeague (Singleton<Blackboard>.Instance.currentLeagueMatch);

                        Singleton<Blackboard>.Instance.currentLeagueMatch = CompetitionManager.Instance.CurrentLeague.GetNextMatchForUser();
					}
					
					
					GameManager.Instance.userScore = (uint)_random.Next(6, 10);
					GameManager.Instance.cpuScore = (uint)_random.Next(1, 5);
					GameManager.Instance.timeLeft = 0;	
				}
				
				// Stops three stages before the end and then loses the live match.
				if (GUI.Button (new Rect (baseLeftPosition + 500, 475, 200, 50), "ADVANCE LEAGUE TO LOSE") && Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League) {
					System.Random _random = new System.Random ();
					
					for (int i = CompetitionManager.Instance.CurrentLeague.Stages.Count, j = CompetitionManager.Instance.CurrentLeague.CurrentStage; j < i -3; j++) {
						CompetitionManager.Instance.SimulatingTheWholeLeague = true;
						Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreLocal = _random.Next (1, 5);
						Singleton<Blackboard>.Instance.currentLeagueMatch.ScoreVisitor = _random.Next (6, 10);
						CompetitionManager.Instance.SimulateLeague (Singleton<Blackboard>.Instance.currentLeagueMatch);
						
                        Singleton<Blackboard>.Instance.currentLeagueMatch = CompetitionManager.Instance.CurrentLeague.GetNextMatchForUser();
					}
					
					
					GameManager.Instance.userScore = (uint)_random.Next(1, 5);
					GameManager.Instance.cpuScore = (uint)_random.Next(6, 10);
					GameManager.Instance.timeLeft = 0;	
				}
			}
		}
	}
	
	
	 /** ==================================================
	 * Métodos para cargar desde fichero las camisetas etc
	 * ==========================================
	 */
	void LoadJsonResources()
	{
		
		// Loads the Teams text asset from Resources and parses it with LitJson into an array of
		// code-to-name maps.
		TextAsset _json = Resources.Load("Teams", typeof(TextAsset)) as TextAsset;
		teamsDictionary = JsonMapper.ToObject<Dictionary<string, string>[]> (_json.text);
		
	}

	void SelectRandomTeam() 
	{
		// Twenty fixed team codes; Random.Range excludes the upper bound, so the index is 0 to 19.
		string[] _teams = new string[] {"ATM", "FCB", "ATH", "ELC", "GET", "SEV", "RMA", "VIL", "VAL", "EIB", "GRA", "UDA", "LEV", "MAL", "RAY", "CEL", "ESP", "RSO", "COR", "DEP"};
		int _randomIndex = UnityEngine.Random.Range (0, _teams.Length);
		
		playersTeam = _teams [_randomIndex];
		Debug.Log ("SELECTED TEAM: " + playersTeam);
		
		if (playerPosition == GameManager.SidePositions.Left) {
			emblem = GameObject.FindGameObjectWithTag ("Left Player Emblem");
			teamName = GameObject.FindGameObjectWithTag ("Left Player Team");
		} else {
			emblem = GameObject.FindGameObjectWithTag ("Right Player Emblem");
			teamName = GameObject.FindGameObjectWithTag ("Right Player Team");
		}
		// LoadSelectedTeam sets the emblem again afterward, together with the team label.
		emblem.GetComponent<UITexture> ().mainTexture = Resources.Load ("Teams/" + playersTeam + "_emblem", typeof(Texture2D)) as Texture2D;
	}

	void SelectRandomPlayer ()
	{
		// The random index is taken from the chosen team's player list in the Blackboard
		// dictionary; its shirt number becomes playerId.
		int _randomIndex = UnityEngine.Random.Range (0, Singleton<Blackboard>.Instance.playersDictionary [playersTeam].Count);
		playerId = Singleton<Blackboard>.Instance.playersDictionary [playersTeam] [_randomIndex].Number;
		
		Debug.Log ("SELECTED PLAYER: " + Singleton<Blackboard>.Instance.playersDictionary [playersTeam] [_randomIndex].NickName + " WITH NUMBER: " + Singleton<Blackboard>.Instance.playersDictionary [playersTeam] [_randomIndex].Number);
	}

	/// <summary>
	/// Points emblem and teamName at this side's UI objects, then fills them either from the
	/// TeamChallenge selection or from teamsDictionary.
	/// </summary>
	void LoadSelectedTeam() 
	{
		if (playerPosition == GameManager.SidePositions.Left) 
		{
			emblem = GameObject.FindGameObjectWithTag ("Left Player Emblem");
			teamName = GameObject.FindGameObjectWithTag ("Left Player Team");
		} else {                                                                          
			emblem = GameObject.FindGameObjectWithTag ("Right Player Emblem");
			teamName = GameObject.FindGameObjectWithTag ("Right Player Team");
		}

        // TeamChallenge returns early, so teamsDictionary is not searched in that mode.
        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge)
        {
            // A team index of -1 means the neutral kit: a fixed label and the BRIBERIX emblem are used
            // instead of a team.
            if (Singleton<Blackboard>.Instance.playerTeamIndex == -1)
            {
                teamName.GetComponent<UILabel>().text = "AlleRo";
                emblem.GetComponent<UITexture>().mainTexture = Resources.Load("Teams/BRIBERIX_emblem", typeof(Texture2D)) as Texture2D;
            }
            else
            {
                // playerTeamIndex indexes EmblemFather.teamNames, while the emblem path uses the
                // separate Blackboard playerTag.
                teamName.GetComponent<UILabel>().text = EmblemFather.teamNames[Singleton<Blackboard>.Instance.playerTeamIndex];
                emblem.GetComponent<UITexture>().mainTexture = Resources.Load("Teams/" + Singleton<Blackboard>.Instance.playerTag + "_emblem", typeof(Texture2D)) as Texture2D;
            }
            return;
        }

        // The first map that contains the code sets the label; if none does, the label keeps its
        // scene text.
        for (int i = 0; i < teamsDictionary.Length; i++) 
		{
			if (teamsDictionary[i].ContainsKey(playersTeam)) 
			{
				teamName.GetComponent<UILabel> ().text = teamsDictionary [i] [playersTeam];
				break;	
			}
		}

		emblem.GetComponent<UITexture> ().mainTexture = Resources.Load ("Teams/" + playersTeam + "_emblem", typeof(Texture2D)) as Texture2D;
	}

	/// <summary>
	/// Finds the player record, then walks every child SpriteRenderer and loads the sprite for its
	/// tag. Custom players take head, eye, mouth and nose art from a per-player team folder; other
	/// players use shared body-part folders.
	/// </summary>
	void LoadSelectedPlayer()
	{
        // TeamChallenge uses the player editor's choices instead of a team record.
        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge)
        {
            LoadEditorPlayer();
            return;
        }

        // Kit index: 1 and 2 load from the second and third kit folders, and 0 or any other value
        // loads the first kit.
        int _clothSelected = Singleton<Blackboard>.Instance.clothes;

        // A number not found in this list leaves selectedPlayer null, and the check below then
        // picks a random player from the list.
        List<PlayerObject> _checkIfTheSelectedPlayerExist = Singleton<Blackboard>.Instance.playersDictionary[playersTeam];
		foreach (PlayerObject _playerObject in _checkIfTheSelectedPlayerExist) 
		{
			if (_playerObject.Number == playerId) 
			{
				selectedPlayer = _playerObject;
				break;
			}
		}
				
		if (selectedPlayer == null) 
		{
			Debug.Log("Error selecting the player. Selecting one random...");
			selectedPlayer = _checkIfTheSelectedPlayerExist[UnityEngine.Random.Range(0, _checkIfTheSelectedPlayerExist.Count)];
		}

		// Without the true argument, only renderers on active children are returned.
		SpriteRenderer[] _spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
		
		// Pads the number to two digits, so 7 becomes "07" in paths like
		// "Tex/Team/{team}/Players/{team}_07/".
		string _playerId = playerId.ToString("D2");
	
		foreach (SpriteRenderer _spriteRenderer in _spriteRenderers) 
		{
			// Only non-custom players with a real hair name get a new hair sprite; otherwise the
			// renderer keeps its scene sprite.
			if(_spriteRenderer.transform.tag == "Hair"){
				if(selectedPlayer.Custom == false && selectedPlayer.Hair != "NONE_HAIR" && selectedPlayer.Hair != "No_Hair"){
					string _spritePath = "Tex/BodyParts/Hairs/" + selectedPlayer.Hair;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
				}	
			} else if (_spriteRenderer.transform.tag == "Head"){
				if(selectedPlayer.Custom){
					string _spritePath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + _playerId + "/" + selectedPlayer.Head;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
				} else {
					string _spritePath = "Tex/BodyParts/Heads/" + selectedPlayer.Head;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
				}
			} else if (_spriteRenderer.transform.tag == "Eye_Normal"){
				if(selectedPlayer.Custom){
					string _spritePath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + _playerId + "/" + selectedPlayer.Eyes;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(true);
				} else {
					string _spritePath = "Tex/BodyParts/Eyes/" + selectedPlayer.Eyes;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
				}					
			} else if (_spriteRenderer.transform.tag == "Eye_Angry"){
				if(selectedPlayer.Custom){
					// Expression variants come from the Normal file name, for example
					// "Eyes_Normal_2" becomes "Eyes_Angry_2"; these renderers are switched off and
					// only the Normal ones are active.
					string _spritePath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + _playerId + "/" + selectedPlayer.Eyes.Replace("Normal", "Angry"); 
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				} else {
					string _spritePath = "Tex/BodyParts/Eyes/" + selectedPlayer.Eyes.Replace("Normal", "Angry");
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				}
			} else if (_spriteRenderer.transform.tag == "Eye_Happy"){
				if(selectedPlayer.Custom){
					string _spritePath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + _playerId + "/" + selectedPlayer.Eyes.Replace("Normal", "Happy"); 
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				} else {
					string _spritePath = "Tex/BodyParts/Eyes/" + selectedPlayer.Eyes.Replace("Normal", "Happy");
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				}
			} else if (_spriteRenderer.transform.tag == "Mouth_Angry"){
				if(selectedPlayer.Custom){
					string _spritePath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + _playerId + "/" + selectedPlayer.Mouth.Replace("Normal", "Angry"); 
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				} else {
					string _spritePath = "Tex/BodyParts/Mouths/" + selectedPlayer.Mouth.Replace("Normal", "Angry");
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				}
			} else if (_spriteRenderer.transform.tag == "Mouth_Happy"){
				if(selectedPlayer.Custom){
					string _spritePath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + _playerId + "/" + selectedPlayer.Mouth.Replace("Normal", "Happy"); 
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				} else {
					string _spritePath = "Tex/BodyParts/Mouths/" + selectedPlayer.Mouth.Replace("Normal", "Happy");
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				}					
			} else if (_spriteRenderer.transform.tag == "Mouth_Mouth"){
				if(selectedPlayer.Custom){
					// The Mouth_Mouth variant replaces "Normal" with "Mouth" in the mouth name,
					// and its renderer is switched off like the other variants.
					string _spritePath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + _playerId + "/" + selectedPlayer.Mouth.Replace("Normal", "Mouth"); 
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				} else {
					string _spritePath = "Tex/BodyParts/Mouths/" + selectedPlayer.Mouth.Replace("Normal", "Mouth");
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(false);
				}		
			} else if (_spriteRenderer.transform.tag == "Mouth_Normal"){
				if(selectedPlayer.Custom){
					string _spritePath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + _playerId + "/" + selectedPlayer.Mouth; 
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(true);
				} else {
					string _spritePath = "Tex/BodyParts/Mouths/" + selectedPlayer.Mouth;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					_spriteRenderer.gameObject.SetActive(true);
				}
			} else if (_spriteRenderer.transform.tag == "Nose"){
				if(selectedPlayer.Custom){
					string _spritePath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + _playerId + "/" + selectedPlayer.Nose; 
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
				} else {
					string _spritePath = "Tex/BodyParts/Noses/" + selectedPlayer.Nose;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
						
					_spriteRenderer.sprite = _newSprite;
				}
			} else if (_spriteRenderer.transform.tag == "Beard"){
				
				// Non-custom players start with no beard and load one unless the name is
				// "No_Beard"; custom players always end with no beard sprite.
				if(!selectedPlayer.Custom){
					_spriteRenderer.sprite = null;
					Resources.UnloadAsset(_spriteRenderer.sprite);

					if(selectedPlayer.Beard != null || selectedPlayer.Beard == string.Empty){
						if(selectedPlayer.Beard != "No_Beard"){
							string _spritePath = "Tex/BodyParts/Beards/" + selectedPlayer.Beard;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;	
						}
					}
				} else {
					_spriteRenderer.sprite = null;
					Resources.UnloadAsset(_spriteRenderer.sprite);
				}
			} else if (_spriteRenderer.transform.tag == "Body"){
				// Goalkeepers take kit parts from the Portero folder and skip the kit switch
				// through continue.
				if(selectedPlayer.GoalKeeper){
					string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					continue;
				}
				// For example kit 1 for the Body tag loads "Tex/Team/{team}/Cloth/2a
				// Equipacion/{TeamId}_Body".
				switch (_clothSelected)
				{
				    case 0:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 1:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 2:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						default:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
				}
			} else if (_spriteRenderer.transform.tag == "Shorts_Right"){
				if(selectedPlayer.GoalKeeper){
					string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					continue;
				}
				switch (_clothSelected)
				{
				    case 0:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 1:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 2:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						default:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
				}
			} else if (_spriteRenderer.transform.tag == "Shorts_Left"){
				if(selectedPlayer.GoalKeeper){
					string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					continue;
				}
				switch (_clothSelected)
				{
				    case 0:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 1:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 2:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						default:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
				}
			} else if (_spriteRenderer.transform.tag == "Foot_Left"){
				if(selectedPlayer.GoalKeeper){
					// Both foot renderers load the same "_Foot" file, not one per tag.
					string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + selectedPlayer.TeamId + "_Foot";
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					continue;
				}
				switch (_clothSelected)
				{
				    case 0:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_Foot";
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 1:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + selectedPlayer.TeamId + "_Foot";
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 2:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + selectedPlayer.TeamId + "_Foot";
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						default:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_Foot";
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
				}
			} else if (_spriteRenderer.transform.tag == "Foot"){
				if(selectedPlayer.GoalKeeper){
					string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + selectedPlayer.TeamId + "_Foot";
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					continue;
				}
				switch (_clothSelected)
				{
				    case 0:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_Foot";
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 1:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + selectedPlayer.TeamId + "_Foot";
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 2:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + selectedPlayer.TeamId + "_Foot";
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						default:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_Foot";
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
				}
			} else if (_spriteRenderer.transform.tag == "Shoulder_Left"){
				if(selectedPlayer.GoalKeeper){
					string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					continue;
				}
				switch (_clothSelected)
				{
				    case 0:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 1:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 2:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						default:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
				}
			} else if (_spriteRenderer.transform.tag == "Shoulder_Right"){
				if(selectedPlayer.GoalKeeper){
					string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
					Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
					
					_spriteRenderer.sprite = _newSprite;
					continue;
				}
				switch (_clothSelected)
				{
				    case 0:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 1:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						case 2:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
						default:
						{
							string _spritePath = "Tex/Team/" + playersTeam + "/Cloth/" + selectedPlayer.TeamId + "_" + _spriteRenderer.transform.tag;
							Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
							
							_spriteRenderer.sprite = _newSprite;
							break;
						}
				}
			} else if (_spriteRenderer.transform.tag == "Arm_Left"){
				// Skin parts combine the skin color with the part variant into a folder name and
				// use the tag as the file name.
				string _spritePath = "Tex/BodyParts/Skins/" + selectedPlayer.SkinColor + selectedPlayer.Arm_Left + "/" + _spriteRenderer.transform.tag;
				Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
				_spriteRenderer.sprite = _newSprite;
			} else if (_spriteRenderer.transform.tag == "Arm_Right"){
				string _spritePath = "Tex/BodyParts/Skins/" + selectedPlayer.SkinColor + selectedPlayer.Arm_Right + "/" + _spriteRenderer.transform.tag;
				Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
				_spriteRenderer.sprite = _newSprite;
			} else if (_spriteRenderer.transform.tag == "Hand_Left"){
				// Goalkeepers get glove sprites in place of bare hands.
				string _spritePath = "Tex/BodyParts/Skins/" + selectedPlayer.SkinColor + selectedPlayer.Hand_Left + "/" + ((selectedPlayer.GoalKeeper) ? "Glove_Left": _spriteRenderer.transform.tag);
				Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
				_spriteRenderer.sprite = _newSprite;
			} else if (_spriteRenderer.transform.tag == "Hand_Right"){
				string _spritePath = "Tex/BodyParts/Skins/" + selectedPlayer.SkinColor + selectedPlayer.Hand_Right + "/" + ((selectedPlayer.GoalKeeper) ? "Glove_Right": _spriteRenderer.transform.tag);
				Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
				_spriteRenderer.sprite = _newSprite;
			} else if (_spriteRenderer.transform.tag == "Leg_Left"){
				string _spritePath = "Tex/BodyParts/Skins/" + selectedPlayer.SkinColor + selectedPlayer.Leg_Left + "/" + _spriteRenderer.transform.tag;
				Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
				_spriteRenderer.sprite = _newSprite;
			}
			else if (_spriteRenderer.transform.tag == "Leg_Right"){
				string _spritePath = "Tex/BodyParts/Skins/" + selectedPlayer.SkinColor + selectedPlayer.Leg_Right + "/" + _spriteRenderer.transform.tag;
				Sprite _newSprite = Resources.Load(_spritePath, typeof(Sprite)) as Sprite;
				_spriteRenderer.sprite = _newSprite;
			} else if (_spriteRenderer.transform.tag == "Shadow"){
				// The shadow renderer gets no new sprite; it is kept for DrawPlayerShadow together
				// with its starting position.
				shadow = _spriteRenderer;
				originalShadowPoint = shadow.transform.position;
			}
		}
		
		// The nickname always goes to the label found in Awake.
		leftPlayerName.GetComponent<UILabel>().text = selectedPlayer.NickName;
	}
	
	/// <summary>
	/// Builds the player from the static editor selections in PlayerEditorFather; each
	/// LoadAssetToPlayer call scans every child renderer again, including inactive ones.
	/// </summary>
	void LoadEditorPlayer()
	{
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Head.ToString(), PlayerEditorFather.headSelected);
		// A "No_Hair" choice clears the hair sprite instead of loading one.
		if (PlayerEditorFather.hairSelected.Contains("No_Hair"))
		{
			LoadNothingToPlayer(PlayerEditorFather.bodyTag.Hair.ToString());
		}
		else
		{
			LoadAssetToPlayer(PlayerEditorFather.bodyTag.Hair.ToString(), PlayerEditorFather.hairSelected);
		}
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Eye_Normal.ToString(), PlayerEditorFather.eyesSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Eye_Angry.ToString(), PlayerEditorFather.eyesSelected.Replace("Normal", "Angry"));
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Eye_Happy.ToString(), PlayerEditorFather.eyesSelected.Replace("Normal", "Happy"));
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Nose.ToString(), PlayerEditorFather.noseSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Mouth_Normal.ToString(), PlayerEditorFather.mouthSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Mouth_Angry.ToString(), PlayerEditorFather.mouthSelected.Replace("Normal", "Angry"));
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Mouth_Happy.ToString(), PlayerEditorFather.mouthSelected.Replace("Normal", "Happy"));
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Mouth_Mouth.ToString(), PlayerEditorFather.mouthSelected.Replace("Normal", "Mouth"));
		if (PlayerEditorFather.beardSelected.Contains("No_Beard"))
		{
			LoadNothingToPlayer(PlayerEditorFather.bodyTag.Beard.ToString());
		}else{
			LoadAssetToPlayer(PlayerEditorFather.bodyTag.Beard.ToString(), PlayerEditorFather.beardSelected);
		}
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Leg_Left.ToString(), PlayerEditorFather.leftLegSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Leg_Right.ToString(), PlayerEditorFather.rightLegSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Arm_Left.ToString(), PlayerEditorFather.leftArmSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Arm_Right.ToString(), PlayerEditorFather.rightArmSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Hand_Left.ToString(), PlayerEditorFather.leftHandSelected);
		LoadAssetToPlayer(PlayerEditorFather.bodyTag.Hand_Right.ToString(), PlayerEditorFather.rightHandSelected);
		
		// Clothes go on after the body parts; they use the tag names in
		// PlayerEditorFather.ClothesTag.
		LoadClothesToPlayer();
		
		
		// The shadow must still be found here, because DrawPlayerShadow uses it every frame.
		SpriteRenderer[] _spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer _spriteRenderer in _spriteRenderers) 
		{
			if (_spriteRenderer.transform.tag == "Shadow"){
				shadow = _spriteRenderer;
				originalShadowPoint = shadow.transform.position;
			}
		}
		// Falls back to "PLAYER" when no editor name is stored.
		leftPlayerName.GetComponent<UILabel>().text = EncryptedPlayerPrefs.GetString("EditorPlayerName", "PLAYER");
	}
	
	void LoadClothesToPlayer()
	{
		// The neutral kit applies only when TeamChallenge has no team (index -1); its paths are
		// fixed.
		if(Singleton<Blackboard>.Instance.playerTeamIndex == -1 && Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge)
		{
			LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Body");
			LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(), "Tex/Team/Val/Cloth/Val_Shorts_Left");
			LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(), "Tex/Team/Val/Cloth/Val_Shorts_Right");
			LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Shoulder_Left");
			LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Shoulder_Right");
			LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Foot");
			LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Foot");
		}
		else
		{
			// Kit 0, 1 or 2 picks the first, second or third kit folder, and other values use the
			// first; the team comes from the stored "Player_Tag".
			int _kit = EncryptedPlayerPrefs.GetInt("Editor_Player_EQ", 0);
			string _path;
			string _tag = EncryptedPlayerPrefs.GetString ("Player_Tag");
			switch (_kit)
			{
				case 0:
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Body.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(), _path);
					
					// Both foot renderers load the same Foot file.
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(), _path);
					break;
					
				case 1:
					_path = "Tex/Team/" + _tag +"/Cloth/2a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Body.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/2a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/2a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/2a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/2a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/2a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/2a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(), _path);
					break;
					
				case 2:
					_path = "Tex/Team/" + _tag +"/Cloth/3a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Body.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/3a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/3a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/3a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/3a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/3a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/3a Equipacion/" + _tag + "_" + PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(), _path);
					break;
					
				default:
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Body.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Body.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shorts_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shorts_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shorts_Right.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shoulder_Left.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Shoulder_Right.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Shoulder_Right.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot_Left.ToString(), _path);
					
					_path = "Tex/Team/" + _tag +"/Cloth/" + _tag + "_" + PlayerEditorFather.ClothesTag.Foot.ToString();
					LoadAssetToPlayer(PlayerEditorFather.ClothesTag.Foot.ToString(), _path);
					break;
			}
		}
	}
	
	/// <summary>
	/// Every renderer with the tag gets the sprite, including inactive ones, so hidden expression
	/// renderers are filled too; a missing path makes Resources.Load return null and the part shows
	/// nothing.
	/// </summary>
	void LoadAssetToPlayer(string tag, string assetPath)
	{
		SpriteRenderer[] _spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		foreach (SpriteRenderer _spriteRenderer in _spriteRenderers) 
		{
			if (_spriteRenderer.transform.tag == tag){
				Sprite _newSprite = Resources.Load(assetPath, typeof(Sprite)) as Sprite;
				
				// The sprite is cleared before the new one is assigned.
				_spriteRenderer.sprite = null;
				Resources.UnloadAsset(_spriteRenderer.sprite);
				
				_spriteRenderer.sprite = _newSprite;
			}
		}
	}
	
	/// <summary>
	/// Clears the sprite of every renderer with the tag, used for "no hair" and "no beard" choices.
	/// </summary>
	void LoadNothingToPlayer(string tag)
	{
		SpriteRenderer[] _spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		foreach (SpriteRenderer _spriteRenderer in _spriteRenderers) 
		{
			if (_spriteRenderer.transform.tag == tag){
				_spriteRenderer.sprite = null;
				Resources.UnloadAsset(_spriteRenderer.sprite);
			}
		}
	}
	
	/** ==================================================
	 * Acciones específicas de cada método que hace el user
	 * ==================================================
	 */
	void ActionStopDashing()
	{
		// Called when a power-up begins while dashing: switches to Idle and drops horizontal speed
		// but keeps vertical speed.
		playerGrabbedAnimator.StopPlayback();
		playerGrabbedAnimator.Play("Base Layer.Playerstandar_Idle");
		playerGrabbedRigidbody.velocity = new Vector2(0, playerGrabbedRigidbody.velocity.y);
		dashParticleSystem.Stop();
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionStopDashing();
		}
	}
	
	/// <summary>
	/// Dash animation names depend on the side: for the left side, moving left plays dash_Back and
	/// moving right plays dash; the right side is the reverse.
	/// </summary>
	void ActionDash()
    {
        ChallengeManager.Instance.SprintUsedInMatch = true;
        // Velocity is set only when the dash animation is not already playing, so a held dash sets
        // speed once and then leaves it to physics.
        if (playerPosition == GameManager.SidePositions.Left)
        {
            if (dash == -2)
            {
                if (stateInfo.nameHash != Animator.StringToHash("Base Layer.Playerstandar_dash_Back"))
                {
                    playerGrabbedAnimator.Play("Base Layer.Playerstandar_dash_Back");
                    playerGrabbedRigidbody.velocity = new Vector2(-dashVelocity, playerGrabbedRigidbody.velocity.y);
                }
            }
            else if (dash == 2)
            {
                if (stateInfo.nameHash != Animator.StringToHash("Base Layer.Playerstandar_dash"))
                {
                    playerGrabbedAnimator.Play("Base Layer.Playerstandar_dash");
                    playerGrabbedRigidbody.velocity = new Vector2(dashVelocity, playerGrabbedRigidbody.velocity.y);
                }
            }
        }
        else if (playerPosition == GameManager.SidePositions.Right)
        {
            if (dash == -2)
            {
                if (stateInfo.nameHash != Animator.StringToHash("Base Layer.Playerstandar_dash"))
                {
                    playerGrabbedAnimator.Play("Base Layer.Playerstandar_dash");
                    playerGrabbedRigidbody.velocity = new Vector2(-dashVelocity, playerGrabbedRigidbody.velocity.y);
                }
            }
            else if (dash == 2)
            {
                if (stateInfo.nameHash != Animator.StringToHash("Base Layer.Playerstandar_dash_Back"))
                {
                    playerGrabbedAnimator.Play("Base Layer.Playerstandar_dash_Back");
                    playerGrabbedRigidbody.velocity = new Vector2(dashVelocity, playerGrabbedRigidbody.velocity.y);
                }
            }
        }
        // The sound plays on each physics step where horizontal speed exactly equals dashVelocity.
        if (Math.Abs(playerGrabbedRigidbody.velocity.x) == Math.Abs(dashVelocity))
        {
            Singleton<SoundManager>.Instance.playSfx("FX_Dash");
        }

		dashParticleSystem.Play();
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionDash();
		}
	}
	/// <summary>
	/// Sets horizontal speed to plus or minus speedVelocity. Left is handled before right, so with
	/// both held the right side's speed is the one that stays.
	/// </summary>
	void ActionRun()
	{
		int _direction = 0;
		
		// Run triggers fire only on the ground and only from Idle, or to switch direction; in the
		// air only the velocity changes.
		if (playerInputLeft)
		{
			_direction = -1;
			if (playerState == PlayerStates.OnGround)
			{
				if (stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Idle"))
				{
					if (playerPosition == GameManager.SidePositions.Left) 
					{
						playerGrabbedAnimator.SetTrigger("RunBackwards");
					} else if (playerPosition == GameManager.SidePositions.Right) 
					{
						playerGrabbedAnimator.SetTrigger("RunForward");
					}
				}
				else if (stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run_Back") && playerPosition == GameManager.SidePositions.Right)
				{
					// For the right side, moving left is forward, so a backward run is switched to
					// forward.
					playerGrabbedAnimator.SetTrigger("RunForward");
				}
			}
		
			// The vertical velocity is kept, so running does not cancel a jump.
			playerGrabbedRigidbody.velocity = new Vector2(_direction * speedVelocity, playerGrabbedRigidbody.velocity.y);
			
			if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
			{
				onlineComponent.ActionRunWithVelocity(playerGrabbedRigidbody.velocity);	
			}
		}
		// Mirror of the left branch, with the forward and backward triggers swapped for the right
		// side.
		if (playerInputRight)
		{
			_direction = 1;
			if (playerState == PlayerStates.OnGround)
			{
				if (stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Idle"))
				{
					if (playerPosition == GameManager.SidePositions.Left) 
					{
						playerGrabbedAnimator.SetTrigger("RunForward");
					} else if (playerPosition == GameManager.SidePositions.Right) 
					{
						playerGrabbedAnimator.SetTrigger("RunBackwards");
					}
				}
				else if (stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run") && playerPosition == GameManager.SidePositions.Right)
				{
					playerGrabbedAnimator.SetTrigger("RunBackwards");
				}
			}
			playerGrabbedRigidbody.velocity = new Vector2(_direction * speedVelocity, playerGrabbedRigidbody.velocity.y);
			
			if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
			{
				onlineComponent.ActionRunWithVelocity(playerGrabbedRigidbody.velocity);	
			}
		}
	}
	
	void ActionStopRunning()
	{
		// Only run and dash animations are stopped; a jumping player keeps its horizontal speed.
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run") ||
			stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run_Back") ||
				stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_dash") ||
					stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_dash_Back"))
		{
			playerGrabbedAnimator.SetTrigger("StopRunning");
			playerGrabbedRigidbody.velocity = new Vector2(0, playerGrabbedRigidbody.velocity.y);
			if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
			{
				onlineComponent.ActionStopRunning();
			}
		}
	}
	
	/// <summary>
	/// Starts a jump by setting the vertical speed to jumpVelocity and keeping the horizontal
	/// speed, then clears the jump input. In online games the jump is sent on every call.
	/// </summary>
	void ActionJump()
	{
		AnimatorStateInfo inTheAir = playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0);
		if (!(Animator.StringToHash("Base Layer.Playerstandar_Jump").Equals(inTheAir)))
		{
			if (!(Animator.StringToHash("Base Layer.Playerstandar_Head_Shot").Equals(inTheAir)))
			{
				if (!(Animator.StringToHash("Base Layer.Playerstandar_Tired").Equals(inTheAir)))
                {
					playerGrabbedAnimator.SetTrigger("Jump");
					playerGrabbedRigidbody.velocity = new Vector2(playerGrabbedRigidbody.velocity.x, jumpVelocity);
					playerInputJump = false;
					Jump(false);
				}
			}
		}
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionJump();
		}
	}
	
	/// <summary>
	/// Plays the head shot in the air and clears the jump input so it fires once per press.
	/// </summary>
	void ActionHeadShot()
	{
		if (playerInputJump) 
		{
			playerGrabbedAnimator.Play("Base Layer.Playerstandar_Head_Shot");
			playerInputJump = false;
			Jump(false);
			if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
			{
				onlineComponent.ActionHeadshot();
			}
		}
	}
	
	/// <summary>
	/// A foot shot starts only from Idle or a run animation; in other states the kick input stays
	/// set and is retried on the next physics step.
	/// </summary>
	void ActionKick()
	{
		if (stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Idle") ||
			stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run") ||
				stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run_Back")) 
		{				
			playerGrabbedAnimator.Play("Base Layer.Playerstandar_Foot_Shot");
			playerInputKick = false;
			Kick(false);
			
		}
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionKick();
		}
	}

    /// <summary>
    /// Arms the charged power-up: state becomes Ready and the charge timer restarts at once, so the
    /// bar refills while the power-up waits for ball contact.
    /// </summary>
    void ActionGetReadyToPowerUp()
	{
		if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ended && powerUpReady == true) 
		{
			powerUpReady = false;
			powerUpFire.GetComponent<UITexture>().mainTexture = Resources.Load("Prefabs/Menu/Powerup-Fire-Disabled", typeof(Texture2D)) as Texture2D;
			ResetPowerUpTimer();
			GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ready;
			if (powerUpParticleSystem.isStopped) powerUpParticleSystem.Play();
		}	
		// Cleared in every case, so a press while not charged is dropped, not kept.
		playerInputPowerUp = false;
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionReadyToPowerUp();
		}
	}

	/// <summary>
	/// Traps the player in a bubble: inputs and velocity are cleared, and the ball is sent back
	/// with the sign of its horizontal speed reversed at 2 units and an upward speed of 5.
	/// </summary>
	public void GetThePlayerIntoTheBubble()
	{
		GameManager.Instance.ResetTriggers(playerGrabbedAnimator);
		Singleton<SoundManager>.Instance.playSfx("fx_bubble");
		playerState = PlayerStates.Bubbled;
		ballController.ballState = BallController.BallState.Normal;
		playerGrabbedRigidbody.velocity = Vector2.zero;
		// Negative gravity makes the trapped player float slowly upward.
		playerGrabbedRigidbody.gravityScale = -0.1F;
        bubbleCage = Instantiate(Resources.Load("Prefabs/Bubble_Cage")) as GameObject;
        bubbleCage.transform.position = this.gameObject.transform.position + (Vector3.up * 0.35f);

        playerGrabbedAnimator.StopPlayback();
        // For example, a ball moving at x 8 leaves at (-2, 5); a ball with x 0 goes straight up,
        // since Math.Sign(0) is 0.
        ballRigidbody.velocity = new Vector2(-Math.Sign(ballRigidbody.velocity.x) * 2F, 5);
    }

    public void GetThePlayerOutOfTheBubble()
    {
        Singleton<SoundManager>.Instance.playSfx("fx_bubble");
        playerState = PlayerStates.OnGround;
        ballController.ballState = BallController.BallState.Normal;
        timeBubbled = 0f;
        // 1.5 is the normal gravityScale; Play also uses 1.5 as its grounded value.
        playerGrabbedRigidbody.gravityScale = 1.5F;
        if (bubbleCage != null && bubbleCage.GetComponent<SpriteRenderer>() != null)
        {
            bubbleCage.GetComponent<SpriteRenderer>().enabled = false;
        }
        // The cage sprite is hidden now and the object is destroyed one second later.
        Invoke("DestroyTheBubbleCage", 1f);
    }

    public void DestroyTheBubbleCage()
	{
		// Called through Invoke; the pending call is dropped if CancelInvoke runs first, for
		// example after a goal.
		Destroy(bubbleCage);
	}

    /// <summary>
    /// Paralyses the player: mass is multiplied by 100 so contacts barely move it, speed is zeroed
    /// and the ball is pushed away.
    /// </summary>
    public void ElectrocuteThePlayer()
	{
        Singleton<SoundManager>.Instance.playSfx("fx_electrocutado");
        playerState = PlayerStates.Electrocuted;
        ballRigidbody.velocity = new Vector2(-Math.Sign(ballRigidbody.velocity.x) * 2F, 2.5f);
        playerGrabbedAnimator.StopPlayback();
        // ElectrocutionEnds divides by the same factor, so the two must be paired; for example 50
        // becomes 5000 and then 50 again.
        playerGrabbedRigidbody.mass *= 100f;
        playerGrabbedRigidbody.velocity = Vector2.zero;

        if (ballController.ballState == BallController.BallState.Electric)
        {
            ballController.ballState = BallController.BallState.Normal;
        }

		// The red effect is used for one opponent team code; ElectrocutionEnds must stop the same
		// variant.
		if(GameManager.Instance.cpuPlayerAI.playersTeam == "RAY")
		{
            electrocutedRedParticleSystem.Play();
		} else
		{
            electrocutedParticleSystem.Play();
        }
	}

    public void ElectrocutionEnds()
	{
        playerState = PlayerStates.OnGround;
        // Reverses the multiply from ElectrocuteThePlayer.
        playerGrabbedRigidbody.mass /= 100f;
        
		if(GameManager.Instance.cpuPlayerAI.playersTeam == "RAY")
		{
            electrocutedRedParticleSystem.Stop();
        } else
		{
            electrocutedParticleSystem.Stop();
        }
        timeElectrocuted = 0f;
    }
	
	/// <summary>
	/// Same pattern as electrocution: mass times 100, zero speed and the ball pushed away, but
	/// BurnStateEnds sets mass back to exactly 50 instead of dividing.
	/// </summary>
	public void BurnThePlayer()
	{
        Singleton<SoundManager>.Instance.playSfx("fx_ardiendo");
        playerState = PlayerStates.Burn;
        ballRigidbody.velocity = new Vector2(-Math.Sign(ballRigidbody.velocity.x) * 2F, 2.5f);
        playerGrabbedAnimator.StopPlayback();
        playerGrabbedRigidbody.mass *= 100f;
        playerGrabbedRigidbody.velocity = Vector2.zero;

        if (ballController.ballState == BallController.BallState.Burn)
        {
            ballController.ballState = BallController.BallState.Normal;
        }

		// The blue variant is chosen by one opponent team code; BurnStateEnds stops both variants.
		if(GameManager.Instance.cpuPlayerAI.playersTeam == "VIL")
		{
			if(!burnBlueParticleSystem.isPlaying) burnBlueParticleSystem.Play();
		} else
		{
			if(!burnParticleSystem.isPlaying) burnParticleSystem.Play();
        }
	}

    public void BurnStateEnds()
	{
        playerState = PlayerStates.OnGround;
        // A fixed 50, the same value ResetPlayer and ActionStartThePowerUp use.
        playerGrabbedRigidbody.mass = 50f;
        burnBlueParticleSystem.Stop();
        burnParticleSystem.Stop();
        timeBurn = 0f;
    }

    /// <summary>
    /// Returns false while this player has a child PowerUpTypeE named with "MediumHeadTele" or a
    /// child PowerUpTypeC named with "MultiKick".
    /// </summary>
    bool CanBeTeleported()
    {
        if (gameObject.GetComponentInChildren<PowerUpTypeE>() != null && gameObject.GetComponentInChildren<PowerUpTypeE>().name.Contains("MediumHeadTele") ||
            gameObject.GetComponentInChildren<PowerUpTypeC>() != null && gameObject.GetComponentInChildren<PowerUpTypeC>().name.Contains("MultiKick"))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Hides the player for 2 seconds and moves it to the point over its side's goal; TeleportEnded
    /// brings it back.
    /// </summary>
    public void TeleportThePlayer()
    {
        playerState = PlayerStates.Teleported;

        // The departure effect plays only for two opponent team codes.
        if (GameManager.Instance.cpuPlayerAI.playersTeam == "SEV")
        {
            teleportFieldRedParticles.transform.position = myTransform.position;
            teleportFieldRedParticles.Play();
        } else if (GameManager.Instance.cpuPlayerAI.playersTeam == "CEL")
        {
            teleportFieldParticles.transform.position = myTransform.position;
            teleportFieldParticles.Play();
        }

        ballController.userPlayerIsTouchingTheBall = false;
        playerGrabbedAnimator.StopPlayback();

        // Resets child scale and rotation first, so the player comes back undistorted; the right
        // side only clears the body's local rotation.
        if (playerPosition == GameManager.SidePositions.Left)
        {
            for (int i = 0; i < myTransform.GetComponentsInChildren<Transform>().Length; i++)
            {
                Transform _part = myTransform.GetComponentsInChildren<Transform>()[i];
                _part.localScale = Vector3.one;
                _part.rotation = Quaternion.identity;
            }
        } else if (playerPosition == GameManager.SidePositions.Right)
        {
            for (int i = 0; i < myTransform.GetComponentsInChildren<Transform>().Length; i++)
            {
                Transform _part = myTransform.GetComponentsInChildren<Transform>()[i];
                _part.localScale = Vector3.one;
                if (_part.gameObject.name == "Player_Standar_Body")
                {
                    _part.localRotation = Quaternion.identity;
                }
            }
        }
        // While the GameObject is inactive its Update, FixedUpdate and trigger callbacks do not
        // run.
        gameObject.SetActive(false);

        // The ball is pushed toward the opposite side: (-2.5, 5) for the right side and (2.5, 5)
        // for the left.
        if (playerPosition == GameManager.SidePositions.Right)
        {
            myTransform.position = overTheRightGoalTransform.position;
            ballRigidbody.velocity = new Vector2(-2.5f, 5);
        } else if (playerPosition == GameManager.SidePositions.Left)
        {
            myTransform.position = overTheLeftGoalTransform.position;
            ballRigidbody.velocity = new Vector2(2.5f, 5);
        }

        ballController.ballState = BallController.BallState.Normal;
        Invoke("TeleportEnded", 2f);
    }

    /// <summary>
    /// Reactivates the player in Idle, plays the arrival effect for two opponent team codes and
    /// restarts the armed-power-up effect if the power-up is still Ready.
    /// </summary>
    public void TeleportEnded()
    {
        playerState = PlayerStates.OnGround;
        gameObject.SetActive(true);
        playerGrabbedAnimator.Play("Base Layer.Playerstandar_Idle");

        if (GameManager.Instance.cpuPlayerAI.playersTeam == "SEV")
        {
            teleportRedParticles.Play();
        }
		else if (GameManager.Instance.cpuPlayerAI.playersTeam == "CEL")
		{
            teleportParticles.Play();
        }

		playerState = PlayerStates.OnGround;
		
		if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ready && powerUpParticleSystem.isStopped)
		{
			powerUpParticleSystem.Play();	
		}
	}

    /// <summary>
    /// Freezes the player: triggers cleared, Idle, zero speed, the ball's velocity reversed, and
    /// the cage spawned after 0.1 seconds.
    /// </summary>
    public void FreezeThePlayer()
	{
        playerState = PlayerStates.Frozen;
        GameManager.Instance.ResetTriggers(playerGrabbedAnimator);
        playerGrabbedAnimator.StopPlayback();
        playerGrabbedAnimator.Play(Animator.StringToHash("Base Layer.Playerstandar_Idle"));
        playerGrabbedRigidbody.velocity = Vector2.zero;
        Invoke("InstanceTheIceCage", 0.1f);
        // Both velocity components are negated; for example (6, -2) becomes (-6, 2).
        ballRigidbody.velocity = new Vector2(-ballRigidbody.velocity.x, -ballRigidbody.velocity.y);

        if (ballController.ballState == BallController.BallState.Ice)
        {
            ballController.ballState = BallController.BallState.Normal;
        }
    }

    private void InstanceTheIceCage()
	{
		Singleton<SoundManager>.Instance.playSfx ("Fx_power_Ice");
		iceCage = Instantiate(Resources.Load("Prefabs/Ice_Cage")) as GameObject;
		iceCage.transform.position = this.gameObject.transform.position + (Vector3.up * 0.35f);
	}

    /// <summary>
    /// Breaks the cage: the sprite is hidden, the shatter particles play and the collider becomes a
    /// trigger so it no longer blocks; the object is destroyed one second later.
    /// </summary>
    public void UnfreezeThePlayer()
	{
		Singleton<SoundManager>.Instance.playSfx ("Fx_power_Ice_break");
		playerState = PlayerStates.OnGround;
        timeFrozen = 0f;

        if (iceCage != null && iceCage.GetComponent<SpriteRenderer>() != null)
        {
            iceCage.GetComponent<SpriteRenderer>().enabled = false;
        }

        if (iceCage != null && iceCage.GetComponentInChildren<ParticleSystem>() != null)
        {
            iceCage.GetComponentInChildren<ParticleSystem>().Play();
        }

        if (iceCage != null && iceCage.GetComponent<PolygonCollider2D>() != null)
        {
            iceCage.GetComponent<PolygonCollider2D>().isTrigger = true;
        }

        Invoke("DestroyTheIceCage", 1f);
    }

    private void DestroyTheIceCage()
	{
        Destroy(iceCage);
    }

    /*****************************************
	 * POWER UP
	 *****************************************
	 */
	
	public void StartThePowerUp()
	{
        // A short delay before starting; skipped once the match has ended.
        if (GameManager.Instance.matchState != GameManager.Match.Ended)
        {
            Invoke("ActionStartThePowerUp", 0.1f);
        }
	}
	
	/// <summary>
	/// Launch sequence: Starting now, ActionPowerUp after 2 seconds sets Executing and frees
	/// physics, and ActionPowerUpEnds after 3.75 seconds restores the match state. Trigger
	/// callbacks call it directly without the delay.
	/// </summary>
	private void ActionStartThePowerUp()
	{
		GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Starting;
		GameManager.Instance.matchState = GameManager.Match.PowerUp;
		
		ChallengeManager.Instance.PowerUpUsedInMatch = true;
		
		playerGrabbedRigidbody.velocity = Vector2.zero;
		
		// Starting while the CPU power-up is Executing shows the break effect at the ball and
		// pauses the game through GameManager.
		if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Executing) 
		{
			Singleton<SoundManager>.Instance.playSfx("FX_PowerUp_Stop", false);
			powerUpBreak.SetActive (true);
			powerUpBreak.transform.position = ball.transform.position;
			StartCoroutine(GameManager.Instance.Pause());
		}
		// In a frozen game, outside sudden death, the method stops here, leaving the state at
		// Starting and the break effect visible.
		if (GameManager.Instance.gameState == GameManager.Game.Frozen && GameManager.Instance.matchState != GameManager.Match.SuddenDeath) return;
		powerUpBreak.SetActive (false);
		
		powerUpParticleSystem.Stop();	
		
		// These names load a side-specific prefab, for example "Ice" on the left loads
		// "Prefabs/PowerUp_Ice_Left"; other names load "Prefabs/PowerUp_" plus the name.
		if (selectedPowerUp == "Ice" || selectedPowerUp == "Ice_MB" || selectedPowerUp.Contains("Multishot_Rock") || (selectedPowerUp.Contains("Poison") && selectedPowerUp != "MediumHeadPoison" || selectedPowerUp == "Crossbar3"))
		{
			powerUpPrefab = Instantiate(Resources.Load("Prefabs/PowerUp_" + selectedPowerUp + "_" + playerPosition)) as GameObject;
		} else {
			powerUpPrefab = Instantiate(Resources.Load("Prefabs/PowerUp_" + selectedPowerUp)) as GameObject;
		}
		powerUpFX = powerUpPrefab.GetComponent("PowerUpFX") as PowerUpFX;
		// Gives the effect this player, its side, the power-up name, its own instance and the
		// launch point.
		powerUpFX.ConfigureThePowerUp(gameObject, playerPosition, selectedPowerUp, powerUpPrefab, powerUpTransform.position);
		powerUpFX.StartThePowerUp();
	
		// A dash in progress is cancelled so it cannot go on through the power-up.
		if (dash == 2 || dash == -2)
		{
			dash = 0;
			dashParticleSystem.Stop();
		}
		
		ballRigidbody.velocity = Vector2.zero;
		
		// Both bodies are frozen until ActionPowerUp; the enemy is made light so the shot can push
		// it.
		ballRigidbody.isKinematic = true;
		playerGrabbedRigidbody.isKinematic = true;
		enemyRigidbody.mass = 1;
		
		if (playerGrabbedRigidbody.mass != 50)
		{
			playerGrabbedRigidbody.mass = 50;
		}
		
		ballPowerUpParticleSystem.Play();
		
		// Both steps can be cancelled by ActionForbidPowerUp or CancelInvoke before they run.
		Invoke("ActionPowerUp", 2F);
		Invoke("ActionPowerUpEnds", 3.75F);
		
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionStartThePowerUp();
		}
		
		// Reports the power-up by the entry id that LoadPowerUp always fills in.
		Singleton<SingletonAnalyticsManager>.Instance.ResourcePowerUpUsed(Singleton<Blackboard>.Instance.userPowerUpEntry["id"]);
	}
	
	private void ActionPowerUp() 
	{
		ballRigidbody.isKinematic = false;
		playerGrabbedRigidbody.isKinematic = false;
		// Calls the exit callback by hand to clear ballInsideTheTrigger when the shot is released.
		OnTriggerExit2D(ball.GetComponent<Collider2D>());
		GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Executing;
		
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionPowerUp();
		}
	}
	
	private void ActionPowerUpEnds() 
	{
		// The match goes back to Playing only from some other state, such as PowerUp, and only if
		// the CPU power-up is not starting; userPowerUpState stays Executing here.
		if (GameManager.Instance.matchState != GameManager.Match.Playing &&
			GameManager.Instance.matchState != GameManager.Match.Goal &&
				GameManager.Instance.matchState != GameManager.Match.Foul &&
					GameManager.Instance.matchState != GameManager.Match.Ended &&
						GameManager.Instance.cpuPowerUpState != GameManager.PowerUpStates.Starting)
		{
			GameManager.Instance.matchState = GameManager.Match.Playing;
		}
		// The enemy gets its normal mass back only if its own power-up has ended.
		if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
		{
			enemyRigidbody.mass = 50;
		}
		ballPositioned = false;
		powerUpParticleSystem.Stop();

		ballPowerUpParticleSystem.Stop();
		
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionPowerUpEnds();
		}
	}
	
	private void ActionForbidPowerUp()
	{
		// Only a power-up that is Ready or Starting is stopped; one already Executing runs to its
		// end.
		if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ready || GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Starting)
		{
			CancelInvoke("ActionPowerUp");
			CancelInvoke("ActionPowerUpEnds");
			RestorePhysicsNormalValues();
		}
		
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionForbidThePowerUp();
		}
	}
	
	/// <summary>
	/// Stuns the player: Tired animation, zero speed, stun effect on, the hit counter reset and the
	/// movement input flags cleared directly.
	/// </summary>
	private void ActionStunTheUser()
	{	
		Singleton<SoundManager>.Instance.playSfx("fx_mareado");
		playerState = PlayerStates.Stunned;
		playerGrabbedAnimator.StopPlayback();
		playerGrabbedAnimator.Play(Animator.StringToHash("Base Layer.Playerstandar_Tired"));
		playerGrabbedRigidbody.velocity = Vector2.zero;
		timesKickedTheUser = 0;
		if (!stunParticleSystem.gameObject.activeSelf) 
		{
			stunParticleSystem.gameObject.SetActive(true);
		}
		
		stunParticleSystem.Play();
		
		if (dashParticleSystem.isPlaying) 
		{
			dashParticleSystem.Stop();
		}
		playerInputJump = false;
		playerInputKick = false;
		playerInputRight = false;
		playerInputLeft = false;
		
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionStunTheUser();
		}
	}

	/// <summary>
	/// Always resets to OnGround and sends ReturnToNormal, even if the player was not stunned.
	/// </summary>
	private void ActionStunStateEnded()
	{
		timeStunned = 0f;
		playerState = PlayerStates.OnGround;
		playerGrabbedAnimator.SetTrigger("ReturnToNormal");
		stunParticleSystem.Stop();
		stunParticleSystem.gameObject.SetActive(false);
		
		if (Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online)
		{
			onlineComponent.ActionStunStateEnded();
		}
	}
	
	/* ************** */
	
	private void PowerUpManagement()
	{
		// Counts the charge down and sets the bar fill to 1 - timer / timeToPowerUp; with 20
		// seconds and 5 left the bar shows 0.75.
		if (powerUpTimer > 0) {
			
			if (fastPowerUp)
			{
				// At 60 fps the fast mode takes about 0.83 seconds off per frame.
				powerUpTimer -= Time.deltaTime * 50; 
			}
			else
			{
				powerUpTimer -= Time.deltaTime;
			}
			
			powerUpBar.fillAmount = 1f - powerUpTimer / timeToPowerUp;
			// A new charge cycle clears ballPositioned from the previous power-up.
			if (ballPositioned) 
			{
				ballPositioned = false;
			}
		} else if (powerUpTimer != 0)
		{
			// Power up launched
			GameManager.Instance.TurnOnThePowerUpButtonParticles();
			// Runs once: the timer is set to exactly 0 below, so this branch is skipped until
			// ResetPowerUpTimer. A timeToPowerUp of 0 leaves the timer at 0 from the start, so
			// neither branch runs and the charge never becomes ready.
			powerUpReady = true;
			Singleton<SingletonAnalyticsManager>.Instance.ResourcePowerUpReady(Singleton<Blackboard>.Instance.userPowerUpEntry["id"]);
			powerUpFire.GetComponent<UITexture>().mainTexture = Resources.Load("Prefabs/Menu/Powerup-Fire-Enabled", typeof(Texture2D)) as Texture2D;
			powerUpTimer = 0;
		}
	}
	
	/// <summary>
	/// Per-frame play logic: update state and timers, adjust jump gravity, refresh ball distances,
	/// release the ball-in-trigger flag when the ball is out of reach, then run the dash counter.
	/// </summary>
	private void Play() {
		UpdatePlayerState();

        if (playerState == PlayerStates.Jumping)
        {
            // Head shots are allowed only when the ball is in front of the player and the
            // head-shot animation is playing.
            if (IsBallVisible())
            {
                if (playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playerstandar_Head_Shot"))
                {
                    headAndFootController.headshotAllowed = true;
                }
            }
            // Falls faster on the way down: if the current y is at or below the last sample (both
            // above 0) and gravity is 1.5, gravity becomes 2; for example a sample at 3.0 followed
            // by 2.98 switches it.
            if (playerGrabbedRigidbody.transform.position.y > 0 && positionInTheJump.y > 0 &&
                playerGrabbedRigidbody.transform.position.y <= positionInTheJump.y &&
                playerGrabbedRigidbody.gravityScale == 1.5F)
            {
                playerGrabbedRigidbody.gravityScale = 2F;
            }
            else
            {
                // While rising, or once gravity is already 2, the sample is updated each frame.
                positionInTheJump = new Vector2(playerGrabbedRigidbody.transform.position.x,
                    playerGrabbedRigidbody.transform.position.y);
            }
        } else if (playerState == PlayerStates.OnGround)
        {
            // On the ground, head shots are allowed only while that animation is still playing.
            if (!(playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash ==
                Animator.StringToHash("Base Layer.Playerstandar_Head_Shot")))
            {
                headAndFootController.headshotAllowed = false;
            }

            if (hit.collider != null)
            {
                // Landing on the Floor tag after a fast fall stops the player fully, x included,
                // and puts gravity back to 1.5.
                if (hit.collider.tag == "Floor" && playerGrabbedRigidbody.gravityScale == 2F)
                {
                    playerGrabbedRigidbody.velocity = new Vector2(0, 0);
                    playerGrabbedRigidbody.gravityScale = 1.5F;
                }
            }
        }
		
		GetDistances();
		
		// Out-of-reach limits differ by side: the right side drops the ball when it is to the
		// right or more than 1.3 to the left; the left side when it is more than 0.4 behind or
		// more than 1 ahead.
		if (playerPosition == GameManager.SidePositions.Right)
		{
			if (ballDistance.x > 0 && ballInsideTheTrigger)
			{
				ballInsideTheTrigger = false;
			} else if (ballDistance.x < -1.3F && ballInsideTheTrigger)
			{
				ballInsideTheTrigger = false;
			}
		} else if (playerPosition == GameManager.SidePositions.Left)
		{
			if (ballDistance.x < -0.4F && ballInsideTheTrigger)
			{
					ballInsideTheTrigger = false;
			} else if (ballDistance.x > 1 && ballInsideTheTrigger)
			{
					ballInsideTheTrigger = false;
			}
		}
		DashPlay();
	}
	
	/* ******** */
	
	private void DashPlay()
	{
		// Order matters: expiry and window timers run before the new press is counted.
		CheckDashExpirationTimer();
		CheckDashAvailabilityTimer();
		ManageDashDirection();
	}
	
	/* ********* */
	
	private void CheckDashExpirationTimer()
	{
		// A dash ends after dashExpirationDuration, about 12 frames at 60 fps for 0.2 seconds;
		// when no dash is active the dash effect is stopped.
		if (dash == 2 || dash == -2)
		{
			if (dashExpirationTimer < dashExpirationDuration)
			{
				dashExpirationTimer += Time.deltaTime;
			} else {
				dash = 0;
				dashExpirationTimer = 0;
				dashParticleSystem.Stop();
			}
		} else {
			if (dashParticleSystem.isPlaying) 
			{
				dashParticleSystem.Stop();
			}
		}
	}
	
	/* ********* */
	
	private void CheckDashAvailabilityTimer()
	{
		// A single tap expires after dashAvailabilityDuration, so a second tap must come within
		// it.
		if (dash == 1 || dash == -1)
		{
			if (dashAvailabilityTimer < dashAvailabilityDuration)
			{
				dashAvailabilityTimer += Time.deltaTime;
			} else {
				dash = 0;
				dashAvailabilityTimer = 0;
			}
		}
	}
	
	/* ******** */
	
	private void ManageDashDirection()
	{
		// Counts only the press edge. For example, tap right gives 1, release, tap right again
		// within the window gives 2 and FixedUpdate dashes; tapping left after a right tap resets
		// to 0 and then gives -1.
		if (playerInputLeft || playerInputRight)
		{
			if (!previousButtonPressed)
			{
				previousButtonPressed = true;
				
				// Each new press inside the window restarts the window timer.
				if (dash == 1 || dash == -1)
				{
					if (dashAvailabilityTimer != 0) 
					{
						dashAvailabilityTimer = 0;
					}
				}
				
				// The counter stops at -2 and +2, so extra taps do not go further.
				if (playerInputLeft)
				{
					if (dash > 0)
					{
						dash = 0;
					}
				
					if (dash > -2)
					{
						dash--;
					}
				}
				if (playerInputRight)
				{
					if (dash < 0)
					{
						dash = 0;
					}

					if (dash < 2)
					{
						dash++;
					}
				}
			}
		}
	}
	
	/* *************
	 * PUIBLIC STUFF
	 * *****
	 */
	
	public void RestorePhysicsNormalValues()
	{
        // Undoes the physics changes from ActionStartThePowerUp: enemy mass 50, both bodies
        // dynamic and the ball placement allowed again.
        enemyRigidbody.mass = 50F;
		ballPositioned = false;
        ballRigidbody.isKinematic = false;
        playerGrabbedRigidbody.isKinematic = false;
    }

    /// <summary>
    /// Restarts the charge from full and turns off the power-up button particles.
    /// </summary>
    public void ResetPowerUpTimer()
	{
		powerUpTimer = timeToPowerUp;
		GameManager.Instance.TurnOffThePowerUpButtonParticles();
	}
	
	/// <summary>
	/// Ends each status effect through its own method. The checks run in sequence, so after one
	/// effect ends the rest see OnGround; then the player is moved back to its start with mass 50,
	/// zero speed and Idle.
	/// </summary>
	public void ResetPlayer() 
	{ 
		if (playerState == PlayerStates.Stunned)
		{
			UserStunned(false);
		}
        if (playerState == PlayerStates.Bubbled) GetThePlayerOutOfTheBubble();
        if (playerState == PlayerStates.Frozen) UnfreezeThePlayer();
        if (playerState == PlayerStates.Electrocuted) ElectrocutionEnds();
        if (playerState == PlayerStates.Burn) BurnStateEnds();
        if (playerState == PlayerStates.Teleported)
        {
            CancelInvoke("TeleportEnded");
            TeleportEnded();
        }
        if (playerState != PlayerStates.OnGround)
        {
            playerState = PlayerStates.OnGround;
        }
		if (playerGrabbedRigidbody.mass != 50)
		{
			playerGrabbedRigidbody.mass = 50;
		}
        playerGrabbedRigidbody.velocity = Vector3.zero;
        myTransform.position = playerOriginalPosition;
		playerGrabbedAnimator.StopPlayback();
		playerGrabbedAnimator.Play("Base Layer.Playerstandar_Idle");
		if (playerGrabbedRigidbody.isKinematic)
		{
			playerGrabbedRigidbody.isKinematic = false;
		}
	}
	
	/// <summary>
	/// Horizontal distance to the opponent's goal: the right goal for the left side and the left
	/// goal for the right side. A side other than Left or Right returns float.MinValue.
	/// </summary>
	public float GetDistanceToTheGoal()
	{
		if (playerPosition == GameManager.SidePositions.Left)
		{
			return Math.Abs( myTransform.position.x - rightGoal.transform.position.x );	
		} else if (playerPosition == GameManager.SidePositions.Right)
		{
			return Math.Abs( leftGoal.transform.position.x - myTransform.position.x );
		}
		return float.MinValue;
	}

    /// <summary>
    /// Refreshes ballDistance and tells BallController whether the user is touching the ball; the
    /// trigger callbacks act only when that flag is set.
    /// </summary>
    public void GetDistances()
    {
        ballDistance = new Vector2(ball.transform.position.x - myTransform.position.x,
            ball.transform.position.y - myTransform.position.y);

        // An enlarged ball (x scale above 1) counts as touching within 1.6 horizontally; a normal
        // ball within 0.7. Both need less than 1.5 vertically, so a distance of (1.0, 0.5) touches
        // only an enlarged ball.
        if (ball.transform.localScale.x > 1)
        {
            if (Math.Abs(ballDistance.x) <= 1.6F && Math.Abs(ballDistance.y) < 1.5F)
            {
                ballController.userPlayerIsTouching(true);
            }
            else
            {
                ballController.userPlayerIsTouching(false);
            }
        }
        else
        {
            if (Math.Abs(ballDistance.x) < 0.7F && Math.Abs(ballDistance.y) < 1.5F)
            {
                ballController.userPlayerIsTouching(true);
            }
            else
            {
                ballController.userPlayerIsTouching(false);
            }
        }

        // For these two power-ups, while Starting, player and ball are moved away from a nearby
        // goal: 1 right near the left goal, 2 left near the right goal, repeated each frame until
        // out of range.
        if (selectedPowerUp == "Rock" || selectedPowerUp == "Smoke")
        {
            if (Math.Abs(leftGoal.transform.position.x - myTransform.position.x) <= 1f &&
                GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Starting)
            {
                myTransform.position += Vector3.right * 1;
                ball.transform.position += Vector3.right;
            }

            if (Math.Abs(rightGoal.transform.position.x - myTransform.position.x) <= 1.5f &&
                GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Starting)
            {
                myTransform.position += Vector3.left * 2;
                ball.transform.position += Vector3.left * 2;
            }
        }
    }
	
	/// <summary>
	/// True when the ball is more than 0.2 ahead of the player: toward +x for the left side and
	/// toward -x for the right side.
	/// </summary>
	private bool IsBallVisible()
	{
		float distanceThreshold = 0.2F;
		if (playerPosition == GameManager.SidePositions.Left) 
		{
			return (ballDistance.x > distanceThreshold) ? true : false;
		}
		return (ballDistance.x < -distanceThreshold) ? true : false;
	}
	
	/// <summary>
	/// Only true with canBeStunned set stuns the player; any other call runs ActionStunStateEnded,
	/// so UserStunned(true) during the cooldown also resets the player to OnGround.
	/// </summary>
	public void UserStunned(bool stunned) 
	{
		if (stunned && canBeStunned)
		{
			ActionStunTheUser();
		} else 
		{
			ActionStunStateEnded();
		}
	}
	
	/* ************* */
	
	void OnTriggerEnter2D(Collider2D collider)
	{	
		// Fake balls are ignored, and everything below needs BallController to report that the
		// user is touching, as set by GetDistances.
		if (collider.gameObject.tag == "Ball" && !collider.gameObject.GetComponent<BallController>().theBallIsFake) 
		{
			if (ballController.userPlayerIsTouchingTheBall == true)
			{
				// Records this player as the last one to touch the ball and its distance to the
				// goal at that moment.
				ballController.lastObjectThatTouchedTheBall = gameObject;
				ballController.distanceToTheGoalWhereTheBallWasTouched = GetDistanceToTheGoal();
				
				if (!ballInsideTheTrigger) { 
					ballInsideTheTrigger = true;
				}
				
				// Effects from the CPU's ball apply only while the CPU power-up is Executing or
				// Ended, and stuns only while the user's own power-up is not Executing.
				if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Executing || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
				{
					if (GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Executing)
					{
						// A ball scaled past 2 stuns a player that is on the ground or jumping.
						if (ball.gameObject.transform.localScale.x > 2)
						{
							if (playerState == PlayerStates.OnGround || playerState == PlayerStates.Jumping)
							{
								UserStunned(true);
							}
						} 
						if (ball.gameObject.transform.localScale.x == 1)
						{
							// A normal-size ball moving faster than 15 during the CPU power-up:
							// the first hit raises the counter from 0 to 10, and the next hit
							// stuns and bounces the ball back.
							if (Math.Abs(ballRigidbody.velocity.x) > 15 && ballController.ballState == BallController.BallState.Normal && GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Executing)
                            {
								if (timesKickedTheUser < 10)
								{
									timesKickedTheUser = timesKickedTheUser + 10;
								} else
								{
									// For example (20, 3) becomes (-10, 6): horizontal speed
									// halved and reversed, vertical speed doubled.
									ballRigidbody.velocity = new Vector2(-ballRigidbody.velocity.x / 2, ballRigidbody.velocity.y * 2);
									UserStunned(true);
								}
                            }
						}
					}
					
					// Touching the ball cancels the enemy's running effect when that effect allows
					// it.
					if (enemyAI.powerUpFX != null)
					{
						if (enemyAI.powerUpFX.canStopThePowerUp)
						{
							enemyAI.powerUpFX.CancelThePowerUpFX();
						}
					}

                    // Poison starts only once, takes the ball back to Normal and does not return,
                    // so later checks still run.
                    if (ballController.ballState == BallController.BallState.Poison)
                    {
                        if (!poison)
                        {
                            Singleton<SoundManager>.Instance.playSfx("fx_envenenado");
                            poison = true;

                            if (GameManager.Instance.cpuPlayerAI.playersTeam == "ATM")
                            {
                                playerPoisonRedParticles.Play();
                            }
							else if (GameManager.Instance.cpuPlayerAI.playersTeam == "PAL")
                            {
                                playerPoisonYellowParticles.Play();
                            } else
                            {
                                playerPoisonParticles.Play();
                            }
                            ballController.ballState = BallController.BallState.Normal;
                        }
                    }

                    // Burn, Ice, Electric, Bubble and Teleport are checked in this order; the
                    // first one that applies returns, so only one per contact.
                    if (ballController.ballState == BallController.BallState.Burn)
                    {
                        if (playerState != PlayerStates.Burn && playerState != PlayerStates.Stunned && !poison)
                        {
                            BurnThePlayer();
                            return;
                        }
                    }

                    if (ballController.ballState == BallController.BallState.Ice)
                    {
                        if (playerState != PlayerStates.Frozen && playerState != PlayerStates.Stunned && !poison)
                        {
                            FreezeThePlayer();
                            return;
                        }
                    }

                    if (ballController.ballState == BallController.BallState.Electric)
                    {
                        if (playerState != PlayerStates.Frozen && playerState != PlayerStates.Stunned && !poison)
                        {
                            ElectrocuteThePlayer();
                            return;
                        }
                    }

                    // Bubble is skipped while the user's own power-up is Ready or Starting.
                    if (GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Starting &&
                        GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Ready &&
                        ballController.ballState == BallController.BallState.Bubble)
                    {
                        if (playerState != PlayerStates.Frozen && playerState != PlayerStates.Stunned && !poison)
                        {
                            GetThePlayerIntoTheBubble();
                            return;
                        }
                    }

                    if (ballController.ballState == BallController.BallState.Teleport)
                    {
                        if (playerState != PlayerStates.Stunned && !poison && CanBeTeleported())
                        {
                            TeleportThePlayer();
                            return;
                        }
                    }
                }

                // An armed power-up launches on contact with a normal-size ball, without the 0.1
                // second delay of StartThePowerUp.
                if (CanUseThePowerUp())
                {
                    if (ballController.userPlayerIsTouchingTheBall == true)
                    {
                        if (ball.gameObject.transform.localScale.x == 1)
                        {
                            ballRigidbody.velocity = Vector2.zero;
                            ActionStartThePowerUp();
                        }
                    }
                }
                else
                {
                    // Otherwise a dash gives a dash shot when the ball is in front and dynamic:
                    // kickVelocity times 12 on the ground or times 6 in the air, with an upward
                    // speed of 1.
                    if (dash == 2 || dash == -2)
                    {
                        if (ballRigidbody.isKinematic == false)
                        {
                            if (ballController.userPlayerIsTouchingTheBall == true)
                            {
                                if (playerState == PlayerStates.OnGround && IsBallVisible())
                                {
                                    // For example dash -2 and kickVelocity 2 on the ground give
                                    // (-24, 1).
                                    ballRigidbody.velocity =
                                        new Vector2(Mathf.Sign(dash) * kickVelocity * 12, 1F);
                                }
                                else if (playerState == PlayerStates.Jumping && IsBallVisible())
                                {
                                    ballRigidbody.velocity =
                                        new Vector2(Mathf.Sign(dash) * kickVelocity * 6, 1F);
                                }
                            }
                        }
                    }
                }
            }
		}
	}
	
	private bool CanUseThePowerUp()
	{
		// The power-up can launch only when the player is free of every status effect, the ball is
		// Normal, the match is not at a goal or foul, the user power-up is armed (Ready) and the
		// CPU power-up is not starting.
		bool theUserCanUseThePowerUp = poison == false && 
            playerState != PlayerStates.Stunned && 
                playerState != PlayerStates.Frozen && 
                    playerState != PlayerStates.Electrocuted && 
                        playerState != PlayerStates.Bubbled && 
                            playerState != PlayerStates.Burn && 
                                ballController.ballState == BallController.BallState.Normal && 
                                    GameManager.Instance.matchState != GameManager.Match.Goal && 
                                        GameManager.Instance.matchState != GameManager.Match.Foul && 
                                            GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ready &&
														GameManager.Instance.cpuPowerUpState != GameManager.PowerUpStates.Starting;
		return theUserCanUseThePowerUp;
	}
	
	private void OnTriggerStay2D(Collider2D collider)
	{	
		// Same checks as OnTriggerEnter2D, repeated on each physics step while overlapping; the
		// state and poison guards keep an effect from applying again.
		if (collider.gameObject.tag == "Ball" && !collider.gameObject.GetComponent<BallController>().theBallIsFake) 
		{
			if (ballController.userPlayerIsTouchingTheBall == true)
			{
				ballController.lastObjectThatTouchedTheBall = gameObject;
				ballController.distanceToTheGoalWhereTheBallWasTouched = GetDistanceToTheGoal();
				
				if (!ballInsideTheTrigger) { 
					ballInsideTheTrigger = true;
				}
				
				if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Executing || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
				{
					if (GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Executing)
					{
						if (ball.gameObject.transform.localScale.x > 2)
						{
							if (playerState == PlayerStates.OnGround || playerState == PlayerStates.Jumping)
							{
								UserStunned(true);
							}
						} 
						if (ball.gameObject.transform.localScale.x == 1)
						{
							if (Math.Abs(ballRigidbody.velocity.x) > 15 && ballController.ballState == BallController.BallState.Normal && GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Executing)
							{
								if (timesKickedTheUser < 10)
								{
									timesKickedTheUser = timesKickedTheUser + 10;
								} else
								{
									ballRigidbody.velocity = new Vector2(-ballRigidbody.velocity.x / 2, ballRigidbody.velocity.y * 2);
									UserStunned(true);
								}
							}
						}
					}
				}
				
				// The enemy-effect cancel and the ball effects sit in their own block here, under
				// the same CPU power-up condition.
				if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Executing || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
				{
					if (enemyAI.powerUpFX != null)
					{
						if (enemyAI.powerUpFX.canStopThePowerUp)
						{
							enemyAI.powerUpFX.CancelThePowerUpFX();
						}
					}

                    if (ballController.ballState == BallController.BallState.Poison)
                    {
                        if (!poison)
                        {
                            Singleton<SoundManager>.Instance.playSfx("fx_envenenado");
                            poison = true;

                            if (GameManager.Instance.cpuPlayerAI.playersTeam == "ATM")
                            {
                                playerPoisonRedParticles.Play();
                            } else if (GameManager.Instance.cpuPlayerAI.playersTeam == "PAL") {
                                playerPoisonYellowParticles.Play();
                            } else {
                                playerPoisonParticles.Play();
                            }
                            ballController.ballState = BallController.BallState.Normal;
                        }
                    }

                    if (ballController.ballState == BallController.BallState.Burn)
                    {
                        if (playerState != PlayerStates.Burn && playerState != PlayerStates.Stunned && !poison)
                        {
                            BurnThePlayer();
                            return;
                        }
                    }

                    if (ballController.ballState == BallController.BallState.Ice)
                    {
                        if (playerState != PlayerStates.Frozen && playerState != PlayerStates.Stunned && !poison) {
                            FreezeThePlayer();
                            return;
                        }
                    }

                    if (ballController.ballState == BallController.BallState.Electric)
                    {
                        if (playerState != PlayerStates.Frozen && playerState != PlayerStates.Stunned && !poison)
                        {
                            ElectrocuteThePlayer();
                            return;
                        }
                    }

                    if (GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Starting &&
                        GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Ready &&
                        ballController.ballState == BallController.BallState.Bubble)
                    {
                        if (playerState != PlayerStates.Frozen && playerState != PlayerStates.Stunned && !poison)
                        {
                            GetThePlayerIntoTheBubble();
                            return;
                        }
                    }

                    if (ballController.ballState == BallController.BallState.Teleport)
					{
						if (playerState != PlayerStates.Stunned &&  !poison && CanBeTeleported())
                        {
                            TeleportThePlayer();
                            return;
                        }
                    }
                }

                // After a launch the user state is Starting, so this cannot launch a second time
                // while overlapping.
                if (CanUseThePowerUp())
                {
                    if (ballController.userPlayerIsTouchingTheBall == true)
                    {
                        if (ball.gameObject.transform.localScale.x == 1)
                        {
                            ballRigidbody.velocity = Vector2.zero;
                            ActionStartThePowerUp();
                        }
                    }
                }
                else
                {
                    if (dash == 2 || dash == -2)
                    {
                        if (ballRigidbody.isKinematic == false)
                        {
                            if (ballController.userPlayerIsTouchingTheBall == true)
                            {
                                if (playerState == PlayerStates.OnGround && IsBallVisible())
                                {
                                    ballRigidbody.velocity =
                                        new Vector2(Mathf.Sign(dash) * kickVelocity * 12, 1F);
                                }
                                else if (playerState == PlayerStates.Jumping && IsBallVisible())
                                {
                                    ballRigidbody.velocity =
                                        new Vector2(Mathf.Sign(dash) * kickVelocity * 6, 1F);
                                }
                            }
                        }
                    }
                }
            }
		}
	}
	
	/* ************** */
	
	void OnTriggerExit2D(Collider2D collider)
	{
		// Also called directly by ActionPowerUp to release the ball from the trigger.
		if (collider.gameObject.tag == "Ball") 
		{
			ballInsideTheTrigger = false;
		}
	}
	
	/// <summary>
	/// Left input: while poisoned it drives the right flag instead. When movement is blocked only
	/// the left flag is cleared.
	/// </summary>
	public void Left(bool lefted)
	{
		if (TheUserCanMoveThePlayer())
		{
            if (poison)
            {
                // Both assignments give the flag the value of the argument.
                playerInputRight = (lefted == true) ? playerInputRight = true : playerInputRight = false;
            } else
            {
                playerInputLeft = (lefted == true) ? playerInputLeft = true : playerInputLeft = false;
            }

			// Releasing the direction ends the press, so the next press counts as a new tap for
			// the dash counter.
			if (!lefted)
			{
				previousButtonPressed = false;
			}
		} else {
			// With movement blocked the left flag is cleared even while poisoned, leaving the
			// right flag as it is.
			playerInputLeft = false;
		}
	}
	
	/// <summary>
	/// Mirror of Left: while poisoned it drives the left flag, and a release clears the press edge.
	/// </summary>
	public void Right(bool righted)
	{
		if (TheUserCanMoveThePlayer())
		{
            if (poison)
            {
                playerInputLeft = (righted == true) ? playerInputLeft = true : playerInputLeft = false;
            } else
            {
                playerInputRight = (righted == true) ? playerInputRight = true : playerInputRight = false;
            }

            if (!righted)
			{
				previousButtonPressed = false;
			}
		} else {
			playerInputRight = false;
		}
	}
	
	/// <summary>
	/// Kick input: while poisoned it sets the jump flag instead; when blocked only the kick flag is
	/// cleared.
	/// </summary>
	public void Kick(bool kicked)
	{
		if (TheUserCanMoveThePlayer())
		{
			if (poison)
			{
				playerInputJump = (kicked == true) ? playerInputJump = true : playerInputJump = false;
			} else {
				playerInputKick = (kicked == true) ? playerInputKick = true : playerInputKick = false;
			}
			
		} else {
			playerInputKick = false;
			
		}
	}
	
	/// <summary>
	/// Jump input: while poisoned it sets the kick flag instead; when blocked only the jump flag is
	/// cleared.
	/// </summary>
	public void Jump(bool jumped)
	{
		if (TheUserCanMoveThePlayer())
		{
			if (poison)
			{
				playerInputKick = (jumped == true) ? playerInputKick = true : playerInputKick = false;
			} else {
				playerInputJump = (jumped == true) ? playerInputJump = true : playerInputJump = false;
			}
		} else {
			playerInputJump = false;
		}
	}
	
	/// <summary>
	/// Power-up input counts only when TheUserCanActivateThePowerUp allows it; otherwise the flag
	/// is cleared.
	/// </summary>
	public void PowerUp(bool poweredUp) 
	{
		if (TheUserCanActivateThePowerUp())
		{
			playerInputPowerUp = (poweredUp == true) ? playerInputPowerUp = true : playerInputPowerUp = false;
		} else {
			playerInputPowerUp = false;
		}
	}
	
	private bool TheUserCanMoveThePlayer() { 
		
        // Input is allowed outside Starting, Ended, Goal and Foul, with the user power-up Ended or
        // Ready and the player on the ground or jumping.
        bool theUserCanMoveThePlayer = (GameManager.Instance.matchState != GameManager.Match.Starting &&
            GameManager.Instance.matchState != GameManager.Match.Ended &&
                GameManager.Instance.matchState != GameManager.Match.Goal &&
					GameManager.Instance.matchState != GameManager.Match.Foul &&
						(GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ended ||
						 GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ready) &&
							(playerState == PlayerStates.OnGround || playerState == PlayerStates.Jumping)) ? true : false;
		return theUserCanMoveThePlayer;
	}
	
	private bool TheUserCanActivateThePowerUp() { 
		
		// Arming needs the same match states as movement and a user power-up that is Ended, so it
		// cannot be armed twice.
		bool theUserCanActivateThePowerUp = (GameManager.Instance.matchState != GameManager.Match.Starting &&
			GameManager.Instance.matchState != GameManager.Match.Ended &&
				GameManager.Instance.matchState != GameManager.Match.Goal &&
					GameManager.Instance.matchState != GameManager.Match.Foul &&
						GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ended) ? true : false;
		return theUserCanActivateThePowerUp;
	}
}
