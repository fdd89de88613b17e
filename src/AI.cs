/*
 * Drives the computer-controlled player in a one-on-one ball match. Awake runs first: it loads the
 * team and power-up JSON, settles the team, the player and the power-up name from the shared
 * Blackboard, skins the body sprites, and sets speed, jump, dash, force and timing stats from the
 * aiValues tables for the current game mode. Start then caches scene objects, particle systems,
 * the power-up ball anchor and the power bar. Each Update reacts to match-state changes and
 * advances grounded state, power-up charge and effect timers. Each FixedUpdate measures distances,
 * picks a strategy and moves the rigidbody. Trigger callbacks apply the user's ball effects and
 * launch the CPU power-up through GameManager.Instance states and timed Invoke calls.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class AI : MonoBehaviour
{
    /// <summary>
    /// Divisor for the attack roll in Strategy: the chance is (int)difficulty / 100, so Low gives
    /// 0.6, Mid 0.99 and High 2.0. Because Random.Range(0f, 1f) never exceeds 1, High passes that
    /// roll on every call.
    /// </summary>
    private float difficultyPercentage = 100.0f;

    /// <summary>
    /// When set, OnGUI draws two debug labels showing the CPU power-up state.
    /// </summary>
    public bool activateOnGUI;

    /// <summary>
    /// Side of the pitch this player occupies. It flips the sign of every horizontal velocity,
    /// picks which goal counts as the target, and selects the side-tagged UI and anchor objects.
    /// </summary>
    public GameManager.SidePositions playerPosition;

    /// <summary>
    /// The numeric values are percentages read by the attack roll in Strategy. High also makes
    /// FixedUpdate attack on every step without the attack/wait cycle. SetLevelConditionsForLevel
    /// changes the too-far limit only for Low and Mid.
    /// </summary>
    public enum Difficulty
    {
        Low = 60,
        Mid = 99,
        High = 200
    }

    public Difficulty difficulty = Difficulty.Low;

    /// <summary>
    /// Movement and effect states of this player. IsUnderAsideEffect treats Stunned, Electrocuted,
    /// Frozen, Bubbled, Burn and Teleported as blocking. Within this class, poisoning sets the
    /// separate poison flag, so the player can be poisoned while in any of these states.
    /// </summary>
    public enum PlayerStates
    {
        OnGround,
        Dashing,
        Jumping,
        Stunned,
        Frozen,
        Poison,
        Electrocuted,
        Bubbled,
        Burn,
        Teleported
    }

    /// <summary>
    /// Strategy() returns one of these each physics step. The strategy field records the one last
    /// executed, and Dash reads it to choose between a forward and a backward dash.
    /// </summary>
    private enum PlayerStrategies
    {
        Attack,
        Defend,
        GoBackForAwhile,
        PowerUp,
        None
    }

    public GameObject ball;
    public float jumpVelocity = 6.0f;
    public float speedVelocity = 3.0f;
    public float dashVelocity = 10.0f;
    public float timeToPowerUp = 20.0f;
    /// <summary>
    /// Attack band on the absolute horizontal ball gap. Strategy only attacks inside the open
    /// interval (min, max), and Play counts time while the gap exceeds max.
    /// </summary>
    public float minDistanceToAttack = 0.1f;
    public float maxDistanceToAttack = 2.5f;
    /// <summary>
    /// A horizontal ball gap beyond this makes Attack and Defend dash, while Dash itself refuses
    /// when the gap is at or below it far from the goal.
    /// </summary>
    public float minDistanceToDash = 4.0f;
    /// <summary>
    /// Jump window: the horizontal gap must be below maxDistanceToJump, and the vertical gap
    /// strictly between minHeightToJump and maxHeightToJump. With defaults 1.75 and 2, only a ball
    /// 1.75 to 2 units above the player triggers a jump.
    /// </summary>
    public float maxDistanceToJump = 1.0f;
    public float minHeightToJump = 1.75f;
    public float maxHeightToJump = 2f;
    /// <summary>
    /// Kick window: horizontal gap from 0.3 to 0.5 inclusive and vertical gap at most 0.5. Attack
    /// plays the foot-shot animation there. maxHeightToKick is also compared with the ball's world
    /// y before a headshot.
    /// </summary>
    public float minDistanceToKick = 0.3f;
    public float maxDistanceToKick = 0.5f;
    public float maxHeightToKick = 0.5f;
    /// <summary>
    /// Cooldown between dashes, accumulated with Time.deltaTime only on steps that ask for a dash.
    /// </summary>
    public float dashAvailabilityDuration = 0.2f;
    /// <summary>
    /// How long the Dashing state lasts before Attack or Defend returns the player to OnGround.
    /// </summary>
    public float dashExpirationDuration = 0.2f;
    /// <summary>
    /// The non-High attack cycle: after timeWaiting seconds of standing still the CPU attacks for
    /// timeAttacking seconds, then waits again. Both are overwritten from the Blackboard and
    /// aiValues in SetPlayerStats.
    /// </summary>
    public float timeWaiting = 0.5f;
    public float timeAttacking = 0.5f;
    /// <summary>
    /// Seconds the Tired animation must be held before DoNothing calls CPUStunned(false).
    /// </summary>
    public float maxTimeStunned = 5.0f;
    /// <summary>
    /// While false, UpdatePlayerState counts timeToBeStunnedCounter down and then sets this back to
    /// true, reloading the counter from timeToBeStunnedAgain. With the defaults, stuns are blocked
    /// for 3 seconds.
    /// </summary>
    public bool canBeStunned = true;
    public float timeToBeStunnedAgain = 3.0f;
    public float timeToBeStunnedCounter = 3.0f;
    public int kicksToStunTheCPU = 10;
    /// <summary>
    /// Poison lasts this long. UpdatePlayerState then stops the particles and clears the poison
    /// flag.
    /// </summary>
    public float maxTimePoison = 3.0f;

    /// <summary>
    /// Both flags are cleared by PowerUp, ResetPowerUpConditions and ResetPlayer.
    /// </summary>
    public bool powerUpAllowed;
    public bool powerUpActive;
    /// <summary>
    /// Raised by 10 for each fast normal-size ball hit during the user's executing power-up. A hit
    /// that finds it already at 10 or more stuns the CPU, and CPUStunned resets it to 0, so the
    /// second such hit stuns.
    /// </summary>
    public int timesKickedTheCPU;
    /// <summary>
    /// Accumulated by DoNothing while Stunned and reset when the stun ends.
    /// </summary>
    public float timeStunned;
    public bool poison;
    public float timePoison;
    /// <summary>
    /// After a goal on the right side, jumping is blocked for maxJumpForbiddenTime seconds.
    /// UpdatePlayerState advances jumpForbiddenTime and toggles jumpAllowed.
    /// </summary>
    private bool jumpAllowed = true;
    public float jumpForbiddenTime;
    private float maxJumpForbiddenTime = 0.6f;
    /// <summary>
    /// Cooldown between kicks aimed at the user. timerToKickTheUser counts it down in Play, and
    /// GetUserDistance sets kickingTheUserAllowed only once the countdown has reached zero.
    /// </summary>
    public float timeToKickTheUser = 0.25f;

    /// <summary>
    /// Written at the very end of every Update, so during the next Update it holds the previous
    /// frame's match state. This lets Update detect transitions such as Starting to Playing.
    /// </summary>
    private GameManager.Match previousMatchState;
    private Animator cpuPlayerGrabbedAnimator;
    /// <summary>
    /// One-shot guard so the win, lose or draw animation is started only once after the game is
    /// over. ResetFinalAnimation rearms it.
    /// </summary>
    private bool finalAnimationPlayed;

    public PlayerStates playerState;
    private PlayerStrategies strategy;
    /// <summary>
    /// x is this player's x minus the ball's x, and y is the ball's y minus this player's y. A
    /// positive x therefore means the ball is to the left. GetDistances rewrites it every physics
    /// step.
    /// </summary>
    public Vector2 ballDistance;
    /// <summary>
    /// Set 0.75 seconds into a teleport and cleared the next time GetDistances sees this player
    /// touching the ball. While set, Strategy skips the attack-band test and Attack moves forward
    /// in mid-air.
    /// </summary>
    private bool teleported;
    private Rigidbody2D grabbedRigidbody;
    private Rigidbody2D userRigidbody;
    private Transform myTransform;
    private float dashExpirationTimer;
    private float dashAvailabilityTimer;
    private float elapsedTimeWaiting;
    private float elapsedTimeAttacking;
    /// <summary>
    /// The first FootController found among the children. Only its headshotAllowed flag is used, as
    /// a once-per-jump headshot guard that the floor trigger resets.
    /// </summary>
    private FootController headAndFootController;
    /// <summary>
    /// Toggled by the wait/attack cycle in FixedUpdate, and false at Start so play begins with a
    /// wait.
    /// </summary>
    private bool canAttack;
    /// <summary>
    /// Set by entering a "Goal Top" trigger and cleared while standing on "Floor" when not stunned.
    /// While set, Jump and GoBack do nothing, and GoForward moves only when x equals the right
    /// over-goal anchor.
    /// </summary>
    private bool touchingTheGoalTop;
    /// <summary>
    /// Result of the downward ray cast in UpdatePlayerState, read by DrawPlayerShadow and Dash.
    /// When the ray hits nothing the struct keeps a zero point, so Dash treats a hit y of exactly 0
    /// as having no ground below.
    /// </summary>
    private RaycastHit2D hit;

    private PlayerController playerUserController;
    private GameObject playerUserGameObject;
    public string playersTeam;
    private ParticleSystem powerUpParticleSystem;
    private ParticleSystem playerPoisonRedParticles;
    private ParticleSystem playerPoisonYellowParticles;
    private ParticleSystem teleportRedParticles;
    private ParticleSystem electrocutedRedParticleSystem;
    private ParticleSystem burnBlueParticleSystem;
    private ParticleSystem dashParticleSystem;
    private ParticleSystem electrocutedParticleSystem;
    private ParticleSystem burnParticleSystem;
    private ParticleSystem massiveThunderParticles;
    private ParticleSystem teleportParticles;
    private ParticleSystem teleportFieldParticles;
    /// <summary>
    /// Counts down from timeToPowerUp to charge the power-up. powerUpReady becomes true when the
    /// countdown completes with the CPU state at Ended.
    /// </summary>
    private float powerUpTimer;
    private bool powerUpReady;
    private Vector3 fixedPositionDuringThePowerUp;
    private Vector3 playerOriginalPosition;
    private ParticleSystem ballPowerUpParticleSystem;
    /// <summary>
    /// Remaining cooldown before the CPU may kick the user, and the flag set once the user is close
    /// enough after it runs out.
    /// </summary>
    private float timerToKickTheUser;
    private bool kickingTheUserAllowed;
    private ParticleSystem stunParticleSystem;
    private ParticleSystem playerPoisonParticles;
    /// <summary>
    /// Absolute horizontal gap to the user's object, refreshed each physics step by
    /// GetUserDistance.
    /// </summary>
    private float distanceToTheUser;
    /// <summary>
    /// Set when the real ball enters this player's trigger while touching, and cleared on exit or
    /// when GetDistances finds the ball outside a side-specific range.
    /// </summary>
    private bool ballInsideTheTrigger;
    /// <summary>
    /// Play accumulates this while the ball is beyond the attack band. Reaching
    /// maxTimeTheUserCanBeTooFar sets tooMuchTimeTooFar, which forces attacks for
    /// maxTimeInForceAttack seconds. With Low difficulty that is 3 seconds apart followed by 2
    /// seconds of forced attack.
    /// </summary>
    private float timeTheUserHasBeenTooFar;
    public float maxTimeTheUserCanBeTooFar = 5f;
    private float maxTimeInForceAttack = 2f;
    private bool tooMuchTimeTooFar;
    private float forceAttackTimer;
    /// <summary>
    /// Where the ball is placed when the CPU power-up starts. Start chooses it from the power-up
    /// name.
    /// </summary>
    private Transform powerUpTransform;
    private Transform overTheRightGoalTransform;
    private Transform overTheLeftGoalTransform;
    private BallController ballController;
    private Rigidbody2D ballRigidbody;
    /// <summary>
    /// One-shot flag so FixedUpdate snaps the ball to powerUpTransform only once per power-up
    /// start. PowerUpEnds and RestorePhysicsNormalValues clear it.
    /// </summary>
    private bool ballPositioned;
    /// <summary>
    /// When set, the power-up charges ten times faster, so a 20-second charge fills in 2 seconds.
    /// </summary>
    public bool fastPowerUp;
    private SpriteRenderer shadow;
    /// <summary>
    /// World position of the shadow captured while skinning. Its y stays fixed while the shadow
    /// follows the player's x.
    /// </summary>
    private Vector2 originalShadowPoint;
    private GameObject powerUpPrefab;
    public PowerUpFX powerUpFX;
    private GameObject leftGoal;
    private GameObject rightGoal;
    private GameObject powerUpBreak;
    private GameObject iceCage;
    private GameObject bubbleCage;
    /// <summary>
    /// Each timed effect pairs a limit with a counter. UpdatePlayerState advances the counter and
    /// calls the matching end method once the limit is reached.
    /// </summary>
    private float maxTimeFrozen = 3.0f;
    private float timeFrozen;
    private float maxTimeElectrocuted = 3.0f;
    private float timeElectrocuted;
    private float maxTimeBurn = 3.0f;
    private float timeBurn;
    private float maxTimeBubbled = 2.0f;
    private float timeBubbled;
    private GameObject bubbleGameObject;
    /// <summary>
    /// Fill sprite of this side's power bar. It runs from 0 to 1 as powerUpTimer counts down.
    /// </summary>
    private UISprite powerUpBar;
    /// <summary>
    /// Head and foot controllers found by tag. They carry headshotForce and kickForce, which the
    /// stat methods overwrite.
    /// </summary>
    private FootController footControllerInTheHead;
    private FootController footControllerInTheFoot;
    /// <summary>
    /// Set while the user is stunned and this player overlaps the goal it attacks. It keeps
    /// Strategy returning GoBackForAwhile until GoBack carries the player more than 2 units from
    /// that goal.
    /// </summary>
    private bool goAwayFromTheGoal;
    /// <summary>
    /// When set before SetPlayerStats, the table lookups are skipped and fixed weak values are used
    /// instead.
    /// </summary>
    public bool dumbMode;
    private GameObject emblem;
    private PlayerObject selectedPlayer;
    /// <summary>
    /// Holds the team's power-up display value after LoadSelectedTeam, then the matching
    /// privateName after LoadPowerUp. Start, GetDistances and StartThePowerUp compare it against
    /// power-up names.
    /// </summary>
    private string selectedPowerUp;
    private int playerId;


    private Dictionary<string, List<PlayerObject>> jsonDictionary;
    /// <summary>
    /// Arrays of string maps parsed from the Teams and PowerUpsData text assets. Each entry is
    /// searched linearly by key or by value.
    /// </summary>
    private Dictionary<string, string>[] teamsDictionary;
    private Dictionary<string, string>[] powerUpsDictionary;


    /// <summary>
    /// Mode flags. MakeTheCPUHarder and MakeTheCPUEasier clear theCPUIsNormal, and MakeTheCPUNormal
    /// restores all three.
    /// </summary>
    public bool theCPUIsHarder;
    public bool theCPUIsEasier;
    public bool theCPUIsNormal = true;

    private void Awake()
    {
        // The order matters: the JSON must load before the team lookup, the team before the
        // player, which is looked up in that team's roster, and LoadSelectedTeam before
        // LoadPowerUp, which turns the team's power-up value into its private name. Start later
        // depends on selectedPowerUp being set here.
        LoadJsonResources();

        playersTeam = Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam;

        // In test mode, or when the Blackboard team has no roster, SelectRandomTeam stores a
        // random code in the Blackboard and sets that emblem. playersTeam is then set to "MAL" for
        // everything this object loads afterwards.
        if (GameManager.Instance.testMode || !Singleton<Blackboard>.Instance.playersDictionary.ContainsKey(playersTeam)) {
            SelectRandomTeam();
            playersTeam = "MAL";
        }

        playerId = Singleton<Blackboard>.Instance.cpuPlayerSelectedID;

        // SelectRandomPlayer still keeps the Blackboard ID unless it is 0 or -1.
        if (GameManager.Instance.testMode || !Singleton<Blackboard>.Instance.playersDictionary.ContainsKey(playersTeam))
            SelectRandomPlayer();

        LoadSelectedTeam();
        LoadSelectedPlayer();
        LoadPowerUp();
        // Stats are set last because SetPlayerStats looks up the head and foot controllers and
        // reads the game mode and levels from the Blackboard.
        SetPlayerStats();
    }

    /// <summary>
    /// Builds a nine-level table of derived stats and writes it with FileUtils.Save. It also
    /// overwrites the live fields and the head and foot forces, leaving them at the last level's
    /// values. It finds the head and foot controllers itself, so it does not depend on
    /// SetPlayerStats.
    /// </summary>
    private void PrintLevels()
    {
        FootController[] headAndFootController = gameObject.GetComponentsInChildren<FootController>();

        for (int i = 0; i < headAndFootController.Length; ++i)
        {
            if (headAndFootController[i].gameObject.transform.tag == "Head")
                footControllerInTheHead = headAndFootController[i];
            if (headAndFootController[i].gameObject.transform.tag == "Foot")
                footControllerInTheFoot = headAndFootController[i];
        }

        var speeds = new float[9];
        var jumps = new float[9];
        var dashes = new float[9];
        var timesToPowerUp = new float[9];
        var kicks = new Vector2[9];
        var headbutts = new Vector2[9];
        var timesAttacking = new float[9];
        var timesWaiting = new float[9];
        var minHeightsToJump = new float[9];
        var statsString =
            "SPEED: ";
        var  jumpsString =
            "JUMP: ";
        var dashesString =
            "DASH: ";
        var powerString =
            "POWER: ";
        var kickString =
            "KICK: ";
        var headString =
            "HEAD: ";
        var attackingString =
            "ATTACKING: ";
        var waitingString =
            "WAITING: ";
        var heightString =
            "HEIGHT: ";

        // These first assignments are repeated at the top of every pass of the loop below, so each
        // level is computed from base values plus its own multipliers and never from the previous
        // level.
        speedVelocity = 2.25f;
        jumpVelocity = 3.25f;
        dashVelocity = 6.0f;
        timeToPowerUp = 30.0f;
        footControllerInTheHead.headshotForce = new Vector2(10.0f, 4f);
        footControllerInTheFoot.kickForce = new Vector2(5.5f, 4f);
        maxDistanceToJump = Singleton<Blackboard>.Instance.maxDistanceToJump;
        maxHeightToJump = Singleton<Blackboard>.Instance.maxHeightToJump;
        timeAttacking = Singleton<Blackboard>.Instance.timeAttacking;
        timeWaiting = Singleton<Blackboard>.Instance.timeWaiting;

        // Per-level multipliers, overwritten in each case. Speed, jump and dash grow by base ×
        // mod, the power-up time shrinks by 30 × mod, and the forces move x up and y down by base
        // × mod.
        var speedMod = 0.05f;
        var jumpMod = 0.05f;
        var dashMod = 0.05f;
        var powerupMod = 0.05f;
        var kickMod = 0.05f;
        var kickMod2 = 0.05f;
        var headMod = 0.05f;
        var headMod2 = 0.05f;

        for (var i = 0; i < 9; i++)
        {
            // Resetting to the base values here keeps the levels independent. minHeightToJump is
            // not reset, so levels 0 to 3 record whatever value the field held when the method
            // started.
            speedVelocity = 2.25f;
            jumpVelocity = 3.25f;
            dashVelocity = 6.0f;
            timeToPowerUp = 30.0f;
            footControllerInTheFoot.kickForce = new Vector2(5.5f, 7f);
            footControllerInTheHead.headshotForce = new Vector2(10.0f, 0.1f);
            maxDistanceToJump = Singleton<Blackboard>.Instance.maxDistanceToJump;
            maxHeightToJump = Singleton<Blackboard>.Instance.maxHeightToJump;
            timeAttacking = Singleton<Blackboard>.Instance.timeAttacking;
            timeWaiting = Singleton<Blackboard>.Instance.timeWaiting;

            switch (i)
            {
                case 0:
                    // Level 0 gives speed 2.25 + 2.25 × 0.05 = 2.3625, jump 3.4125, dash 6.3,
                    // power-up 28.5 seconds, kick (5.775, 6.65) and headshot (10.5, 0.095).
                    speedMod = 0.05f;
                    jumpMod = 0.05f;
                    dashMod = 0.05f;
                    powerupMod = 0.05f;
                    kickMod = 0.05f;
                    kickMod2 = 0.05f;
                    headMod = 0.05f;
                    headMod2 = 0.05f;

                    // The caps in levels 0 to 5 swap in 4.4, 5.5 and 9.35 when a sum passes 4, 5
                    // or 8.5. With these multipliers none of those levels reaches a cap, since
                    // level 5 peaks at speed 3.4875, jump 4.7125 and dash 7.5.
                    speedVelocity = speedVelocity + 2.25f * speedMod > 4 ? speedVelocity = 4.4f : speedVelocity += 2.25f * speedMod;
                    jumpVelocity = jumpVelocity + 3.25f * jumpMod > 5 ? jumpVelocity = 5.5f : jumpVelocity += 3.25f * jumpMod;
                    dashVelocity = dashVelocity + 6.0f * dashMod > 8.5 ? dashVelocity = 9.35f : dashVelocity += 6.0f * dashMod;
                    timeToPowerUp = timeToPowerUp - 30.0f * powerupMod < 15 ? timeToPowerUp = 15 : timeToPowerUp -= 30.0f * powerupMod;
                    footControllerInTheFoot.kickForce = new Vector2(footControllerInTheFoot.kickForce.x + 5.5f * kickMod, footControllerInTheFoot.kickForce.y - 7f * kickMod2);
                    footControllerInTheHead.headshotForce = new Vector2(footControllerInTheHead.headshotForce.x + 10.0f * headMod, footControllerInTheHead.headshotForce.y - 0.1f * headMod2);
                    // timeAttacking grows by 0.5 × speedMod and becomes 2.2 once it exceeds 2. At
                    // levels 0 and 1, timeWaiting is tested against 0.1 × mod but reduced by 2.0 ×
                    // mod. For example, a Blackboard value of 1.0 at level 0 passes the test at
                    // 0.995 and becomes 0.9.
                    timeAttacking = timeAttacking + 0.5f * speedMod > 2 ? timeAttacking = 2.2f : timeAttacking + 0.5f * speedMod;
                    timeWaiting = timeWaiting - 0.1f * speedMod < 0.5 ? timeWaiting = 0.55f : timeWaiting - 2.0f * speedMod;

                    speeds[i] = speedVelocity;
                    jumps[i] = jumpVelocity;
                    dashes[i] = dashVelocity;
                    timesToPowerUp[i] = timeToPowerUp;
                    kicks[i] = footControllerInTheFoot.kickForce;
                    headbutts[i] = footControllerInTheHead.headshotForce;
                    timesAttacking[i] = timeAttacking;
                    timesWaiting[i] = timeWaiting;
                    minHeightsToJump[i] = minHeightToJump;
                    break;
                case 1:
                    // Level 1 gives speed 2.41875, jump 3.501875, dash 6.45, power-up 27.6
                    // seconds, kick (5.9125, 6.3) and headshot (10.75, 0.09).
                    speedMod = 0.0750f;
                    jumpMod = 0.0775f;
                    dashMod = 0.075f;
                    powerupMod = 0.08f;
                    kickMod = 0.075f;
                    kickMod2 = 0.1f;
                    headMod = 0.075f;
                    headMod2 = 0.1f;

                    speedVelocity = speedVelocity + 2.25f * speedMod > 4 ? speedVelocity = 4.4f : speedVelocity += 2.25f * speedMod;
                    jumpVelocity = jumpVelocity + 3.25f * jumpMod > 5 ? jumpVelocity = 5.5f : jumpVelocity += 3.25f * jumpMod;
                    dashVelocity = dashVelocity + 6.0f * dashMod > 8.5 ? dashVelocity = 9.35f : dashVelocity += 6.0f * dashMod;
                    timeToPowerUp = timeToPowerUp - 30.0f * powerupMod < 15 ? timeToPowerUp = 15 : timeToPowerUp -= 30.0f * powerupMod;
                    footControllerInTheFoot.kickForce = new Vector2(footControllerInTheFoot.kickForce.x + 5.5f * kickMod, footControllerInTheFoot.kickForce.y - 7f * kickMod2);
                    footControllerInTheHead.headshotForce = new Vector2(footControllerInTheHead.headshotForce.x + 10.0f * headMod, footControllerInTheHead.headshotForce.y - 0.1f * headMod2);
                    timeAttacking = timeAttacking + 0.5f * speedMod > 2 ? timeAttacking = 2.2f : timeAttacking + 0.5f * speedMod;
                    timeWaiting = timeWaiting - 0.1f * speedMod < 0.5 ? timeWaiting = 0.55f : timeWaiting - 2.0f * speedMod;

                    speeds[i] = speedVelocity;
                    jumps[i] = jumpVelocity;
                    dashes[i] = dashVelocity;
                    timesToPowerUp[i] = timeToPowerUp;
                    kicks[i] = footControllerInTheFoot.kickForce;
                    headbutts[i] = footControllerInTheHead.headshotForce;
                    timesAttacking[i] = timeAttacking;
                    timesWaiting[i] = timeWaiting;
                    minHeightsToJump[i] = minHeightToJump;
                    break;
                case 2:
                    // Level 2 gives speed 2.5875, jump 3.7375, dash 6.6, power-up 26.25 seconds,
                    // kick (6.49, 5.95) and headshot (11.25, 0.085).
                    speedMod = 0.15f;
                    jumpMod = 0.15f;
                    dashMod = 0.1f;
                    powerupMod = 0.125f;
                    kickMod = 0.18f;
                    kickMod2 = 0.15f;
                    headMod = 0.125f;
                    headMod2 = 0.15f;

                    speedVelocity = speedVelocity + 2.25f * speedMod > 4 ? speedVelocity = 4.4f : speedVelocity += 2.25f * speedMod;
                    jumpVelocity = jumpVelocity + 3.25f * jumpMod > 5 ? jumpVelocity = 5.5f : jumpVelocity += 3.25f * jumpMod;
                    dashVelocity = dashVelocity + 6.0f * dashMod > 8.5 ? dashVelocity = 9.35f : dashVelocity += 6.0f * dashMod;
                    timeToPowerUp = timeToPowerUp - 30.0f * powerupMod < 15 ? timeToPowerUp = 15 : timeToPowerUp -= 30.0f * powerupMod;
                    footControllerInTheFoot.kickForce = new Vector2(footControllerInTheFoot.kickForce.x + 5.5f * kickMod, footControllerInTheFoot.kickForce.y - 7f * kickMod2);
                    footControllerInTheHead.headshotForce = new Vector2(footControllerInTheHead.headshotForce.x + 10.0f * headMod, footControllerInTheHead.headshotForce.y - 0.1f * headMod2);
                    timeAttacking = timeAttacking + 0.5f * speedMod > 2 ? timeAttacking = 2.2f : timeAttacking + 0.5f * speedMod;
                    // From level 2 on, the waiting time is tested and reduced by the same 0.1 ×
                    // mod, with a floor that replaces it by 0.66 below 0.6.
                    timeWaiting = timeWaiting - 0.1f * speedMod < 0.6 ? timeWaiting = 0.66f : timeWaiting - 0.1f * speedMod;

                    speeds[i] = speedVelocity;
                    jumps[i] = jumpVelocity;
                    dashes[i] = dashVelocity;
                    timesToPowerUp[i] = timeToPowerUp;
                    kicks[i] = footControllerInTheFoot.kickForce;
                    headbutts[i] = footControllerInTheHead.headshotForce;
                    timesAttacking[i] = timeAttacking;
                    timesWaiting[i] = timeWaiting;
                    minHeightsToJump[i] = minHeightToJump;
                    break;
                case 3:
                    // Level 3 gives speed 2.925, jump 3.98125, dash 6.75, power-up 24 seconds,
                    // kick (7.15, 5.6) and headshot (11.5, 0.08).
                    speedMod = 0.3f;
                    jumpMod = 0.225f;
                    dashMod = 0.125f;
                    powerupMod = 0.2f;
                    kickMod = 0.3f;
                    kickMod2 = 0.2f;
                    headMod = 0.15f;
                    headMod2 = 0.2f;

                    speedVelocity = speedVelocity + 2.25f * speedMod > 4 ? speedVelocity = 4.4f : speedVelocity += 2.25f * speedMod;
                    jumpVelocity = jumpVelocity + 3.25f * jumpMod > 5 ? jumpVelocity = 5.5f : jumpVelocity += 3.25f * jumpMod;
                    dashVelocity = dashVelocity + 6.0f * dashMod > 8.5 ? dashVelocity = 9.35f : dashVelocity += 6.0f * dashMod;
                    timeToPowerUp = timeToPowerUp - 30.0f * powerupMod < 15 ? timeToPowerUp = 15 : timeToPowerUp -= 30.0f * powerupMod;
                    footControllerInTheFoot.kickForce = new Vector2(footControllerInTheFoot.kickForce.x + 5.5f * kickMod, footControllerInTheFoot.kickForce.y - 7f * kickMod2);
                    footControllerInTheHead.headshotForce = new Vector2(footControllerInTheHead.headshotForce.x + 10.0f * headMod, footControllerInTheHead.headshotForce.y - 0.1f * headMod2);
                    timeAttacking = timeAttacking + 0.5f * speedMod > 2 ? timeAttacking = 2.2f : timeAttacking + 0.5f * speedMod;
                    timeWaiting = timeWaiting - 0.1f * speedMod < 0.6 ? timeWaiting = 0.66f : timeWaiting - 0.1f * speedMod;

                    speeds[i] = speedVelocity;
                    jumps[i] = jumpVelocity;
                    dashes[i] = dashVelocity;
                    timesToPowerUp[i] = timeToPowerUp;
                    kicks[i] = footControllerInTheFoot.kickForce;
                    headbutts[i] = footControllerInTheHead.headshotForce;
                    timesAttacking[i] = timeAttacking;
                    timesWaiting[i] = timeWaiting;
                    minHeightsToJump[i] = minHeightToJump;
                    break;
                case 4:
                    // Level 4 gives speed 3.15, jump 4.29, dash 7.05, power-up 22.5 seconds, kick
                    // (7.5625, 5.075) and headshot (11.75, 0.0725), and it lowers minHeightToJump
                    // to 1.25.
                    speedMod = 0.4f;
                    jumpMod = 0.32f;
                    dashMod = 0.175f;
                    powerupMod = 0.25f;
                    kickMod = 0.375f;
                    kickMod2 = 0.275f;
                    headMod = 0.175f;
                    headMod2 = 0.275f;

                    speedVelocity = speedVelocity + 2.25f * speedMod > 4 ? speedVelocity = 4.4f : speedVelocity += 2.25f * speedMod;
                    jumpVelocity = jumpVelocity + 3.25f * jumpMod > 5 ? jumpVelocity = 5.5f : jumpVelocity += 3.25f * jumpMod;
                    dashVelocity = dashVelocity + 6.0f * dashMod > 8.5 ? dashVelocity = 9.35f : dashVelocity += 6.0f * dashMod;
                    timeToPowerUp = timeToPowerUp - 30.0f * powerupMod < 15 ? timeToPowerUp = 15 : timeToPowerUp -= 30.0f * powerupMod;
                    footControllerInTheFoot.kickForce = new Vector2(footControllerInTheFoot.kickForce.x + 5.5f * kickMod, footControllerInTheFoot.kickForce.y - 7f * kickMod2);
                    footControllerInTheHead.headshotForce = new Vector2(footControllerInTheHead.headshotForce.x + 10.0f * headMod, footControllerInTheHead.headshotForce.y - 0.1f * headMod2);
                    timeAttacking = timeAttacking + 0.5f * speedMod > 2 ? timeAttacking = 2.2f : timeAttacking + 0.5f * speedMod;
                    timeWaiting = timeWaiting - 0.1f * speedMod < 0.6 ? timeWaiting = 0.66f : timeWaiting - 0.1f * speedMod;
                    minHeightToJump = 1.25f;
                    speeds[i] = speedVelocity;
                    jumps[i] = jumpVelocity;
                    dashes[i] = dashVelocity;
                    timesToPowerUp[i] = timeToPowerUp;
                    kicks[i] = footControllerInTheFoot.kickForce;
                    headbutts[i] = footControllerInTheHead.headshotForce;
                    timesAttacking[i] = timeAttacking;
                    timesWaiting[i] = timeWaiting;
                    minHeightsToJump[i] = minHeightToJump;
                    break;
                case 5:
                    // Level 5 gives speed 3.4875, jump 4.7125, dash 7.5, power-up 20.25 seconds,
                    // kick (7.975, 4.725) and headshot (12, 0.0675).
                    speedMod = 0.55f;
                    jumpMod = 0.45f;
                    dashMod = 0.25f;
                    powerupMod = 0.325f;
                    kickMod = 0.45f;
                    kickMod2 = 0.325f;
                    headMod = 0.2f;
                    headMod2 = 0.325f;

                    speedVelocity = speedVelocity + 2.25f * speedMod > 4 ? speedVelocity = 4.4f : speedVelocity += 2.25f * speedMod;
                    jumpVelocity = jumpVelocity + 3.25f * jumpMod > 5 ? jumpVelocity = 5.5f : jumpVelocity += 3.25f * jumpMod;
                    dashVelocity = dashVelocity + 6.0f * dashMod > 8.5 ? dashVelocity = 9.35f : dashVelocity += 6.0f * dashMod;
                    timeToPowerUp = timeToPowerUp - 30.0f * powerupMod < 15 ? timeToPowerUp = 15 : timeToPowerUp -= 30.0f * powerupMod;
                    footControllerInTheFoot.kickForce = new Vector2(footControllerInTheFoot.kickForce.x + 5.5f * kickMod, footControllerInTheFoot.kickForce.y - 7f * kickMod2);
                    footControllerInTheHead.headshotForce = new Vector2(footControllerInTheHead.headshotForce.x + 10.0f * headMod, footControllerInTheHead.headshotForce.y - 0.1f * headMod2);
                    timeAttacking = timeAttacking + 0.5f * speedMod > 2 ? timeAttacking = 2.2f : timeAttacking + 0.5f * speedMod;
                    timeWaiting = timeWaiting - 0.1f * speedMod < 0.6 ? timeWaiting = 0.66f : timeWaiting - 0.1f * speedMod;
                    minHeightToJump = 1.25f;
                    speeds[i] = speedVelocity;
                    jumps[i] = jumpVelocity;
                    dashes[i] = dashVelocity;
                    timesToPowerUp[i] = timeToPowerUp;
                    kicks[i] = footControllerInTheFoot.kickForce;
                    headbutts[i] = footControllerInTheHead.headshotForce;
                    timesAttacking[i] = timeAttacking;
                    timesWaiting[i] = timeWaiting;
                    minHeightsToJump[i] = minHeightToJump;
                    break;
                case 6:
                    // Levels 6 and 7 clamp to the threshold itself instead of a value above it.
                    // Level 6 jump is 3.25 + 1.86875 = 5.11875, over 5, so it becomes 5. Speed is
                    // 3.76875, dash 8.1, power-up 18 seconds and kick (8.25, 4.27).
                    speedMod = 0.675f;
                    jumpMod = 0.575f;
                    dashMod = 0.35f;
                    powerupMod = 0.4f;
                    kickMod = 0.5f;
                    kickMod2 = 0.39f;
                    headMod = 0.25f;
                    headMod2 = 0.39f;

                    speedVelocity = speedVelocity + 2.25f * speedMod > 4 ? speedVelocity = 4f : speedVelocity += 2.25f * speedMod;
                    jumpVelocity = jumpVelocity + 3.25f * jumpMod > 5 ? jumpVelocity = 5f : jumpVelocity += 3.25f * jumpMod;
                    dashVelocity = dashVelocity + 6.0f * dashMod > 8.5 ? dashVelocity = 8.5f : dashVelocity += 6.0f * dashMod;
                    timeToPowerUp = timeToPowerUp - 30.0f * powerupMod < 15 ? timeToPowerUp = 15 : timeToPowerUp -= 30.0f * powerupMod;
                    footControllerInTheFoot.kickForce = new Vector2(footControllerInTheFoot.kickForce.x + 5.5f * kickMod, footControllerInTheFoot.kickForce.y - 7f * kickMod2);
                    footControllerInTheHead.headshotForce = new Vector2(footControllerInTheHead.headshotForce.x + 10.0f * headMod, footControllerInTheHead.headshotForce.y - 0.1f * headMod2);
                    minHeightToJump = 1.25f;
                    timeAttacking = timeAttacking + 0.5f * speedMod > 2 ? timeAttacking = 2.0f : timeAttacking + 0.5f * speedMod;
                    timeWaiting = timeWaiting - 0.1f * speedMod < 0.6 ? timeWaiting = 0.6f : timeWaiting - 0.1f * speedMod;

                    speeds[i] = speedVelocity;
                    jumps[i] = jumpVelocity;
                    dashes[i] = dashVelocity;
                    timesToPowerUp[i] = timeToPowerUp;
                    kicks[i] = footControllerInTheFoot.kickForce;
                    headbutts[i] = footControllerInTheHead.headshotForce;
                    timesAttacking[i] = timeAttacking;
                    timesWaiting[i] = timeWaiting;
                    minHeightsToJump[i] = minHeightToJump;
                    break;
                case 7:
                    // Level 7 gives speed 3.9375, jump 5.3625 clamped to 5, dash 8.4, power-up
                    // 16.5 seconds, kick (8.525, 4.13), headshot (12.8, 0.059), and
                    // minHeightToJump 1.
                    speedMod = 0.75f;
                    jumpMod = 0.65f;
                    dashMod = 0.4f;
                    powerupMod = 0.45f;
                    kickMod = 0.55f;
                    kickMod2 = 0.41f;
                    headMod = 0.28f;
                    headMod2 = 0.41f;

                    speedVelocity = speedVelocity + 2.25f * speedMod > 4 ? speedVelocity = 4f : speedVelocity += 2.25f * speedMod;
                    jumpVelocity = jumpVelocity + 3.25f * jumpMod > 5 ? jumpVelocity = 5f : jumpVelocity += 3.25f * jumpMod;
                    dashVelocity = dashVelocity + 6.0f * dashMod > 8.5 ? dashVelocity = 8.5f : dashVelocity += 6.0f * dashMod;
                    timeToPowerUp = timeToPowerUp - 30.0f * powerupMod < 15 ? timeToPowerUp = 15 : timeToPowerUp -= 30.0f * powerupMod;
                    footControllerInTheFoot.kickForce = new Vector2(footControllerInTheFoot.kickForce.x + 5.5f * kickMod, footControllerInTheFoot.kickForce.y - 7f * kickMod2);
                    footControllerInTheHead.headshotForce = new Vector2(footControllerInTheHead.headshotForce.x + 10.0f * headMod, footControllerInTheHead.headshotForce.y - 0.1f * headMod2);
                    timeAttacking = timeAttacking + 0.5f * speedMod > 2 ? timeAttacking = 2.0f : timeAttacking + 0.5f * speedMod;
                    timeWaiting = timeWaiting - 0.1f * speedMod < 0.6 ? timeWaiting = 0.6f : timeWaiting - 0.1f * speedMod;
                    minHeightToJump = 1f;
                    speeds[i] = speedVelocity;
                    jumps[i] = jumpVelocity;
                    dashes[i] = dashVelocity;
                    timesToPowerUp[i] = timeToPowerUp;
                    kicks[i] = footControllerInTheFoot.kickForce;
                    headbutts[i] = footControllerInTheHead.headshotForce;
                    timesAttacking[i] = timeAttacking;
                    timesWaiting[i] = timeWaiting;
                    minHeightsToJump[i] = minHeightToJump;
                    break;
                case 8:
                    // Level 8 uses the ceiling values directly: speed 4, jump 5, dash 8.5,
                    // power-up 15 seconds, kick (8.5, 4), headshot (13, 4), attacking 2 and
                    // waiting 0.1.
                    speedVelocity = 4f;
                    jumpVelocity = 5f;
                    dashVelocity = 8.5f;
                    timeToPowerUp = 15f;
                    footControllerInTheFoot.kickForce = new Vector2(8.5f, 4f);
                    footControllerInTheHead.headshotForce = new Vector2(13f, 4f);
                    minHeightToJump = 1f;
                    timeAttacking = 2f;
                    timeWaiting = 0.1f;
                    speeds[i] = speedVelocity;
                    jumps[i] = jumpVelocity;
                    dashes[i] = dashVelocity;
                    timesToPowerUp[i] = timeToPowerUp;
                    kicks[i] = footControllerInTheFoot.kickForce;
                    headbutts[i] = footControllerInTheHead.headshotForce;
                    timesAttacking[i] = timeAttacking;
                    timesWaiting[i] = timeWaiting;
                    minHeightsToJump[i] = minHeightToJump;
                    break;
            }
        }
        // Each pass appends one column to every row and saves the text built so far. The call on
        // the ninth pass holds all nine levels, one labelled row per stat.
        for (int i = 0; i < 9; i++)
        {
            statsString = statsString + speeds[i] + ", ";
            jumpsString = jumpsString + jumps[i] + ", ";
            dashesString = dashesString + dashes[i] + ", ";
            powerString = powerString + timesToPowerUp[i] + ", ";
            kickString = kickString + kicks[i] + ", ";
            headString = headString + headbutts[i] + ", ";
            attackingString = attackingString + timesAttacking[i] + ", ";
            waitingString = waitingString + timesWaiting[i] + ", ";
            heightString = heightString + minHeightsToJump[i] + ", ";

            var stats = statsString + "\n" + jumpsString + "\n" + dashesString + "\n" + powerString + "\n" + kickString + "\n" + headString + "\n" + attackingString + "\n" + waitingString + "\n" + heightString;
            FileUtils.Save(stats, "StatsFile", "txt");
        }
    }

    private void EvaluateTheDumbMode()
    {
        // Weak mode applies only at user level 1 outside Survival, and nothing here clears it. It
        // takes effect the next time SetPlayerStats runs.
        if (Singleton<Blackboard>.Instance.userLevel == 1 && Singleton<Blackboard>.Instance.gameMode != Blackboard.GameMode.Survival)
        {
            dumbMode = true;
        }
    }

    public void MakeTheCPUHarder()
    {
        // Scales the current jump, dash, power-up time and attack/wait times, so repeated calls
        // compound; two calls multiply jump by 1.3225. Speed is left alone. The kick and headshot
        // are rebuilt from the Blackboard's base values, so they do not compound: kick × 1.15 on
        // both axes, and headshot × 1.15 on x and × 0.85 on y.
        theCPUIsHarder = true;
        theCPUIsNormal = false;
        jumpVelocity = jumpVelocity * 1.15f;
        dashVelocity = dashVelocity * 1.15f;
        timeToPowerUp = timeToPowerUp * .9f;
        footControllerInTheFoot.kickForce = new Vector2(Singleton<Blackboard>.Instance.kick.x * 1.15f, Singleton<Blackboard>.Instance.kick.y * 1.15f);
        footControllerInTheHead.headshotForce = new Vector2(Singleton<Blackboard>.Instance.headbutt.x * 1.15f, Singleton<Blackboard>.Instance.headbutt.y * .85f);
        timeAttacking = timeAttacking * 1.15f;
        timeWaiting = timeWaiting * .85f;
    }

    public void MakeTheCPUEasier()
    {
        // The mirror of MakeTheCPUHarder: it multiplies the current jump and dash by 0.9, the
        // power-up time by 1.1, attacking by 0.85 and waiting by 1.1. For example, a jump of 3.25
        // becomes 2.925. The forces again come from the Blackboard base, not the current values.
        theCPUIsEasier = true;
        theCPUIsNormal = false;
        jumpVelocity = jumpVelocity * .9f;
        dashVelocity = dashVelocity * .9f;
        timeToPowerUp = timeToPowerUp * 1.1f;
        footControllerInTheFoot.kickForce = new Vector2(Singleton<Blackboard>.Instance.kick.x * .9f, Singleton<Blackboard>.Instance.kick.y * .9f);
        footControllerInTheHead.headshotForce = new Vector2(Singleton<Blackboard>.Instance.headbutt.x * .9f, Singleton<Blackboard>.Instance.headbutt.y * 1.1f);
        timeAttacking = timeAttacking * .85f;
        timeWaiting = timeWaiting * 1.1f;
    }

    public void MakeTheCPUNormal()
    {
        theCPUIsEasier = false;
        theCPUIsHarder = false;
        theCPUIsNormal = true;
        // Rather than dividing the multipliers back out, normal stats are rebuilt from scratch by
        // SetPlayerStats. In test mode that method returns at once, so the scaled values remain.
        SetPlayerStats();
    }

    /// <summary>
    /// Looks up the aiValues tables by level, using the level as a string key. Outside a friendly the
    /// level is moved up one and capped at 9. For example, level 9 in League becomes 10, then 9.
    /// </summary>
    public void AdjustTheCPUAIToTheLevel(int level)
    {
        // Each stat is read from aiValues[statName][level as text]. Nothing bounds the level from
        // below, so any level the caller passes is used as the key once capped at 9.
        if (Singleton<Blackboard>.Instance.gameMode != Blackboard.GameMode.Friendly)
            level++;

        if (level > 9)
            level = 9;

        speedVelocity = (float)Singleton<Blackboard>.Instance.aiValues["SPEED"][level.ToString()];
        jumpVelocity = (float)Singleton<Blackboard>.Instance.aiValues["JUMP"][level.ToString()];
        timeToPowerUp = (float)Singleton<Blackboard>.Instance.aiValues["POWERUP"][level.ToString()];
        dashVelocity = (float)Singleton<Blackboard>.Instance.aiValues["DASH"][level.ToString()];
        footControllerInTheFoot.kickForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["KICK_X"][level.ToString()], (float)Singleton<Blackboard>.Instance.aiValues["KICK_Y"][level.ToString()]);
        footControllerInTheHead.headshotForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["HEAD_X"][level.ToString()], (float)Singleton<Blackboard>.Instance.aiValues["HEAD_Y"][level.ToString()]);
        minHeightToJump = (float)Singleton<Blackboard>.Instance.aiValues["MINHEIGHTTOJUMP"][level.ToString()];
        timeAttacking = (float)Singleton<Blackboard>.Instance.aiValues["TIMEATTACKING"][level.ToString()];
        timeWaiting = (float)Singleton<Blackboard>.Instance.aiValues["TIMEWAITING"][level.ToString()];
    }

    private void SetPlayerStats()
    {
        // In test mode the method leaves before the head and foot controllers are looked up, so
        // every stat keeps its inspector or earlier value.
        if (GameManager.Instance.testMode) return;

        // The last child tagged Head and the last tagged Foot win if there are several.
        FootController[] headAndFootController = gameObject.GetComponentsInChildren<FootController>();

        for (int i = 0; i < headAndFootController.Length; ++i)
        {
            if (headAndFootController[i].gameObject.transform.tag == "Head")
                footControllerInTheHead = headAndFootController[i];
            if (headAndFootController[i].gameObject.transform.tag == "Foot")
                footControllerInTheFoot = headAndFootController[i];
        }

        // Baseline values used as they stand in weak mode, and as the starting point for Survival.
        // The other modes replace them from aiValues.
        speedVelocity = 2.25f;
        jumpVelocity = 3.25f;
        dashVelocity = 6.0f;
        timeToPowerUp = 30.0f;
        footControllerInTheHead.headshotForce = new Vector2(10.0f, 0.1f);
        footControllerInTheFoot.kickForce = new Vector2(5.5f, 4f);
        maxDistanceToJump = Singleton<Blackboard>.Instance.maxDistanceToJump;
        maxHeightToJump = Singleton<Blackboard>.Instance.maxHeightToJump;
        timeAttacking = Singleton<Blackboard>.Instance.timeAttacking;
        timeWaiting = Singleton<Blackboard>.Instance.timeWaiting;

        // This floor checks only the 30-second default set just above. Values taken from the
        // tables or from the Survival formula below are not clamped here.
        if (timeToPowerUp < 15)
        {
            timeToPowerUp = 15;
        }

        // Weak mode keeps the baseline speed, jump and dash and the 30-second power-up, raises the
        // headshot lift to 3, sets minHeightToJump to 1.5, and waits a full second between
        // attacks.
        if (dumbMode)
        {
            footControllerInTheHead.headshotForce = new Vector2(10.0f, 3f);
            minHeightToJump = 1.5f;
            timeWaiting = 1f;
            return;
        }

        Team selectedTeam = CompetitionManager.Instance.GetTeamWithID(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam);

        // A friendly uses the user's level as the key, without the +1 that AdjustTheCPUAIToTheLevel
        // applies.
        if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Friendly)
        {
            speedVelocity = (float)Singleton<Blackboard>.Instance.aiValues["SPEED"][Singleton<Blackboard>.Instance.userLevel.ToString()];
            jumpVelocity = (float)Singleton<Blackboard>.Instance.aiValues["JUMP"][Singleton<Blackboard>.Instance.userLevel.ToString()];
            timeToPowerUp = (float)Singleton<Blackboard>.Instance.aiValues["POWERUP"][Singleton<Blackboard>.Instance.userLevel.ToString()];
            dashVelocity = (float)Singleton<Blackboard>.Instance.aiValues["DASH"][Singleton<Blackboard>.Instance.userLevel.ToString()];
            footControllerInTheFoot.kickForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["KICK_X"][Singleton<Blackboard>.Instance.userLevel.ToString()], (float)Singleton<Blackboard>.Instance.aiValues["KICK_Y"][Singleton<Blackboard>.Instance.userLevel.ToString()]);
            footControllerInTheHead.headshotForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["HEAD_X"][Singleton<Blackboard>.Instance.userLevel.ToString()], (float)Singleton<Blackboard>.Instance.aiValues["HEAD_Y"][Singleton<Blackboard>.Instance.userLevel.ToString()]);
            minHeightToJump = (float)Singleton<Blackboard>.Instance.aiValues["MINHEIGHTTOJUMP"][Singleton<Blackboard>.Instance.userLevel.ToString()];
            timeAttacking = (float)Singleton<Blackboard>.Instance.aiValues["TIMEATTACKING"][Singleton<Blackboard>.Instance.userLevel.ToString()];
            timeWaiting = (float)Singleton<Blackboard>.Instance.aiValues["TIMEWAITING"][Singleton<Blackboard>.Instance.userLevel.ToString()];
        }
        else
        {
            // Survival scales linearly with the round. Round 4 gives speed 2.25 + 0.45 = 2.7, jump
            // 3.9, dash 7.2 and power-up 30 − 6 = 24 seconds. From round 10 the 15-second
            // reduction is capped, leaving 15 seconds. Without a current survival, the chain falls
            // through to the final else.
            if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Survival && CompetitionManager.Instance.CurrentSurvival != null)
            {
                speedVelocity = speedVelocity + 0.1125f * CompetitionManager.Instance.CurrentSurvival.Round;
                jumpVelocity = jumpVelocity + 0.1625f * CompetitionManager.Instance.CurrentSurvival.Round;
                dashVelocity = dashVelocity + 0.3f * CompetitionManager.Instance.CurrentSurvival.Round;
                // The power-up reduction is min(1.5 × round, 15), for example 18 at round 12
                // capped to 15.
                var offset = 1.5f * CompetitionManager.Instance.CurrentSurvival.Round;
                timeToPowerUp = timeToPowerUp - (offset < 15 ? offset : 15);
                footControllerInTheFoot.kickForce = new Vector2(footControllerInTheFoot.kickForce.x + 0.275f * CompetitionManager.Instance.CurrentSurvival.Round, footControllerInTheFoot.kickForce.y + 0.2f * CompetitionManager.Instance.CurrentSurvival.Round);
                // The headshot x grows with the round, but its y adds 0.95 × the Blackboard
                // headbutt y whatever the round.
                footControllerInTheHead.headshotForce = new Vector2(footControllerInTheHead.headshotForce.x + Singleton<Blackboard>.Instance.headbutt.x * 0.010f * CompetitionManager.Instance.CurrentSurvival.Round, footControllerInTheHead.headshotForce.y + Singleton<Blackboard>.Instance.headbutt.y * 0.950f);
            }
            else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament)
            {
                // Tournament and League use the selected index plus one as the key, so index 0
                // reads the "1" column.
                speedVelocity = (float)Singleton<Blackboard>.Instance.aiValues["SPEED"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()];
                jumpVelocity = (float)Singleton<Blackboard>.Instance.aiValues["JUMP"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()];
                timeToPowerUp = (float)Singleton<Blackboard>.Instance.aiValues["POWERUP"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()];
                dashVelocity = (float)Singleton<Blackboard>.Instance.aiValues["DASH"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()];
                footControllerInTheFoot.kickForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["KICK_X"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()], (float)Singleton<Blackboard>.Instance.aiValues["KICK_Y"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()]);
                footControllerInTheHead.headshotForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["HEAD_X"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()], (float)Singleton<Blackboard>.Instance.aiValues["HEAD_Y"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()]);
                minHeightToJump = (float)Singleton<Blackboard>.Instance.aiValues["MINHEIGHTTOJUMP"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()];
                timeAttacking = (float)Singleton<Blackboard>.Instance.aiValues["TIMEATTACKING"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()];
                timeWaiting = (float)Singleton<Blackboard>.Instance.aiValues["TIMEWAITING"][(Singleton<Blackboard>.Instance.selectedTournament + 1).ToString()];
            }
            else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League)
            {
                speedVelocity = (float)Singleton<Blackboard>.Instance.aiValues["SPEED"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()];
                jumpVelocity = (float)Singleton<Blackboard>.Instance.aiValues["JUMP"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()];
                timeToPowerUp = (float)Singleton<Blackboard>.Instance.aiValues["POWERUP"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()];
                dashVelocity = (float)Singleton<Blackboard>.Instance.aiValues["DASH"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()];
                footControllerInTheFoot.kickForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["KICK_X"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()], (float)Singleton<Blackboard>.Instance.aiValues["KICK_Y"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()]);
                footControllerInTheHead.headshotForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["HEAD_X"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()], (float)Singleton<Blackboard>.Instance.aiValues["HEAD_Y"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()]);
                minHeightToJump = (float)Singleton<Blackboard>.Instance.aiValues["MINHEIGHTTOJUMP"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()];
                timeAttacking = (float)Singleton<Blackboard>.Instance.aiValues["TIMEATTACKING"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()];
                timeWaiting = (float)Singleton<Blackboard>.Instance.aiValues["TIMEWAITING"][(Singleton<Blackboard>.Instance.selectedLeague + 1).ToString()];
            }
            else if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.TeamChallenge && Singleton<Blackboard>.Instance.challengeMatchesPlayed == 1)
            {
                // Both candidates are capped at the level count before Max, so the result is
                // min(userLevel + 2, count). With 9 levels, user level 3 gives 5 and user level 8
                // gives 9.
                var firstLevel = System.Math.Min(Singleton<Blackboard>.Instance.userLevel + 2, Singleton<Blackboard>.Instance.userLevelsList.Count);
                var secondLevel = System.Math.Min(Singleton<Blackboard>.Instance.userLevel + 1, Singleton<Blackboard>.Instance.userLevelsList.Count);
                var result = System.Math.Max(secondLevel, firstLevel);

                if (secondLevel > Singleton<Blackboard>.Instance.userLevelsList.Count || firstLevel > Singleton<Blackboard>.Instance.userLevelsList.Count)
                    result = System.Math.Min(secondLevel, firstLevel);

                speedVelocity = (float)Singleton<Blackboard>.Instance.aiValues["SPEED"][result.ToString()];
                jumpVelocity = (float)Singleton<Blackboard>.Instance.aiValues["JUMP"][result.ToString()];
                timeToPowerUp = (float)Singleton<Blackboard>.Instance.aiValues["POWERUP"][result.ToString()];
                dashVelocity = (float)Singleton<Blackboard>.Instance.aiValues["DASH"][result.ToString()];
                footControllerInTheFoot.kickForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["KICK_X"][result.ToString()], (float)Singleton<Blackboard>.Instance.aiValues["KICK_Y"][result.ToString()]);
                footControllerInTheHead.headshotForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["HEAD_X"][result.ToString()], (float)Singleton<Blackboard>.Instance.aiValues["HEAD_Y"][result.ToString()]);
                minHeightToJump = (float)Singleton<Blackboard>.Instance.aiValues["MINHEIGHTTOJUMP"][result.ToString()];
                timeAttacking = (float)Singleton<Blackboard>.Instance.aiValues["TIMEATTACKING"][result.ToString()];
                timeWaiting = (float)Singleton<Blackboard>.Instance.aiValues["TIMEWAITING"][result.ToString()];
            }
            else
            {
                // Any other mode, including Survival without a current survival and TeamChallenge
                // outside its second match, uses the user's level as the key.
                speedVelocity = (float)Singleton<Blackboard>.Instance.aiValues["SPEED"][Singleton<Blackboard>.Instance.userLevel.ToString()];
                jumpVelocity = (float)Singleton<Blackboard>.Instance.aiValues["JUMP"][Singleton<Blackboard>.Instance.userLevel.ToString()];
                timeToPowerUp = (float)Singleton<Blackboard>.Instance.aiValues["POWERUP"][Singleton<Blackboard>.Instance.userLevel.ToString()];
                dashVelocity = (float)Singleton<Blackboard>.Instance.aiValues["DASH"][Singleton<Blackboard>.Instance.userLevel.ToString()];
                footControllerInTheFoot.kickForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["KICK_X"][Singleton<Blackboard>.Instance.userLevel.ToString()], (float)Singleton<Blackboard>.Instance.aiValues["KICK_Y"][Singleton<Blackboard>.Instance.userLevel.ToString()]);
                footControllerInTheHead.headshotForce = new Vector2((float)Singleton<Blackboard>.Instance.aiValues["HEAD_X"][Singleton<Blackboard>.Instance.userLevel.ToString()], (float)Singleton<Blackboard>.Instance.aiValues["HEAD_Y"][Singleton<Blackboard>.Instance.userLevel.ToString()]);
                minHeightToJump = (float)Singleton<Blackboard>.Instance.aiValues["MINHEIGHTTOJUMP"][Singleton<Blackboard>.Instance.userLevel.ToString()];
                timeAttacking = (float)Singleton<Blackboard>.Instance.aiValues["TIMEATTACKING"][Singleton<Blackboard>.Instance.userLevel.ToString()];
                timeWaiting = (float)Singleton<Blackboard>.Instance.aiValues["TIMEWAITING"][Singleton<Blackboard>.Instance.userLevel.ToString()];
            }
        }
    }

    private void LoadJsonResources()
    {
        // Resources.Load returns null for a missing asset, and the as-cast keeps it null, so
        // reading .text on a missing asset throws here in Awake.
        TextAsset teamsAsset = Resources.Load("Teams", typeof(TextAsset)) as TextAsset;
        teamsDictionary = JsonMapper.ToObject<Dictionary<string, string>[]>(teamsAsset.text);

        TextAsset powerUpsAsset = Resources.Load("PowerUpsData", typeof(TextAsset)) as TextAsset;
        powerUpsDictionary = JsonMapper.ToObject<Dictionary<string, string>[]>(powerUpsAsset.text);
    }

    private void LoadPowerUp()
    {
        // Matches the first entry holding selectedPowerUp as any of its values, not under one
        // particular key, and replaces it with that entry's "privateName". If nothing matches,
        // selectedPowerUp is left unchanged.
        for (int i = 0; i < powerUpsDictionary.Length; i++)
        {
            if (powerUpsDictionary[i].ContainsValue(selectedPowerUp))
            {
                selectedPowerUp = powerUpsDictionary[i]["privateName"];
                break;
            }
        }
    }

    private void LoadSelectedTeam()
    {
        GameObject teamEmblem;
        GameObject teamName;

        // The emblem and team-name widgets are found by side-specific tags, so each side's AI
        // writes only its own labels.
        if (playerPosition == GameManager.SidePositions.Left)
        {
            teamEmblem = GameObject.FindGameObjectWithTag("Left Player Emblem");
            teamName = GameObject.FindGameObjectWithTag("Left Player Team");
        }
        else
        {
            teamEmblem = GameObject.FindGameObjectWithTag("Right Player Emblem");
            teamName = GameObject.FindGameObjectWithTag("Right Player Team");
        }

        Debug.Log("Teams dict: " + teamsDictionary.Length);

        // The first entry that has the team code as a key supplies the displayed name, under that
        // key, and the team's power-up value. If no entry matches, selectedPowerUp keeps its
        // previous value.
        for (int i = 0; i < teamsDictionary.Length; i++)
        {
            if (teamsDictionary[i].ContainsKey(playersTeam))
            {
                teamName.GetComponent<UILabel>().text = teamsDictionary[i][playersTeam];
                selectedPowerUp = teamsDictionary[i]["powerup"];
                break;
            }
        }

        // The emblem is set even when no team entry matched, loading "Teams/<code>_emblem". A
        // missing texture leaves a null mainTexture.
        teamEmblem.GetComponent<UITexture>().mainTexture = Resources.Load("Teams/" + playersTeam + "_emblem", typeof(Texture2D)) as Texture2D;
    }

    private void SelectRandomTeam()
    {
        // This returns early only outside test mode when the current team has a roster. Awake
        // calls it only in the opposite case, so from there it always picks.
        if (!GameManager.Instance.testMode && Singleton<Blackboard>.Instance.playersDictionary.ContainsKey(playersTeam))
            return;

        string[] teams = { "ATM", "FCB", "ATH", "ELC", "GET", "SEV", "RMA", "VIL", "VAL", "EIB", "GRA", "UDA", "LEV", "MAL", "RAY", "CEL", "ESP", "RSO", "COR", "DEP" };
        // Random.Range with integers excludes the maximum, so each of the 20 codes is equally
        // likely. The choice is written back to the Blackboard so later readers see the same team.
        playersTeam = teams[Random.Range(0, teams.Length)];
        Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam = playersTeam;

        if (playerPosition == GameManager.SidePositions.Left)
            emblem = GameObject.FindGameObjectWithTag("Left Player Emblem");
        else
            emblem = GameObject.FindGameObjectWithTag("Right Player Emblem");

        Debug.Log("SELECTED TEAM: " + playersTeam);
        emblem.GetComponent<UITexture>().mainTexture = Resources.Load("Teams/" + playersTeam + "_emblem", typeof(Texture2D)) as Texture2D;
    }

    private void SelectRandomPlayer()
    {
        // 0 and -1 mean no player was chosen, and any other ID is kept. The random index covers
        // the whole roster, and its shirt Number becomes playerId.
        if (playerId != 0 && playerId != -1)
            return;

        List<PlayerObject> teamPlayers = Singleton<Blackboard>.Instance.playersDictionary[playersTeam];
        int index = Random.Range(0, teamPlayers.Count);
        playerId = teamPlayers[index].Number;
        Debug.Log("SELECTED CPU PLAYER: " + teamPlayers[index].NickName + " WITH NUMBER: " + teamPlayers[index].Number);
    }

    private void LoadSelectedPlayer()
    {
        int clothes = Singleton<Blackboard>.Instance.enemieClothes;
        List<PlayerObject> teamPlayers = Singleton<Blackboard>.Instance.playersDictionary[playersTeam];

        // Looks for the roster entry whose shirt number equals playerId. If none is found, a
        // random teammate is used instead, so a stale ID still yields a valid look.
        foreach (PlayerObject teamPlayer in teamPlayers)
        {
            if (teamPlayer.Number == playerId)
            {
                selectedPlayer = teamPlayer;
                break;
            }
        }

        if (selectedPlayer == null)
        {
            Debug.Log("Error selecting the player. Selecting one random...");
            selectedPlayer = teamPlayers[Random.Range(0, teamPlayers.Count)];
        }

        Debug.Log("Loading " + selectedPlayer.NickName + " from " + playersTeam);

        // Custom players keep their face parts under a per-player folder named with the two-digit
        // number, so playerId 7 gives "<team>_07/". Clothing goes through GetClothFolder, and the
        // skin folder is joined with each limb's value.
        string customPath = "Tex/Team/" + playersTeam + "/Players/" + playersTeam + "_" + playerId.ToString("D2") + "/";
        string clothPath = "Tex/Team/" + playersTeam + "/Cloth/" + GetClothFolder(clothes) + selectedPlayer.TeamId + "_";
        string skinPath = "Tex/BodyParts/Skins/" + selectedPlayer.SkinColor;

        // Every child sprite is routed by its tag. Expression variants are loaded but hidden,
        // leaving only the normal eyes and mouth shown. Hair and beard are skipped for custom
        // players. Tags that match no case are left untouched.
        foreach (SpriteRenderer spriteRenderer in gameObject.GetComponentsInChildren<SpriteRenderer>())
        {
            string partTag = spriteRenderer.tag;

            switch (partTag)
            {
                case "Hair":
                    if (!selectedPlayer.Custom && selectedPlayer.Hair != "NONE_HAIR" && selectedPlayer.Hair != "No_Hair")
                        spriteRenderer.sprite = LoadSprite("Tex/BodyParts/Hairs/" + selectedPlayer.Hair);
                    break;
                case "Head":
                    spriteRenderer.sprite = LoadSprite(GetFacePartPath(customPath, "Tex/BodyParts/Heads/", selectedPlayer.Head));
                    break;
                case "Eye_Normal":
                    spriteRenderer.sprite = LoadSprite(GetFacePartPath(customPath, "Tex/BodyParts/Eyes/", selectedPlayer.Eyes));
                    if (selectedPlayer.Custom)
                        spriteRenderer.gameObject.SetActive(true);
                    break;
                case "Eye_Angry":
                    // The alternate expressions are derived by replacing "Normal" in the base part
                    // name, so "Eyes_Normal_3" would become "Eyes_Angry_3". A name without
                    // "Normal" loads the same sprite as the normal variant.
                    spriteRenderer.sprite = LoadSprite(GetFacePartPath(customPath, "Tex/BodyParts/Eyes/", selectedPlayer.Eyes.Replace("Normal", "Angry")));
                    spriteRenderer.gameObject.SetActive(false);
                    break;
                case "Eye_Happy":
                    spriteRenderer.sprite = LoadSprite(GetFacePartPath(customPath, "Tex/BodyParts/Eyes/", selectedPlayer.Eyes.Replace("Normal", "Happy")));
                    spriteRenderer.gameObject.SetActive(false);
                    break;
                case "Mouth_Angry":
                    spriteRenderer.sprite = LoadSprite(GetFacePartPath(customPath, "Tex/BodyParts/Mouths/", selectedPlayer.Mouth.Replace("Normal", "Angry")));
                    spriteRenderer.gameObject.SetActive(false);
                    break;
                case "Mouth_Happy":
                    spriteRenderer.sprite = LoadSprite(GetFacePartPath(customPath, "Tex/BodyParts/Mouths/", selectedPlayer.Mouth.Replace("Normal", "Happy")));
                    spriteRenderer.gameObject.SetActive(false);
                    break;
                case "Mouth_Mouth":
                    spriteRenderer.sprite = LoadSprite(GetFacePartPath(customPath, "Tex/BodyParts/Mouths/", selectedPlayer.Mouth.Replace("Normal", "Mouth")));
                    spriteRenderer.gameObject.SetActive(false);
                    break;
                case "Mouth_Normal":
                    spriteRenderer.sprite = LoadSprite(GetFacePartPath(customPath, "Tex/BodyParts/Mouths/", selectedPlayer.Mouth));
                    spriteRenderer.gameObject.SetActive(true);
                    break;
                case "Nose":
                    spriteRenderer.sprite = LoadSprite(GetFacePartPath(customPath, "Tex/BodyParts/Noses/", selectedPlayer.Nose));
                    break;
                case "Beard":
                    // The beard sprite is cleared first so that a player without a beard shows
                    // none, instead of keeping the prefab's sprite.
                    spriteRenderer.sprite = null;
                    Resources.UnloadAsset(spriteRenderer.sprite);
                    if (!selectedPlayer.Custom && selectedPlayer.Beard != null && selectedPlayer.Beard != "No_Beard")
                        spriteRenderer.sprite = LoadSprite("Tex/BodyParts/Beards/" + selectedPlayer.Beard);
                    break;
                case "Body":
                case "Shorts_Right":
                case "Shorts_Left":
                case "Shoulder_Left":
                case "Shoulder_Right":
                    // Kit pieces are named after the tag itself inside the cloth folder, for
                    // example ".../Cloth/2a Equipacion/<TeamId>_Body" for the second kit. Both
                    // feet share the single "Foot" sprite.
                    spriteRenderer.sprite = LoadSprite(clothPath + partTag);
                    break;
                case "Foot_Left":
                case "Foot":
                    spriteRenderer.sprite = LoadSprite(clothPath + "Foot");
                    break;
                case "Arm_Left":
                    spriteRenderer.sprite = LoadSprite(skinPath + selectedPlayer.Arm_Left + "/" + partTag);
                    break;
                case "Arm_Right":
                    spriteRenderer.sprite = LoadSprite(skinPath + selectedPlayer.Arm_Right + "/" + partTag);
                    break;
                case "Hand_Left":
                    // Goalkeepers get glove sprites from the same skin folder in place of the
                    // hands.
                    spriteRenderer.sprite = LoadSprite(skinPath + selectedPlayer.Hand_Left + "/" + (selectedPlayer.GoalKeeper ? "Glove_Left" : partTag));
                    break;
                case "Hand_Right":
                    spriteRenderer.sprite = LoadSprite(skinPath + selectedPlayer.Hand_Right + "/" + (selectedPlayer.GoalKeeper ? "Glove_Right" : partTag));
                    break;
                case "Leg_Left":
                    spriteRenderer.sprite = LoadSprite(skinPath + selectedPlayer.Leg_Left + "/" + partTag);
                    break;
                case "Leg_Right":
                    spriteRenderer.sprite = LoadSprite(skinPath + selectedPlayer.Leg_Right + "/" + partTag);
                    break;
                case "Shadow":
                    // The shadow is only cached here. Its starting world position fixes the y that
                    // DrawPlayerShadow keeps.
                    shadow = spriteRenderer;
                    originalShadowPoint = shadow.transform.position;
                    break;
            }
        }

        // The nickname label is found by the fixed name "Right Player Nickname" whatever
        // playerPosition is.
        GameObject.Find("Right Player Nickname").GetComponent<UILabel>().text = selectedPlayer.NickName;
    }

    private string GetFacePartPath(string customPath, string defaultFolder, string part)
    {
        // Custom players take the face part from the per-player folder, and others from the shared
        // body-part folder. The part name is appended as given.
        return selectedPlayer.Custom ? customPath + part : defaultFolder + part;
    }

    private string GetClothFolder(int clothes)
    {
        // The goalkeeper kit takes precedence over the requested kit. Kit 1 and kit 2 map to their
        // folders, and any other number uses the team's cloth folder directly.
        if (selectedPlayer.GoalKeeper)
            return "Portero/";
        if (clothes == 1)
            return "2a Equipacion/";
        if (clothes == 2)
            return "3a Equipacion/";
        return string.Empty;
    }

    private Sprite LoadSprite(string path)
    {
        // Resources.Load returns null when the path is missing, so a wrong path leaves the
        // renderer without a sprite rather than throwing.
        return Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    private void Start()
    {
        // Start runs after Awake, so selectedPowerUp and the stats are already known when the
        // anchor and the power-up timer are set up below.
        ballController = ball.GetComponent<BallController>();
        ballRigidbody = ball.GetComponent<Rigidbody2D>();
        leftGoal = GameObject.FindGameObjectWithTag("Goal Left");
        rightGoal = GameObject.FindGameObjectWithTag("Goal Right");
        grabbedRigidbody = GetComponent<Rigidbody2D>();
        myTransform = gameObject.transform;
        // This position is where ResetPlayer puts the player back.
        playerOriginalPosition = myTransform.position;
        playerState = PlayerStates.OnGround;
        strategy = PlayerStrategies.None;
        cpuPlayerGrabbedAnimator = GetComponentInChildren<Animator>();
        headAndFootController = gameObject.GetComponentInChildren<FootController>();
        playerUserController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        playerUserGameObject = GameObject.FindGameObjectWithTag("Player");
        userRigidbody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        canAttack = false;

        SetLevelConditionsForLevel(difficulty);

        // The player's own effect particles are found by tag for power-up, dash and stun, and by
        // object name for the rest. Any that are missing stay null.
        ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem ps in particleSystems)
        {
            if (ps.tag == "PowerUp Particle System")
                powerUpParticleSystem = ps;
            if (ps.tag == "Dash Particle System")
                dashParticleSystem = ps;
            if (ps.tag == "Stun Particle System")
                stunParticleSystem = ps;
            if (ps.name == "Particle_Poison_Player")
                playerPoisonParticles = ps;
            if (ps.name == "Particle_Poison_Player_Red")
                playerPoisonRedParticles = ps;
            if (ps.name == "Particle_Poison_Player_Yellow")
                playerPoisonYellowParticles = ps;
            if (ps.name == "Particle_Electrocuted")
                electrocutedParticleSystem = ps;
            if (ps.name == "Particle_Electrocuted_Red")
                electrocutedRedParticleSystem = ps;
            if (ps.name == "Particle_Burn")
                burnParticleSystem = ps;
            if (ps.name == "Particle_Burn_Blue")
                burnBlueParticleSystem = ps;
            if (ps.name == "ParticleTeleport")
                teleportParticles = ps;
            if (ps.name == "ParticleTeleportRed")
                teleportRedParticles = ps;
        }

        // The teleport field is a scene object, not a child, and it is stopped so it only plays
        // when TeleportThePlayer moves it.
        teleportFieldParticles = GameObject.Find("ParticleTeleportField").GetComponent<ParticleSystem>();
        teleportFieldParticles.Stop();

        ParticleSystem[] ballParticleSystems = ball.GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem ps in ballParticleSystems)
        {
            if (ps.tag == "Ball Particle System")
                ballPowerUpParticleSystem = ps;
        }

        massiveThunderParticles = GameObject.Find("ParticleMassiveThunder").GetComponent<ParticleSystem>();

        // The && binds tighter than ||, so Ice-family names other than "StraightIce" qualify.
        // Multishot, ScissorKick, Ice, Crossbar and exactly "MassiveThunder" use the side's
        // superheadshot anchor. Every other power-up uses the first "Power Up Transform" whose
        // parent is tagged "Enemy".
        if (selectedPowerUp.Contains("Multishot") || selectedPowerUp.Contains("ScissorKick") || selectedPowerUp.Contains("Ice") && selectedPowerUp != ("StraightIce") || selectedPowerUp.Contains("Crossbar") || selectedPowerUp == ("MassiveThunder")) {
            if (playerPosition == GameManager.SidePositions.Left) {
                powerUpTransform = GameObject.FindGameObjectWithTag("Power Up Left Superheadshot").transform;
            } else if (playerPosition == GameManager.SidePositions.Right) {
                powerUpTransform = GameObject.FindGameObjectWithTag("Power Up Right Superheadshot").transform;
            }
        } else {
            GameObject[] powerUpTransforms = GameObject.FindGameObjectsWithTag("Power Up Transform");

            foreach (GameObject transform in powerUpTransforms) {
                if (transform.transform.parent.tag == "Enemy") {
                    powerUpTransform = transform.transform;
                    break;
                }
            }
        }

        overTheRightGoalTransform = GameObject.Find("OverTheRightGoalTransform").transform;
        overTheLeftGoalTransform = GameObject.Find("OverTheLeftGoalTransform").transform;

        // The power bar starts empty, and the countdown below begins from the full charge time.
        if (playerPosition == GameManager.SidePositions.Left)
        {
            powerUpBar = GameObject.Find("Left Player Power Bar/Full").GetComponent<UISprite>();
            powerUpBar.fillAmount = 0;
        }
        else if (playerPosition == GameManager.SidePositions.Right)
        {
            powerUpBar = GameObject.Find("Right Player Power Bar/Full").GetComponent<UISprite>();
            powerUpBar.fillAmount = 0;
        }

        powerUpTimer = timeToPowerUp;
        // An existing scene object named "PowerUp_Break_<side>" is reused. Otherwise the prefab is
        // instantiated and, on the right side, rotated 180 degrees about y to face the other way.
        powerUpBreak = GameObject.Find("PowerUp_Break_" + playerPosition);

        if (powerUpBreak == null)
        {
            powerUpBreak = Instantiate(Resources.Load("Prefabs/PowerUp_Break")) as GameObject;
            powerUpBreak.name = "PowerUp_Break" + playerPosition;

            if (playerPosition == GameManager.SidePositions.Right)
                powerUpBreak.transform.Rotate(0, 180, 0);
        }

        // It starts hidden. StartThePowerUp shows it only when the user's power-up is executing at
        // that moment.
        powerUpBreak.SetActive(false);
        timerToKickTheUser = timeToKickTheUser;
    }

    private void DrawPlayerShadow()
    {
        // Height above the last ray hit. Above 0.6 the shadow shrinks while its scale is over
        // 0.65; otherwise it grows while under 0.8. The step is half the height times 0.25 or 0.5.
        // At 1.0 units up the scale drops by 0.125 per frame, so it can pass a bound by up to one
        // step.
        var playerShadowOffset = gameObject.transform.position.y - hit.point.y;

        if (GameManager.Instance.matchState != GameManager.Match.Ended)
        {
            if (playerShadowOffset > 0.60f)
            {
                if (shadow.transform.localScale.x > 0.65)
                    shadow.transform.localScale = new Vector3(shadow.transform.localScale.x - (playerShadowOffset - playerShadowOffset / 2) * 0.25f, shadow.transform.localScale.y - (playerShadowOffset - playerShadowOffset / 2) * 0.25f, shadow.transform.localScale.z - (playerShadowOffset - playerShadowOffset / 2) * 0.25f);
            }
            else
            {
                if (shadow.transform.localScale.x < 0.80f)
                    shadow.transform.localScale = new Vector3(shadow.transform.localScale.x + (playerShadowOffset - playerShadowOffset / 2) * 0.50f, shadow.transform.localScale.y + (playerShadowOffset - playerShadowOffset / 2) * 0.50f, shadow.transform.localScale.z + (playerShadowOffset - playerShadowOffset / 2) * 0.50f);
            }
        }
        else
        {
            // After the match ends the shadow goes back to full size. Its x and z still follow the
            // player just below.
            shadow.transform.localScale = Vector3.one;
        }

        shadow.transform.position = new Vector3(gameObject.transform.position.x, originalShadowPoint.y, gameObject.transform.position.z);
    }

    private void Update()
    {
        // Paused frames do nothing here apart from the shadow update below.
        if (GameManager.Instance.gameState == GameManager.Game.Running)
        {
            if (GameManager.Instance.matchState == GameManager.Match.Playing || GameManager.Instance.matchState == GameManager.Match.SuddenDeath)
            {
                // The first Playing frame after Starting only resets the power-up charge and the
                // too-far timer. Play and the state update begin on the next frame, once
                // previousMatchState is Playing.
                if (previousMatchState == GameManager.Match.Starting)
                {
                    ResetPowerUpConditions();
                    ResetTimeTheUserHasBeenTooFarTimer();
                }
                
                else if (previousMatchState == GameManager.Match.Playing || previousMatchState == GameManager.Match.SuddenDeath)
                {
                    // Runs only when both this frame and the previous one are in play, so the
                    // countdowns in Play skip the transition frame.
                    Play();
                    UpdatePlayerState();
                }
                
                else if (previousMatchState == GameManager.Match.Goal)
                {
                    cpuPlayerGrabbedAnimator.StopPlayback();
                }
            }
            
            else if (GameManager.Instance.matchState == GameManager.Match.PowerUp)
            {
                // During a power-up, only the grounded, charge and effect timers advance. The AI
                // movement is suspended by FixedUpdate.
                UpdatePlayerState();
            }
            
            else if (GameManager.Instance.matchState == GameManager.Match.Goal || GameManager.Instance.matchState == GameManager.Match.Foul)
            {
                // On a goal or foul, the too-far timer is cleared and any pending CPU power-up
                // invokes are cancelled with the physics restored. State updates continue, so
                // effects keep timing out.
                ResetTimeTheUserHasBeenTooFarTimer();
                ForbidPowerUp();
                UpdatePlayerState();
            }
        }
        else if (GameManager.Instance.gameState == GameManager.Game.Paused) { }

        else if (GameManager.Instance.gameState == GameManager.Game.Over && !finalAnimationPlayed)
        {
            // Set first so the end-of-game branch runs once. CancelInvoke drops every pending
            // timed call, such as cage destruction or power-up steps, before the effects are ended
            // and the result animation plays.
            finalAnimationPlayed = true;
            CancelInvoke();
            SetPlayerNormalState();
            PlayWinOrLoseAnimation();
        }

        DrawPlayerShadow();

        // Recorded last so the next frame's branches can compare against this frame.
        previousMatchState = GameManager.Instance.matchState;
    }

    public void ResetFinalAnimation()
    {
        finalAnimationPlayed = false;
    }

    public void CleanAIPUStuff()
    {
        // Hides the break marker and the charge glow without touching any state or timer.
        if (powerUpBreak.activeSelf)
            powerUpBreak.SetActive(false);

        if (powerUpParticleSystem.isPlaying)
            powerUpParticleSystem.Stop();
    }

    private void PlayStartingAnimation()
    {
        // The integer maximum is excluded, so this plays one of the four waiting animations,
        // suffixed 1 to 4.
        int rnd = Random.Range(1, 5);
        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_wait_menu0" + rnd);
    }

    private void PlayWinOrLoseAnimation()
    {
        // Triggers are reset and playback stopped so a queued move cannot override the result
        // animation.
        GameManager.Instance.ResetTriggers(cpuPlayerGrabbedAnimator);
        cpuPlayerGrabbedAnimator.StopPlayback();

        if (powerUpParticleSystem.isPlaying)
            powerUpParticleSystem.Stop();

        // The result animation plays only if no electric or burn particles are running. Any
        // kinematic flags left by an interrupted power-up are cleared first.
        if (electrocutedParticleSystem.isStopped && electrocutedRedParticleSystem.isStopped && burnParticleSystem.isStopped && burnBlueParticleSystem.isStopped)
        {
            if (grabbedRigidbody.isKinematic)
                grabbedRigidbody.isKinematic = false;

            if (ballRigidbody.isKinematic)
                ballRigidbody.isKinematic = false;

            // The CPU wins when the user's score is lower and plays one of six win animations, 1
            // to 6. It loses with one of three, and a draw plays idle.
            if (GameManager.Instance.userScore < GameManager.Instance.cpuScore)
            {
                int rnd = Random.Range(1, 7);
                cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_win0" + rnd);
            }
            else if (GameManager.Instance.userScore > GameManager.Instance.cpuScore)
            {
                int rnd = Random.Range(1, 4);
                cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_loser0" + rnd);
            }
            else
            {
                cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Idle");
            }
        }
    }

    private void SetPlayerNormalState()
    {
        // Only one effect is ended, chosen by the current state. Poison held in the separate flag
        // is not cleared here.
        if (playerState == PlayerStates.Bubbled)
            GetThePlayerOutOfTheBubble();
        else if (playerState == PlayerStates.Burn)
            BurnStateEnds();
        else if (playerState == PlayerStates.Poison)
            PoisonStateEnds();
        else if (playerState == PlayerStates.Electrocuted)
            ElectrocutionEnds();
        else if (playerState == PlayerStates.Frozen)
            UnfreezeThePlayer();
        else if (playerState == PlayerStates.Stunned)
            CPUStunned(false);
        else if (playerState == PlayerStates.Teleported) {
            // A teleport already scheduled to end is cancelled and ended at once, so the object is
            // reactivated immediately rather than after the delay.
            CancelInvoke("TeleportEnded");
            TeleportEnded();
        }

        if (dashParticleSystem.isPlaying)
            dashParticleSystem.Stop();
    }

    private void FixedUpdate()
    {
        // Nothing in physics runs after the match has ended.
        if (GameManager.Instance.matchState == GameManager.Match.Ended) return;

        // On the first step of a CPU power-up start, the ball is snapped to the power-up anchor
        // once, unless the game is frozen. Later steps while Starting or Executing only stand
        // still and keep the distances fresh.
        if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Starting && !ballPositioned && GameManager.Instance.gameState != GameManager.Game.Frozen) {
            ball.transform.position = powerUpTransform.position;
            ballPositioned = true;
        }
        
        else if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Starting || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Executing)
        {
            DoNothing();
            GetDistances();
        }

        else
        {
            // Distances and the user gap must be refreshed before Strategy runs, since it reads
            // both. Strategy() is evaluated afresh for each comparison below, including its random
            // roll.
            GetDistances();
            GetUserDistance();

            if (Strategy() == PlayerStrategies.Attack)
            {
                if (canAttack)
                {
                    // High difficulty attacks on every step and skips the attack/wait cycle.
                    if (difficulty == Difficulty.High)
                        Attack();
                    
                    else if (tooMuchTimeTooFar)
                    {
                        // A forced attack runs for maxTimeInForceAttack seconds. It then clears
                        // the too-far timer and flag, so the cycle below resumes.
                        Attack();

                        forceAttackTimer += Time.deltaTime;
                        if (forceAttackTimer >= maxTimeInForceAttack)
                        {
                            forceAttackTimer = 0;
                            timeTheUserHasBeenTooFar = 0;
                            tooMuchTimeTooFar = false;
                        }
                    }
                    
                    else
                    {
                        // Time.deltaTime here is the fixed step, so the cycle is measured in
                        // physics time. With 0.5 seconds each, the CPU attacks for 0.5 seconds,
                        // then stands for 0.5 seconds, and so on.
                        elapsedTimeAttacking += Time.deltaTime;
                        if (elapsedTimeAttacking < timeAttacking)
                        {
                            Attack();
                        }
                        else
                        {
                            // The attack phase ends by entering the wait phase and standing still
                            // for this step.
                            elapsedTimeAttacking = 0;
                            canAttack = false;
                            DoNothing();
                        }
                    }
                }
                
                else
                {
                    elapsedTimeWaiting += Time.deltaTime;
                    if (elapsedTimeWaiting < timeWaiting)
                    {
                        DoNothing();
                    }
                    else
                    {
                        // The wait is over, so the attack begins in the same step.
                        elapsedTimeWaiting = 0;
                        canAttack = true;
                        Attack();
                    }
                }
            }
            
            else if (Strategy() == AI.PlayerStrategies.Defend)
            {
                // Defend is chosen only when the ball is behind this player.
                Defend();
            }

            else if (Strategy() == AI.PlayerStrategies.None)
            {
                DoNothing();
            }

            else if (Strategy() == AI.PlayerStrategies.GoBackForAwhile)
            {
                GoBackForAwhile();
            }

            else if (Strategy() == PlayerStrategies.PowerUp)
            {
                // PowerUp is treated the same as None: the player stands still and the stun timer
                // advances.
                DoNothing();
            }
        }
    }

    private void Play()
    {
        // While the kick-the-user cooldown runs, any pending permission is revoked, so a kick can
        // only happen after GetUserDistance grants it at zero.
        if (timerToKickTheUser > 0f)
        {
            timerToKickTheUser -= Time.deltaTime;

            if (kickingTheUserAllowed)
                kickingTheUserAllowed = false;
        }

        // The too-far timer grows only while the ball is outside the attack band, and stops once
        // it reaches the limit. The flag then stays set until the forced-attack window, a
        // teleport, a goal, a foul or the match start clears the timer.
        if (Mathf.Abs(ballDistance.x) > maxDistanceToAttack)
        {
            if (timeTheUserHasBeenTooFar < maxTimeTheUserCanBeTooFar)
            {
                timeTheUserHasBeenTooFar += Time.deltaTime;
            }
            else if (!tooMuchTimeTooFar)
            {
                tooMuchTimeTooFar = true;
            }
        }
    }

    private void UpdatePlayerState()
    {
        // Casts 2 units straight down using the mask 256. When nothing is hit, the default point
        // of (0, 0) makes the height below measure from y 0.
        hit = Physics2D.Raycast(new Vector2(myTransform.position.x, myTransform.position.y), -Vector2.up, 2f, 256);
        Debug.DrawRay(new Vector2(myTransform.position.x, myTransform.position.y), -Vector2.up * 2f);

        // Above 0.45 units the foot controller decides: a grounded foot ends a jump, and leaving
        // the ground from OnGround starts Jumping with the jump sound. Close to the ground, a
        // running jump or headshot animation is stopped and Jumping ends.
        if (gameObject.transform.position.y - hit.point.y > 0.45f)
        {
            if (footControllerInTheFoot.footOnGround && playerState == PlayerStates.Jumping)
                playerState = PlayerStates.OnGround;
            else if (playerState == PlayerStates.OnGround && !footControllerInTheFoot.footOnGround)
            {
                Singleton<SoundManager>.Instance.playSfx("FX_Jump", 0.5f);
                playerState = PlayerStates.Jumping;
            }
        }
        else
        {
            if (cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playerstandar_Jump") || cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playesrtandar_Head_Shot"))
                cpuPlayerGrabbedAnimator.SetTrigger("StopJumping");
            if (playerState == PlayerStates.Jumping)
                playerState = PlayerStates.OnGround;
        }

        // After a goal on the right side, jumping is blocked for 0.6 seconds. A Goal state on the
        // previous frame restarts the count each time, and the counter is then pinned at the limit
        // with jumping allowed.
        if (GameManager.Instance.LastGoalSideWasIn() == GoalController.GoalSides.Right)
        {
            if (previousMatchState == GameManager.Match.Goal)
                jumpForbiddenTime = 0f;

            if (jumpForbiddenTime < maxJumpForbiddenTime)
            {
                if (jumpAllowed)
                    jumpAllowed = false;

                jumpForbiddenTime += Time.deltaTime;
            }
            else
            {
                jumpForbiddenTime = maxJumpForbiddenTime;
                jumpAllowed = true;
            }
        }

        // The power bar fills as 1 − remaining/total; for example, 15 seconds left of 20 shows
        // 0.25. While charging and not yet ready, the CPU power-up state is forced to Ended and
        // its glow stopped.
        if (powerUpTimer > 0f)
        {
            if (fastPowerUp)
                powerUpTimer -= Time.deltaTime * 10;
            else
                powerUpTimer -= Time.deltaTime;

            powerUpBar.fillAmount = 1f - (powerUpTimer / timeToPowerUp);

            if (!powerUpReady)
            {
                if (GameManager.Instance.cpuPowerUpState != GameManager.PowerUpStates.Ended)
                {
                    GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;

                    if (powerUpParticleSystem.isPlaying)
                        powerUpParticleSystem.Stop();

                }
                else if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
                {
                    if (powerUpParticleSystem.isPlaying)
                        powerUpParticleSystem.Stop();
                }
            }
        }
        else if (powerUpTimer != 0f && GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
        {
            // When the charge completes with the state at Ended, the power-up becomes Ready and
            // glows. The timer is refilled at once, so the bar starts over while powerUpReady
            // stays set.
            GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ready;
            powerUpParticleSystem.Play();
            powerUpReady = true;
            ResetPowerUpTimer();
        }

        // The stun cooldown only counts while stuns are blocked. At zero it unblocks and reloads
        // from timeToBeStunnedAgain for the next time.
        if (!canBeStunned)
        {
            if (timeToBeStunnedCounter > 0f)
            {
                timeToBeStunnedCounter -= Time.deltaTime;
            }
            else
            {
                canBeStunned = true;
                timeToBeStunnedCounter = timeToBeStunnedAgain;
            }
        }

        // During a power-up, a dash in progress is halted horizontally and its particles stopped,
        // so the player does not slide through the sequence.
        if (GameManager.Instance.matchState == GameManager.Match.PowerUp)
        {
            if (cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playerstandar_dash") || cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playerstandar_dash"))
            {
                grabbedRigidbody.velocity = new Vector2(0, grabbedRigidbody.velocity.y);
                dashParticleSystem.Stop();
            }
        }

        // A bubbled player floats with the cage kept 0.25 units above, and is released after
        // maxTimeBubbled seconds, 2 by default.
        if (playerState == PlayerStates.Bubbled)
        {
            if (timeBubbled < maxTimeBubbled)
            {
                timeBubbled += Time.deltaTime;
                bubbleCage.transform.position = transform.position + Vector3.up * 0.25f;
            }
            else
            {
                GetThePlayerOutOfTheBubble();
            }
        }

        if (playerState == PlayerStates.Frozen)
        {
            if (timeFrozen < maxTimeFrozen)
            {
                timeFrozen += Time.deltaTime;
            }
            else
            {
                UnfreezeThePlayer();
            }
        }

        if (playerState == PlayerStates.Burn)
        {
            if (timeBurn < maxTimeBurn)
            {
                timeBurn += Time.deltaTime;
            }
            else
            {
                BurnStateEnds();
            }
        }

        if (playerState == PlayerStates.Electrocuted)
        {
            if (timeElectrocuted < maxTimeElectrocuted)
            {
                timeElectrocuted += Time.deltaTime;
            }
            else
            {
                ElectrocutionEnds();
            }
        }

        // Poison is timed separately from playerState. When it expires, the particle system
        // matching the one started, chosen by the user's team code, is stopped and the animator
        // triggers are reset.
        if (poison)
        {
            if (timePoison < maxTimePoison)
            {
                timePoison += Time.deltaTime;
            }
            else
            {
                timePoison = 0;

                if (GameManager.Instance.playerUserController.playersTeam == "ATM")
                    playerPoisonRedParticles.Stop();
                else if (GameManager.Instance.playerUserController.playersTeam == "PAL")
                    playerPoisonYellowParticles.Stop();
                else
                    playerPoisonParticles.Stop();

                poison = false;

                GameManager.Instance.ResetTriggers(cpuPlayerGrabbedAnimator);
            }
        }

        // A massive thunder played by the user electrocutes this player only while it is grounded
        // or jumping. Once Electrocuted, the check is not met, so it is not re-applied every
        // frame.
        if (playerState == PlayerStates.OnGround || playerState == PlayerStates.Jumping)
        {
            if (massiveThunderParticles.isPlaying && GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Executing)
            {
                ElectrocuteThePlayer();
            }
        }
    }

    private bool IsUnderAsideEffect()
    {
        // Dashing and poison do not count, so a poisoned or dashing player still runs a strategy.
        return playerState == PlayerStates.Stunned || playerState == PlayerStates.Electrocuted || playerState == PlayerStates.Frozen || playerState == PlayerStates.Bubbled || playerState == PlayerStates.Burn || playerState == PlayerStates.Teleported;
    }

    private bool PlayerUserIsUnderAsideEffect()
    {
        // The same six blocking states, read from the user's controller. Strategy attacks whenever
        // any of them holds and the ball is ahead.
        return GameManager.Instance.playerUserController.playerState == global::PlayerController.PlayerStates.Stunned || GameManager.Instance.playerUserController.playerState == global::PlayerController.PlayerStates.Electrocuted || GameManager.Instance.playerUserController.playerState == global::PlayerController.PlayerStates.Bubbled || GameManager.Instance.playerUserController.playerState == global::PlayerController.PlayerStates.Frozen || GameManager.Instance.playerUserController.playerState == global::PlayerController.PlayerStates.Burn || GameManager.Instance.playerUserController.playerState == global::PlayerController.PlayerStates.Teleported;
    }

    /// <summary>
    /// Decision order, first match wins: game not running gives None; this player under an effect
    /// gives None; user under an effect with the ball ahead gives Attack; ball behind gives Defend.
    /// With the ball ahead, the too-far flag, retreat conditions, a heavy ball and a fast or high
    /// ball are checked before the attack-band test.
    /// </summary>
    PlayerStrategies Strategy()
    {
        if (GameManager.Instance.gameState == GameManager.Game.Running)
        {
            if (IsUnderAsideEffect())
            {
                return PlayerStrategies.None;
            }
            else if (PlayerUserIsUnderAsideEffect() && IsBallVisible())
            {
                // A disabled user is attacked at once, skipping the band, the roll and the retreat
                // rules.
                return PlayerStrategies.Attack;
            }
            else if (IsBallVisible())
            {
                if (tooMuchTimeTooFar)
                {
                    return PlayerStrategies.Attack;
                }
                else if (Mathf.Abs(distanceToTheUser) <= 4f && GameManager.Instance.playerUserController.playerState == PlayerController.PlayerStates.Jumping && GetDistanceToTheOwnGoal() > 1.5f && playerState == PlayerStates.OnGround || (GetDistanceToTheGoal() < 2f || goAwayFromTheGoal))
                {
                    // Retreat if the user is within 4 units and jumping while this player is
                    // grounded and more than 1.5 from its own goal, or if this player is within 2
                    // of the goal it attacks, or if goAwayFromTheGoal is set. The && terms bind
                    // first, so the last two conditions stand alone.
                    return PlayerStrategies.GoBackForAwhile;
                }
                else if (ballRigidbody.mass > 25f)
                {
                    // A ball heavier than 25 mass units is left alone.
                    return PlayerStrategies.None;
                }
                else if (Mathf.Abs(ballRigidbody.velocity.x) > 7.5f || ball.transform.position.y > maxHeightToJump)
                {
                    // A ball faster than 7.5 horizontally, or above maxHeightToJump, causes a
                    // retreat only within 8.5 of the target goal during normal play. Otherwise the
                    // band test below still decides.
                    if (GetDistanceToTheGoal() < 8.5f && GameManager.Instance.matchState == GameManager.Match.Playing)
                    {
                        return PlayerStrategies.GoBackForAwhile;
                    }
                }

                // A recent teleport bypasses the band. Otherwise the ball must lie strictly
                // between the min and max attack distances during Playing, SuddenDeath or PowerUp.
                if (teleported || Mathf.Abs(ballDistance.x) > minDistanceToAttack && Mathf.Abs(ballDistance.x) < maxDistanceToAttack && (GameManager.Instance.matchState == GameManager.Match.Playing || GameManager.Instance.matchState == GameManager.Match.SuddenDeath || GameManager.Instance.matchState == GameManager.Match.PowerUp))

                {
                    if (!canBeStunned)
                    {
                        // While stuns are blocked, after a recent stun, the CPU always attacks.
                        return PlayerStrategies.Attack;
                    }
                    else if (GameManager.Instance.playerUserController.playerState != PlayerController.PlayerStates.OnGround && GameManager.Instance.playerUserController.playerState != PlayerController.PlayerStates.Jumping)
                    {
                        // The CPU also attacks whenever the user is neither grounded nor jumping,
                        // for example dashing or stunned.
                        return PlayerStrategies.Attack;
                    }
                    else if (Random.Range(0f, 1f) < ((int)difficulty / difficultyPercentage))
                    {
                        // Otherwise a random roll decides: Low attacks 60% of the time, Mid 99%,
                        // and High on every call.
                        return PlayerStrategies.Attack;
                    }
                    else
                    {
                        return PlayerStrategies.None;
                    }
                }
                else
                {
                    return PlayerStrategies.None;
                }
            }
            else
            {
                return PlayerStrategies.Defend;
            }
        }
        else
        {
            return PlayerStrategies.None;
        }
    }

    bool IsBallVisible()
    {
        // With the default minDistanceToAttack of 0.1 the margin is 0, so any ball strictly ahead
        // counts. For the left player that means a ball to the right, because ballDistance.x is
        // this player's x minus the ball's x; for the right player it means a ball to the left.
        var dist = minDistanceToAttack - 0.1f;

        if (playerPosition == GameManager.SidePositions.Left)
        {
            if (ballDistance.x < -dist)
                return true;
            else
                return false;
        }
        else
        {
            if (ballDistance.x > dist)
                return true;
            else
                return false;
        }
    }

    void GoBackForAwhile()
    {
        // Recording the strategy first makes any Dash below go backward.
        strategy = PlayerStrategies.GoBackForAwhile;

        // If the user is within 1 unit of the ball and within 4 units of this player, the player
        // dashes back, limited by the dash cooldown. Otherwise it runs back, but only while the
        // CPU power-up is Ready or Ended.
        if (Mathf.Abs(GameManager.Instance.playerUserController.ballDistance.x) <= 1f && Mathf.Abs(distanceToTheUser) < 4f)
        {
            if (dashAvailabilityTimer >= dashAvailabilityDuration)
            {
                if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                    Dash();
                dashAvailabilityTimer = 0f;
            }
            else
            {
                dashAvailabilityTimer += Time.deltaTime;
            }
        }
        else if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
            GoBack();
    }

    private bool TheUserIsUnderSomePowerUpEffect()
    {
        // A narrower set than PlayerUserIsUnderAsideEffect: only bubbled, burning or electrocuted
        // users make Attack press forward outside the band.
        return GameManager.Instance.playerUserController.playerState == global::PlayerController.PlayerStates.Bubbled || GameManager.Instance.playerUserController.playerState == global::PlayerController.PlayerStates.Burn || GameManager.Instance.playerUserController.playerState == global::PlayerController.PlayerStates.Electrocuted;
    }

    /// <summary>
    /// Acts only while the CPU power-up is Ready or Ended. On the ground it may dash, run forward,
    /// jump, kick the ball or kick the user in the same step. In the air it presses forward and
    /// headshots once per jump. While dashing it counts the dash down and then resumes running.
    /// </summary>
    void Attack()
    {

        strategy = PlayerStrategies.Attack;

        if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
        {
            //Está en el suelo
            if (playerState == PlayerStates.OnGround)
            {
                if (playerState == PlayerStates.OnGround)
                {
                    // The && binds first: the player dashes when the ball is beyond
                    // minDistanceToDash, or nearer but within 2 units of the target goal. The
                    // cooldown lets at most one dash through per dashAvailabilityDuration of
                    // requests, and Dash itself may still decline.
                    if (Mathf.Abs(ballDistance.x) > minDistanceToDash || Mathf.Abs(ballDistance.x) < minDistanceToDash && Mathf.Abs(GetDistanceToTheGoal()) < 2f)
                    {
                        if (dashAvailabilityTimer >= dashAvailabilityDuration)
                        {
                            if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                                Dash();
                            dashAvailabilityTimer = 0f;
                        }
                        else
                        {
                            dashAvailabilityTimer += Time.deltaTime;
                        }
                    }

                    // The player runs forward inside the attack band, or anywhere when the user is
                    // bubbled, burning or electrocuted.
                    if (Mathf.Abs(ballDistance.x) < maxDistanceToAttack && Mathf.Abs(ballDistance.x) > minDistanceToAttack || TheUserIsUnderSomePowerUpEffect())
                    {
                        GoForward();
                    }
                    //Salta
                    if (Mathf.Abs(ballDistance.x) < maxDistanceToJump && Mathf.Abs(ballDistance.y) > minHeightToJump && Mathf.Abs(ballDistance.y) < maxHeightToJump && !touchingTheGoalTop && Random.Range(0, 2) == 1)
                    {
                        // The jump window needs the ball within maxDistanceToJump horizontally,
                        // between the min and max jump heights vertically, the goal top not
                        // touched, and a coin flip (integer Range 0 to 2 gives 0 or 1). Poison
                        // swaps the moves: a poisoned player kicks here and jumps in the kick
                        // window below.
                        if (poison)
                        {
                            cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Foot_Shot");
                        }
                        else if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                        {
                            if (jumpAllowed)
                                Jump();
                        }
                    }

                    // In the kick window a healthy player plays the foot shot. A poisoned one
                    // jumps instead, without the jumpAllowed check used above.
                    if (Mathf.Abs(ballDistance.x) <= maxDistanceToKick && Mathf.Abs(ballDistance.x) >= minDistanceToKick && Mathf.Abs(ballDistance.y) <= maxHeightToKick)
                    {
                        if (poison)
                        {
                            if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                            {
                                Jump();
                            }
                        }
                        else
                        {
                            cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Foot_Shot");
                        }
                    }

                    // A granted kick at the user is consumed and its cooldown restarted, so the
                    // next one needs the user close again after timeToKickTheUser seconds.
                    if (kickingTheUserAllowed)
                    {
                        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Foot_Shot");
                        kickingTheUserAllowed = false;
                        timerToKickTheUser = timeToKickTheUser;
                    }
                }
            }
            
            else if (playerState == PlayerStates.Jumping)
            {
                // In the air the player keeps pressing forward when the ball is nearer than the
                // dash distance, or just after a teleport.
                if (Mathf.Abs(ballDistance.x) < minDistanceToDash || teleported)
                {
                    if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                    {
                        GoForward();
                    }
                }

                // headshotAllowed doubles as a once-per-jump latch: the first airborne step with
                // the ball ahead and above maxHeightToKick in world y sets it and plays the
                // headshot. Landing on the floor clears it.
                if (IsBallVisible() && playerState == PlayerStates.Jumping && !headAndFootController.headshotAllowed)
                {
                    if (ball.transform.position.y > maxHeightToKick)
                    {
                        headAndFootController.headshotAllowed = true;
                        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Head_Shot");
                    }
                }
            }
            
            else if (playerState == PlayerStates.Dashing)
            {
                // A dash lasts dashExpirationDuration seconds of Attack steps. The timer then
                // resets, the player returns to OnGround and runs forward.
                if (dashExpirationTimer < dashExpirationDuration)
                {
                    dashExpirationTimer += Time.deltaTime;
                }
                else
                {
                    dashExpirationTimer = 0f;
                    playerState = PlayerStates.OnGround;

                    if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                        GoForward();
                }
            }
        }
    }

    /// <summary>
    /// Like Attack, but every movement goes toward its own side. Its jumps need no coin flip, are
    /// not blocked by the goal-top flag or the goal jump lock, and are not swapped by poison.
    /// </summary>
    void Defend()
    {
        strategy = PlayerStrategies.Defend;
        if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
        {
            //Está en el suelo
            if (playerState == PlayerStates.OnGround)
            {
                // A far ball triggers a dash, which goes backward because the strategy is Defend.
                // A ball within the attack distance sends the player running back.
                if (Mathf.Abs(ballDistance.x) > minDistanceToDash)
                {
                    if (dashAvailabilityTimer >= dashAvailabilityDuration)
                    {
                        Dash();
                        dashAvailabilityTimer = 0f;
                    }
                    else
                    {
                        dashAvailabilityTimer += Time.deltaTime;
                    }
                }
                else if (Mathf.Abs(ballDistance.x) < maxDistanceToAttack)
                {
                    if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                        GoBack();
                }

                //Salta
                if (Mathf.Abs(ballDistance.x) < maxDistanceToJump && Mathf.Abs(ballDistance.y) > minHeightToJump && Mathf.Abs(ballDistance.y) < maxHeightToJump)
                {
                    if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                        Jump();
                }

                // A second jump case covers a close, low ball behind the player (below
                // minHeightToJump, not ahead), so the player can hop over it.
                if (Mathf.Abs(ballDistance.x) < maxDistanceToJump && Mathf.Abs(ballDistance.y) < minHeightToJump && !IsBallVisible())
                {
                    if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                        Jump();
                }

                if (kickingTheUserAllowed)
                {
                    cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Foot_Shot");
                    kickingTheUserAllowed = false;
                    timerToKickTheUser = timeToKickTheUser;
                }
            }
            
            else if (playerState == PlayerStates.Jumping)
            {
                // In the air the player keeps drifting back while the ball is nearer than the dash
                // distance.
                if (Mathf.Abs(ballDistance.x) < minDistanceToDash)
                {
                    if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                        GoBack();
                }
            }
            
            else if (playerState == PlayerStates.Dashing)
            {
                if (dashExpirationTimer < dashExpirationDuration)
                {
                    dashExpirationTimer += Time.deltaTime;
                }
                else
                {
                    // When the dash expires the player lands in OnGround and keeps running back.
                    dashExpirationTimer = 0f;
                    playerState = PlayerStates.OnGround;
                    if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
                        GoBack();

                }
            }
        }
    }

    public void CPUStunned(bool stunned)
    {
        // Ignored while the CPU's own power-up is Starting or Executing.
        if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
        {
            // Stunning needs both the request and canBeStunned. Any other call, including a stun
            // request while stuns are blocked, runs the recovery branch and returns the player to
            // OnGround.
            if (stunned && canBeStunned)
            {
                Singleton<SoundManager>.Instance.playSfx("fx_mareado");
                
                if (!stunParticleSystem.gameObject.activeSelf)
                    stunParticleSystem.gameObject.SetActive(true);
                
                playerState = PlayerStates.Stunned;
                stunParticleSystem.Play();
                cpuPlayerGrabbedAnimator.Play(Animator.StringToHash("Base Layer.Playerstandar_Tired"));
                // The fast-hit counter restarts and the player stops dead. The Tired animation is
                // what DoNothing watches to time the stun.
                timesKickedTheCPU = 0;
                grabbedRigidbody.velocity = Vector2.zero;
            }
            
            else
            {
                playerState = PlayerStates.OnGround;
                timeStunned = 0;
                stunParticleSystem.Stop();
                stunParticleSystem.gameObject.SetActive(false);

                // The return trigger fires only while the CPU power-up is idle or ready, which the
                // outer check already ensures.
                if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
                    cpuPlayerGrabbedAnimator.SetTrigger("ReturnToNormal");
            }
        }
    }

    /// <summary>
    /// Besides standing still, this is where a stun is timed: if another animation replaced Tired,
    /// it is replayed and the time still counts; once maxTimeStunned passes, the stun ends. Dash
    /// particles are stopped even during a CPU power-up.
    /// </summary>
    void DoNothing()
    {
        strategy = PlayerStrategies.None;
        if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended)
        {
            if (playerState == PlayerStates.Stunned)
            {
                if (cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash != Animator.StringToHash("Base Layer.Playerstandar_Tired"))
                {
                    cpuPlayerGrabbedAnimator.Play(Animator.StringToHash("Base Layer.Playerstandar_Tired"));
                    timeStunned += Time.deltaTime;
                }
                else
                {
                    if (timeStunned < maxTimeStunned)
                    {
                        timeStunned += Time.deltaTime;
                    }
                    else
                    {
                        CPUStunned(false);
                    }
                }
            }
            
            else
            {
                // An idle player still kicks the user when GetUserDistance has granted it, and
                // restarts the cooldown.
                StandStill();
                if (kickingTheUserAllowed)
                {
                    cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Foot_Shot");
                    kickingTheUserAllowed = false;
                    timerToKickTheUser = timeToKickTheUser;
                }
            }
        }

        if (dashParticleSystem.isPlaying)
            dashParticleSystem.Stop();
    }

    public void GetThePlayerIntoTheBubble()
    {
        // The negative gravity scale makes the player drift slowly upward inside the cage until
        // GetThePlayerOutOfTheBubble sets it back to 1.5.
        GameManager.Instance.ResetTriggers(cpuPlayerGrabbedAnimator);
        Singleton<SoundManager>.Instance.playSfx("fx_bubble");
        playerState = PlayerStates.Bubbled;
        ballController.ballState = BallController.BallState.Normal;
        grabbedRigidbody.velocity = Vector2.zero;
        grabbedRigidbody.gravityScale = -0.1f;

        bubbleCage = Instantiate(Resources.Load("Prefabs/Bubble_Cage")) as GameObject;
        bubbleCage.transform.position = gameObject.transform.position + Vector3.up * 0.35f;

        cpuPlayerGrabbedAnimator.StopPlayback();
        // The ball bounces back toward where it came from at 2 units per second and upward at 5; a
        // horizontal speed of 8 becomes (−2, 5). Math.Sign(0) is 0, so a ball with no horizontal
        // speed goes straight up.
        ballRigidbody.velocity = new Vector2(-System.Math.Sign(ballRigidbody.velocity.x) * 2, 5);
    }

    public void GetThePlayerOutOfTheBubble()
    {
        Singleton<SoundManager>.Instance.playSfx("fx_bubble");
        playerState = PlayerStates.OnGround;
        ballController.ballState = BallController.BallState.Normal;
        timeBubbled = 0;
        // Gravity returns to 1.5. The cage is hidden now and destroyed one second later through
        // Invoke by name, so this must stay paired with DestroyTheBubbleCage.
        grabbedRigidbody.gravityScale = 1.5f;

        if (bubbleCage != null && bubbleCage.GetComponent<SpriteRenderer>() != null)
            bubbleCage.GetComponent<SpriteRenderer>().enabled = false;

        Invoke("DestroyTheBubbleCage", 1f);
    }

    public void DestroyTheBubbleCage()
    {
        Destroy(bubbleCage);
    }

    public void ElectrocuteThePlayer()
    {
        Singleton<SoundManager>.Instance.playSfx("fx_electrocutado");
        playerState = PlayerStates.Electrocuted;

        // The ball is knocked back as for the bubble, but with 2.5 upward. Mass is multiplied by
        // 100 so contacts barely move the player. ElectrocutionEnds divides it back, so a mass of
        // 50 goes to 5000 and back to 50.
        ballRigidbody.velocity = new Vector2(-System.Math.Sign(ballRigidbody.velocity.x) * 2, 2.5f);
        cpuPlayerGrabbedAnimator.StopPlayback();
        grabbedRigidbody.mass *= 100;
        grabbedRigidbody.velocity = Vector2.zero;

        // The user's team code picks the red or default electric particles. ElectrocutionEnds
        // makes the same choice when stopping them.
        if (GameManager.Instance.playerUserController.playersTeam == "RAY")
            electrocutedRedParticleSystem.Play();
        else
            electrocutedParticleSystem.Play();

        // The ball loses its electric state once it has struck, so it cannot electrocute again on
        // the next contact.
        if (ballController.ballState == BallController.BallState.Electric)
            ballController.ballState = BallController.BallState.Normal;
    }

    public void ElectrocutionEnds()
    {
        playerState = PlayerStates.OnGround;
        // The division undoes one multiplication. ResetPlayer also sets the mass back to 50
        // directly.
        grabbedRigidbody.mass /= 100;

        if (GameManager.Instance.playerUserController.playersTeam == "RAY")
            electrocutedRedParticleSystem.Stop();
        else
            electrocutedParticleSystem.Stop();

        timeElectrocuted = 0;
    }

    public void BurnThePlayer()
    {
        GameManager.Instance.ResetTriggers(cpuPlayerGrabbedAnimator);
        Singleton<SoundManager>.Instance.playSfx("fx_ardiendo");
        playerState = PlayerStates.Burn;

        // The ball is knocked back at (−sign × 2, 2.5), and its burn state is consumed so it only
        // burns once.
        ballRigidbody.velocity = new Vector2(-System.Math.Sign(ballRigidbody.velocity.x) * 2, 2.5f);
        cpuPlayerGrabbedAnimator.StopPlayback();
        grabbedRigidbody.velocity = Vector2.zero;

        if (ballController.ballState == BallController.BallState.Burn)
            ballController.ballState = BallController.BallState.Normal;

        // The user's team code "VIL" selects the blue flames. Either system is started only if it
        // is not already playing.
        if (GameManager.Instance.playerUserController.playersTeam == "VIL")
        {
            if (!burnBlueParticleSystem.isPlaying)
                burnBlueParticleSystem.Play();
        }
        else
        {
            if (!burnParticleSystem.isPlaying)
                burnParticleSystem.Play();
        }
    }

    private bool CanBeTeleported()
    {
        // Teleporting is refused while a child power-up object of type E named with
        // "MediumHeadTele", or of type C named with "MultiKick", is parented under this player.
        if (gameObject.GetComponentInChildren<PowerUpTypeE>() != null && gameObject.GetComponentInChildren<PowerUpTypeE>().name.Contains("MediumHeadTele") || gameObject.GetComponentInChildren<PowerUpTypeC>() != null && gameObject.GetComponentInChildren<PowerUpTypeC>().name.Contains("MultiKick"))
        {
            return false;
        }
        return true;
    }

    public void TeleportThePlayer()
    {
        // The player is hidden and moved above the goal behind it. The teleported flag is set
        // after 0.75 seconds, and TeleportEnded shows it again after 2 seconds. Both are scheduled
        // by name through Invoke.
        playerState = PlayerStates.Teleported;
        teleportFieldParticles.transform.position = myTransform.position;
        teleportFieldParticles.Play();

        Invoke("Teleported", 0.75f);

        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Idle");
        cpuPlayerGrabbedAnimator.StopPlayback();

        // Child scales and rotations are normalised before hiding. The left player resets every
        // child's world rotation, while the right player resets only the body's local rotation.
        if (playerPosition == GameManager.SidePositions.Left)
        {
            for (int j = 0; j < myTransform.GetComponentsInChildren<Transform>().Length; j++)
            {
                Transform tr = myTransform.GetComponentsInChildren<Transform>()[j];
                tr.localScale = Vector3.one;
                tr.rotation = Quaternion.identity;
            }
        }
        else if (playerPosition == GameManager.SidePositions.Right)
        {
            for (int j = 0; j < myTransform.GetComponentsInChildren<Transform>().Length; j++)
            {
                Transform tr = myTransform.GetComponentsInChildren<Transform>()[j];
                tr.localScale = Vector3.one;

                if (tr.gameObject.name == "Player_Standar_Body")
                    tr.localRotation = Quaternion.identity;
            }
        }

        // While inactive, this object's Update and FixedUpdate do not run, so none of the AI acts
        // during the teleport.
        gameObject.SetActive(false);

        // The too-far timer is cleared, and the ball is freed from this player's touch flag and
        // launched toward the field: (−2.5, 5) from the right side, (2.5, 5) from the left.
        timeTheUserHasBeenTooFar = 0f;
        teleportParticles.transform.position = myTransform.position;
        ballController.cpuPlayerIsTouchingTheBall = false;

        if (playerPosition == GameManager.SidePositions.Right)
        {
            myTransform.position = overTheRightGoalTransform.position;
            ballRigidbody.velocity = new Vector2(-2.5f, 5f);
        }
        
        else if (playerPosition == GameManager.SidePositions.Left)
        {
            myTransform.position = overTheLeftGoalTransform.position;
            ballRigidbody.velocity = new Vector2(2.5f, 5f);
        }

        ballController.ballState = BallController.BallState.Normal;

        Invoke("TeleportEnded", 2);
    }

    private void Teleported()
    {
        teleported = true;
    }

    public void TeleportEnded()
    {
        // The object is reactivated with idle animation and arrival particles. If the power-up was
        // ready, its glow is restarted.
        playerState = PlayerStates.OnGround;
        gameObject.SetActive(true);

        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Idle");
        teleportParticles.Play();

        playerState = PlayerStates.OnGround;

        if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
            powerUpParticleSystem.Play();
    }

    public void PoisonStateEnds()
    {
        poison = false;
        // Only the default poison particles are stopped here, not the red or yellow variants.
        playerPoisonParticles.Stop();
        timePoison = 0f;
    }

    public void BurnStateEnds()
    {
        playerState = PlayerStates.OnGround;
        burnBlueParticleSystem.Stop();
        burnParticleSystem.Stop();
        // Both flame systems are stopped whichever one was playing, and the burn timer is reset.
        timeBurn = 0;
    }

    public void FreezeThePlayer()
    {
        playerState = PlayerStates.Frozen;
        GameManager.Instance.ResetTriggers(cpuPlayerGrabbedAnimator);
        cpuPlayerGrabbedAnimator.StopPlayback();
        // The pose is set to idle so the player freezes standing, and the cage appears 0.1 seconds
        // later.
        cpuPlayerGrabbedAnimator.Play(Animator.StringToHash("Base Layer.Playerstandar_Idle"));

        Invoke("InstanceTheIceCage", 0.1f);

        // The ball is reversed on both axes, so (6, −2) becomes (−6, 2), and its ice state is
        // consumed.
        ballRigidbody.velocity = new Vector2(-ballRigidbody.velocity.x, -ballRigidbody.velocity.y);

        if (ballController.ballState == BallController.BallState.Ice)
            ballController.ballState = BallController.BallState.Normal;
    }

    private void InstanceTheIceCage()
    {
        Singleton<SoundManager>.Instance.playSfx("Fx_power_Ice");
        iceCage = Instantiate(Resources.Load("Prefabs/Ice_Cage")) as GameObject;
        // The cage is placed 0.35 units above the player's position at the moment it is created.
        iceCage.transform.position = gameObject.transform.position + Vector3.up * 0.35f;
    }

    public void UnfreezeThePlayer()
    {
        Singleton<SoundManager>.Instance.playSfx("Fx_power_Ice_break");
        playerState = PlayerStates.OnGround;
        timeFrozen = 0;

        // Each cage part is checked separately. The sprite is hidden, the shatter particles played
        // and the collider made a trigger so it no longer blocks. The object is destroyed a second
        // later.
        if (iceCage != null && iceCage.GetComponent<SpriteRenderer>() != null)
            iceCage.GetComponent<SpriteRenderer>().enabled = false;
        if (iceCage != null && iceCage.GetComponentInChildren<ParticleSystem>() != null)
            iceCage.GetComponentInChildren<ParticleSystem>().Play();
        if (iceCage != null && iceCage.GetComponent<PolygonCollider2D>() != null)
            iceCage.GetComponent<PolygonCollider2D>().isTrigger = true;

        Invoke("DestroyTheIceCage", 1f);
    }

    void DestroyTheIceCage()
    {
        Destroy(iceCage);
    }

    void GoBack()
    {
        // Backward means negative x for the left player and positive x for the right. Poison
        // inverts the direction, so a poisoned player moves forward while this method is called.
        if (!touchingTheGoalTop)
        {
            if (poison)
            {
                if (playerPosition == GameManager.SidePositions.Left)
                {
                    grabbedRigidbody.velocity = new Vector2(speedVelocity, grabbedRigidbody.velocity.y);
                }
                else
                {
                    grabbedRigidbody.velocity = new Vector2(-speedVelocity, grabbedRigidbody.velocity.y);
                }

                // The run trigger is set only while grounded, so an airborne player keeps its jump
                // animation while moving.
                if (!Animator.StringToHash("RunForward").Equals(cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0)) && playerState == PlayerStates.OnGround)
                {
                    cpuPlayerGrabbedAnimator.SetTrigger("RunForward");
                }
            }
            else
            {
                if (playerPosition == GameManager.SidePositions.Left)
                {
                    grabbedRigidbody.velocity = new Vector2(-speedVelocity, grabbedRigidbody.velocity.y);
                }
                else
                {
                    grabbedRigidbody.velocity = new Vector2(speedVelocity, grabbedRigidbody.velocity.y);
                }

                if (!Animator.StringToHash("RunBackwards").Equals(cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0)) && playerState == PlayerStates.OnGround)
                {
                    cpuPlayerGrabbedAnimator.SetTrigger("RunBackwards");
                }
            }

            // Once the player is more than 2 units from the target goal, the retreat request from
            // the goal trigger is dropped.
            if (goAwayFromTheGoal && Mathf.Abs(GetDistanceToTheGoal()) > 2f)
            {
                goAwayFromTheGoal = false;
            }
        }
    }

    void GoForward()
    {
        // The goal top blocks forward movement, except when the x position equals the right
        // over-goal anchor, which is where a right-side teleport places the player.
        if (!touchingTheGoalTop || touchingTheGoalTop && myTransform.position.x == overTheRightGoalTransform.position.x)
        {
            if (poison)
            {
                if (playerPosition == GameManager.SidePositions.Left)
                {
                    grabbedRigidbody.velocity = new Vector2(-speedVelocity, grabbedRigidbody.velocity.y);
                }
                else
                {
                    grabbedRigidbody.velocity = new Vector2(speedVelocity, grabbedRigidbody.velocity.y);
                }

                if (!Animator.StringToHash("RunBackwards").Equals(cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0)) && playerState == PlayerStates.OnGround)
                {
                    cpuPlayerGrabbedAnimator.SetTrigger("RunBackwards");
                }
            }
            else
            {
                if (playerPosition == GameManager.SidePositions.Left)
                {
                    grabbedRigidbody.velocity = new Vector2(speedVelocity, grabbedRigidbody.velocity.y);
                }
                else
                {
                    grabbedRigidbody.velocity = new Vector2(-speedVelocity, grabbedRigidbody.velocity.y);
                }

                if (!Animator.StringToHash("RunForward").Equals(cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0)) && playerState == PlayerStates.OnGround)
                {
                    cpuPlayerGrabbedAnimator.SetTrigger("RunForward");
                }
            }
        }

        // Dash particles are stopped once the player is no longer dashing.
        if (dashParticleSystem.isPlaying && playerState != PlayerStates.Dashing)
            dashParticleSystem.Stop();
    }

    void StandStill()
    {
        // Only horizontal motion is cancelled, so a player in the air keeps falling normally.
        grabbedRigidbody.velocity = new Vector2(0f, grabbedRigidbody.velocity.y);

        if (cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playerstandar_run_Back") || cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playerstandar_run"))
        {
            cpuPlayerGrabbedAnimator.SetTrigger("StopRunning");
        }

        if (dashParticleSystem.isPlaying)
            dashParticleSystem.Stop();
    }

    void Dash()
    {
        // The dash is refused, and the player set back to OnGround, when it is more than 2 units
        // from the target goal, the ball is within the dash distance, and the ball is below the
        // jump ceiling. A far ball or a position near the goal lets it through.
        if ((Mathf.Abs(GetDistanceToTheGoal()) > 2f && Mathf.Abs(ballDistance.x) <= minDistanceToDash) && ball.transform.position.y < maxHeightToJump)
        {
            playerState = PlayerStates.OnGround;
            dashParticleSystem.Stop();
        }
        else
        {
            playerState = PlayerStates.Dashing;
            Singleton<SoundManager>.Instance.playSfx("FX_Dash");

            dashParticleSystem.Play();
            
            // Direction comes from the side and the last strategy: Attack dashes toward the
            // opponent and anything else dashes back. With no ground under the ray (a hit y of 0),
            // the speed is halved and no dash animation is played; a dash speed of 6 becomes 3.
            if (playerPosition == GameManager.SidePositions.Left)
            {
                if (strategy == PlayerStrategies.Attack)
                {
                    if (hit.point.y != 0f)
                    {
                        grabbedRigidbody.velocity = new Vector2(dashVelocity, grabbedRigidbody.velocity.y);
                        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_dash");
                    }
                    else if (hit.point.y == 0f)
                    {
                        grabbedRigidbody.velocity = new Vector2(dashVelocity / 2, grabbedRigidbody.velocity.y);
                    }
                }
                else
                {
                    if (hit.point.y != 0f)
                    {
                        grabbedRigidbody.velocity = new Vector2(-dashVelocity, grabbedRigidbody.velocity.y);
                        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_dash_Back");
                    }
                    else if (hit.point.y == 0f)
                    {
                        grabbedRigidbody.velocity = new Vector2(-dashVelocity / 2, grabbedRigidbody.velocity.y);
                    }
                }
            }
            else if (playerPosition == GameManager.SidePositions.Right)
            {
                if (strategy == PlayerStrategies.Attack)
                {
                    if (hit.point.y != 0f)
                    {
                        grabbedRigidbody.velocity = new Vector2(-dashVelocity, grabbedRigidbody.velocity.y);
                        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_dash");
                    }
                    else if (hit.point.y == 0f)
                    {
                        grabbedRigidbody.velocity = new Vector2(-dashVelocity / 2, grabbedRigidbody.velocity.y);
                    }
                }
                else
                {
                    if (hit.point.y != 0f)
                    {
                        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_dash_Back");
                        grabbedRigidbody.velocity = new Vector2(dashVelocity, grabbedRigidbody.velocity.y);
                    }
                    else if (hit.point.y == 0f)
                    {
                        grabbedRigidbody.velocity = new Vector2(dashVelocity / 2, grabbedRigidbody.velocity.y);
                    }
                }
            }
        }
    }

    void Jump()
    {
        if (!touchingTheGoalTop)
        {
            // Jumping replaces the whole velocity with (0, jumpVelocity), so any horizontal run is
            // cancelled at takeoff.
            if (!Animator.StringToHash("Base Layer.Playerstandar_Jump").Equals(cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0)))
            {
                if (!Animator.StringToHash("Base Layer.Playerstandar_Head_Shot").Equals(cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0)))
                {
                    if (!Animator.StringToHash("Base Layer.Playerstandar_Tired").Equals(cpuPlayerGrabbedAnimator.GetCurrentAnimatorStateInfo(0)))
                    {
                        grabbedRigidbody.velocity = new Vector2(0, jumpVelocity);
                        cpuPlayerGrabbedAnimator.SetTrigger("Jump");
                    }
                }
            }

            if (dashParticleSystem.isPlaying)
                dashParticleSystem.Stop();
        }
    }

    private void SetLevelConditionsForLevel(Difficulty diff)
    {
        // Low allows 3 seconds away from the ball before forcing an attack, and Mid 1.5. High
        // keeps the inspector value, but High attacks on every step anyway.
        if (diff == Difficulty.Low)
        {
            maxTimeTheUserCanBeTooFar = 3f;
        }
        if (diff == Difficulty.Mid)
        {
            maxTimeTheUserCanBeTooFar = 1.5f;
        }
    }

    private void GetDistances()
    {
        // These checks use the previous step's ballDistance, since it is only recomputed below. On
        // the right, a ball less than 1.5 to the left also restarts the attack phase timer.
        if (playerPosition == GameManager.SidePositions.Right)
        {
            if (ballDistance.x < 1.5f)
            {
                elapsedTimeAttacking = 0f;
            }
            if ((ballDistance.x > 0 && ballInsideTheTrigger))
            {
                ballInsideTheTrigger = false;
            }
            else if (ballDistance.x < -1.3f && ballInsideTheTrigger)
            {
                ballInsideTheTrigger = false;
            }
        }
        else if (playerPosition == GameManager.SidePositions.Left)
        {
            if (ballDistance.x < -0.40f && ballInsideTheTrigger)
            {
                ballInsideTheTrigger = false;
            }
            else if (ballDistance.x > 1f && ballInsideTheTrigger)
            {
                ballInsideTheTrigger = false;
            }
        }

        // x is this player minus the ball and y is the ball minus this player, so the signs depend
        // on the side.
        ballDistance = new Vector2(myTransform.position.x - ball.transform.position.x, ball.transform.position.y - myTransform.position.y);

        // A ball enlarged above scale 1 counts as touching within 1.6 units horizontally, a normal
        // ball within 0.7, and both within 1.5 vertically. Touching also ends the post-teleport
        // override.
        if (ball.transform.localScale.x > 1f)
        {
            if (Mathf.Abs(ballDistance.x) <= 1.6f && Mathf.Abs(ballDistance.y) < 1.5f)
            {
                ballController.cpuPlayerIsTouching(true);
                teleported = false;
            }
            else
                ballController.cpuPlayerIsTouching(false);
        }
        else
        {
            if (Mathf.Abs(ballDistance.x) < 0.7f && Mathf.Abs(ballDistance.y) < 1.5f)
            {
                ballController.cpuPlayerIsTouching(true);
                teleported = false;
            }
            else
                ballController.cpuPlayerIsTouching(false);
        }

        // During the "Rock" power-up start, this nudges the player and ball away from a goal: 1.5
        // right when within 2 of the left goal, 2 left when within 1 of the right goal. It runs
        // each physics step while Starting, so it repeats until the player is clear.
        if (selectedPowerUp == "Rock")
        {
            if (Mathf.Abs(leftGoal.transform.position.x - myTransform.position.x) <= 2f && GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Starting)
            {
                myTransform.position += Vector3.right * 1.5f;
                ball.transform.position += Vector3.right * 1.5f;
            }
            if (Mathf.Abs(rightGoal.transform.position.x - myTransform.position.x) <= 1f && GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Starting)
            {
                myTransform.position += Vector3.left * 2f;
                ball.transform.position += Vector3.left * 2f;
            }
        }
    }

    private void GetUserDistance()
    {
        distanceToTheUser = Mathf.Abs(myTransform.position.x - playerUserGameObject.transform.position.x);

        // Permission to kick the user needs the user within 1 unit, the cooldown expired, and the
        // CPU power-up Ready or Ended.
        if (distanceToTheUser < 1 && timerToKickTheUser <= 0f)
        {
            if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ended || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready)
            {
                kickingTheUserAllowed = true;
            }
        }
    }

    private void RemovePowerUpBreakGameObject()
    {
        // Hides the break marker and tries starting the power-up again.
        powerUpBreak.SetActive(false);
        StartThePowerUp();
    }

    public void StartThePowerUp()
    {
        // The CPU state and match state switch first, so FixedUpdate snaps the ball to the anchor
        // and suspends the AI.
        GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Starting;
        GameManager.Instance.matchState = GameManager.Match.PowerUp;
        grabbedRigidbody.velocity = Vector2.zero;

        // If the user's power-up is executing, the break marker appears at the ball, a stop sound
        // plays and the GameManager pause coroutine starts.
        if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Executing)
        {
            powerUpBreak.SetActive(true);
            Singleton<SoundManager>.Instance.playSfx("FX_PowerUp_Stop", false);
            powerUpBreak.transform.position = ball.transform.position;
            StartCoroutine(GameManager.Instance.Pause());
        }

        // While the game is frozen outside sudden death nothing more happens, and the CPU state
        // stays Starting.
        if (GameManager.Instance.gameState == GameManager.Game.Frozen && GameManager.Instance.matchState != GameManager.Match.SuddenDeath)
        { }

        else
        {
            powerUpBreak.SetActive(false);

            // The && binds first, so any "Poison" name except "MediumHeadPoison" is included. The
            // listed power-ups load side-specific prefabs, so "Ice" on the right loads
            // "Prefabs/PowerUp_Ice_Right", while others load "Prefabs/PowerUp_<name>".
            if (selectedPowerUp == "Ice" || selectedPowerUp == "Ice_MB" || selectedPowerUp.Contains("Multishot_Rock") || selectedPowerUp.Contains("Poison") && selectedPowerUp != ("MediumHeadPoison") || selectedPowerUp.Contains("Crossbar3")) {
                powerUpPrefab = Instantiate(Resources.Load("Prefabs/PowerUp_" + selectedPowerUp + "_" + playerPosition)) as GameObject;
            } else {
                powerUpPrefab = Instantiate(Resources.Load("Prefabs/PowerUp_" + selectedPowerUp)) as GameObject;
            }

            powerUpFX = powerUpPrefab.GetComponent("PowerUpFX") as PowerUpFX;
            powerUpFX.ConfigureThePowerUp(gameObject, playerPosition, selectedPowerUp, powerUpPrefab, powerUpTransform.position);
            powerUpFX.StartThePowerUp();

            // The ball and this player are made kinematic so the sequence can place them. The
            // user's mass drops to 1 so the power-up pushes it easily, and this player's mass is
            // set to 50.
            ballRigidbody.velocity = Vector2.zero;
            ballRigidbody.isKinematic = true;
            grabbedRigidbody.isKinematic = true;
            userRigidbody.mass = 1f;

            if (grabbedRigidbody.mass != 50f)
                grabbedRigidbody.mass = 50f;

            ballPowerUpParticleSystem.Play();

            // Two timed steps follow: physics is released at 2 seconds and the power-up ends at
            // 3.75 seconds. ForbidPowerUp cancels both by name.
            Invoke("PowerUp", 2);
            Invoke("PowerUpEnds", 3.75f);
        }
    }

    private void PowerUp()
    {
        // OnTriggerExit2D is called by hand to clear ballInsideTheTrigger, since a kinematic swap
        // may not raise an exit event.
        ballRigidbody.isKinematic = false;
        OnTriggerExit2D(ball.GetComponent<Collider2D>());
        grabbedRigidbody.isKinematic = false;
        GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Executing;
        powerUpActive = false;
        powerUpAllowed = false;
    }

    private void PowerUpEnds()
    {
        // The match returns to Playing only from states other than Playing, Goal, Foul and Ended,
        // and not while the user's power-up is starting, so a goal scored during the power-up is
        // kept.
        GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;

        if (GameManager.Instance.matchState != GameManager.Match.Playing && GameManager.Instance.matchState != GameManager.Match.Goal && GameManager.Instance.matchState != GameManager.Match.Foul && GameManager.Instance.matchState != GameManager.Match.Ended && GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Starting)

        {
            GameManager.Instance.matchState = GameManager.Match.Playing;
        }
        // The user's mass goes back to 50 only if the user has no power-up of its own running.
        if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ended)
        {
            userRigidbody.mass = 50f;
        }

        ballPositioned = false;

        powerUpParticleSystem.Stop();
        ballPowerUpParticleSystem.Stop();

        // After "Ice", "Metal" or "Rock", the CPU is pushed straight into the forced-attack
        // window.
        if (selectedPowerUp == "Ice" || selectedPowerUp == "Metal" || selectedPowerUp == "Rock")
            tooMuchTimeTooFar = true;
    }

    private void ResetPowerUpConditions()
    {
        powerUpAllowed = false;
        powerUpActive = false;
        // The charge restarts from empty and the ready glow is cleared.
        powerUpTimer = timeToPowerUp;

        if (powerUpParticleSystem.isPlaying)
            powerUpParticleSystem.Stop();
    }

    private void ForbidPowerUp()
    {
        // Only a ready or starting CPU power-up is cancelled. The pending steps are dropped and
        // the physics restored, but cpuPowerUpState itself is not changed here.
        if (GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready || GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Starting)
        {
            CancelInvoke("PowerUp");
            CancelInvoke("PowerUpEnds");
            RestorePhysicsNormalValues();
        }
    }

    public void ResetPowerUpTimer()
    {
        powerUpTimer = timeToPowerUp;
    }

    private void ResetTimeTheUserHasBeenTooFarTimer()
    {
        timeTheUserHasBeenTooFar = 0f;
    }

    public void RestorePhysicsNormalValues()
    {
        // Puts back the values StartThePowerUp changed: the user's mass to 50, the bodies to
        // non-kinematic, and the one-shot ball placement rearmed.
        userRigidbody.mass = 50;
        ballPositioned = false;
        ballRigidbody.isKinematic = false;
        grabbedRigidbody.isKinematic = false;
    }

    public float GetDistanceToTheGoal()
    {
        // Measures the horizontal gap to the goal this player attacks: the right goal for the left
        // side, the left goal for the right side. A side that is neither returns float.MinValue,
        // which passes every less-than test the callers make.
        if (playerPosition == GameManager.SidePositions.Left)
            return Mathf.Abs(myTransform.position.x - rightGoal.transform.position.x);
        if (playerPosition == GameManager.SidePositions.Right)
            return Mathf.Abs(leftGoal.transform.position.x - myTransform.position.x);

        return float.MinValue;
    }

    public float GetDistanceToTheOwnGoal()
    {
        // The gap to the goal behind this player, with the same float.MinValue result for a side
        // that is neither Left nor Right.
        if (playerPosition == GameManager.SidePositions.Left)
            return Mathf.Abs(myTransform.position.x - leftGoal.transform.position.x);
        if (playerPosition == GameManager.SidePositions.Right)
            return Mathf.Abs(rightGoal.transform.position.x - myTransform.position.x);

        return float.MinValue;
    }

    public void ResetPlayer()
    {
        // Each active effect is ended by its own method, so cages, particles and mass are cleaned
        // up. Every ender sets OnGround, so at most one of these runs. Poison is not cleared here.
        if (playerState == PlayerStates.Stunned)
            CPUStunned(false);
        if (playerState == PlayerStates.Bubbled)
            GetThePlayerOutOfTheBubble();
        if (playerState == PlayerStates.Frozen)
            UnfreezeThePlayer();
        if (playerState == PlayerStates.Electrocuted)
            ElectrocutionEnds();
        if (playerState == PlayerStates.Burn)
            BurnStateEnds();
        if (playerState == PlayerStates.Teleported) {
            CancelInvoke("TeleportEnded");
            TeleportEnded();
        }

        if (playerState != PlayerStates.OnGround)
            playerState = PlayerStates.OnGround;

        // The player is then forced back to the standing baseline: mass 50, no velocity, the Start
        // position, idle animation and non-kinematic body.
        if (grabbedRigidbody.mass != 50f)
            grabbedRigidbody.mass = 50f;

        grabbedRigidbody.velocity = Vector3.zero;
        myTransform.position = playerOriginalPosition;
        cpuPlayerGrabbedAnimator.StopPlayback();
        cpuPlayerGrabbedAnimator.Play("Base Layer.Playerstandar_Idle");

        if (powerUpActive)
            powerUpActive = false;

        if (grabbedRigidbody.isKinematic)
            grabbedRigidbody.isKinematic = false;
    }

    private void OnGUI()
    {
        if (activateOnGUI)
        {
            int screenWidth = Screen.width;
            // The two labels are centred in a 200-pixel column at fixed heights. string.Format
            // with no placeholders returns the text unchanged.
            float xOffset = screenWidth / 2f - 100;

            GUIStyle progressBar = new GUIStyle();
            progressBar.fontStyle = FontStyle.Bold;

            GUI.Label(new Rect(xOffset, 650, 200, 100), string.Format("Stats", new object[0]), progressBar);

            GUI.Label(new Rect(xOffset, 670, 200, 100), string.Format("CPU PU State:  " + GameManager.Instance.cpuPowerUpState, new object[0]));
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Touching the floor ends a jump's headshot latch unless the player is stunned.
        if (collider.gameObject.tag == "Floor")
        {
            if (playerState != PlayerStates.Stunned)
            {
                if (headAndFootController.headshotAllowed)
                {
                    headAndFootController.headshotAllowed = false;
                }
            }
        }
        if (collider.gameObject.tag == "Ball")
        {
            // Ball contact counts only for the real ball and only when GetDistances has judged it
            // touching. The CPU then becomes the last toucher, with −1 in place of the touch
            // distance.
            if (!collider.gameObject.GetComponent<BallController>().theBallIsFake)
            {
                if (ballController.cpuPlayerIsTouchingTheBall)
                {
                    ballController.lastObjectThatTouchedTheBall = gameObject;
                    ballController.distanceToTheGoalWhereTheBallWasTouched = -1;
                    if (!ballInsideTheTrigger)
                        ballInsideTheTrigger = true;

                    // The user's ball effects apply only while the user's power-up is executing or
                    // ended, and the stun checks are skipped during the CPU's own power-up. A
                    // giant ball above scale 2 stuns a grounded or jumping player outright.
                    if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Executing || GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ended)
                    {
                        if (GameManager.Instance.cpuPowerUpState != GameManager.PowerUpStates.Executing)
                        {
                            if (ball.transform.localScale.x > 2f)
                            {
                                if (playerState == PlayerStates.OnGround || playerState == PlayerStates.Jumping)
                                    CPUStunned(true);
                            }
                            else if (ball.transform.localScale.x == 1f)
                            {
                                // A normal-size ball faster than 15 during the user's power-up
                                // adds 10 to the counter on the first hit. The next such hit stuns
                                // and sends the ball back at half speed with doubled lift, so (20,
                                // 3) becomes (−10, 6).
                                if (Mathf.Abs(ballRigidbody.velocity.x) > 15 && ballController.ballState == BallController.BallState.Normal && GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Executing)
                                { 
                                    if (timesKickedTheCPU < 10) {
                                        timesKickedTheCPU += 10;
                                    } else {
                                        ballRigidbody.velocity = new Vector2(-ballRigidbody.velocity.x / 2, ballRigidbody.velocity.y * 2);
                                        CPUStunned(true);
                                    }
                                }
                            }
                        }

                        // Poison needs a poison ball within −0.2 to 0.6 of the player
                        // horizontally. The particles follow the user's team code, and the ball
                        // reverts to normal.
                        if (ballController.ballState == BallController.BallState.Poison && !poison && ballDistance.x < 0.6f && ballDistance.x > -0.2f)
                        {
                            Singleton<SoundManager>.Instance.playSfx("fx_envenenado");
                            poison = true;

                            if (GameManager.Instance.playerUserController.playersTeam == "ATM")
                                playerPoisonRedParticles.Play();
                            else if (GameManager.Instance.playerUserController.playersTeam == "PAL")
                                playerPoisonYellowParticles.Play();
                            else
                                playerPoisonParticles.Play();

                            ballController.ballState = BallController.BallState.Normal;
                        }

                        // The first matching ball state applies its effect and returns, which
                        // skips the power-up start below. Poison, or an effect of the same kind
                        // already running, blocks each one.
                        if (ballController.ballState == BallController.BallState.Burn && playerState != PlayerStates.Burn && playerState != PlayerStates.Stunned && !poison)
                        {
                            BurnThePlayer();
                            return;
                        }
                        else if (ballController.ballState == BallController.BallState.Ice && playerState != PlayerStates.Frozen && playerState != PlayerStates.Stunned && !poison)
                        {
                            FreezeThePlayer();
                            return;
                        }
                        else if (ballController.ballState == BallController.BallState.Electric && playerState != PlayerStates.Electrocuted && playerState != PlayerStates.Stunned && !poison)
                        {
                            ElectrocuteThePlayer();
                            return;
                        }
                        else if (GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Starting && GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Ready && ballController.ballState == BallController.BallState.Bubble && playerState != PlayerStates.Bubbled && playerState != PlayerStates.Stunned && !poison)
                        {
                            GetThePlayerIntoTheBubble();
                            return;
                        }
                        else if (ballController.ballState == BallController.BallState.Teleport && playerState != PlayerStates.Stunned && !poison && CanBeTeleported())
                        {
                            TeleportThePlayer();
                            return;
                        }
                    }

                    else if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ready && playerUserController.powerUpFX != null && playerUserController.powerUpFX.canStopThePowerUp)
                        playerUserController.powerUpFX.CancelThePowerUpFX();

                    // Before this point, when the user's power-up is Ready and its effect can be
                    // stopped, touching the ball cancels it. Here the CPU starts its own power-up
                    // when nothing impairs it, the ball is normal-size and normal-state, play is
                    // live, and the charge is ready.
                    if (!poison && playerState != PlayerStates.Stunned && playerState != PlayerStates.Frozen && playerState != PlayerStates.Electrocuted && playerState != PlayerStates.Bubbled && playerState != PlayerStates.Burn && ballController.ballState == BallController.BallState.Normal && GameManager.Instance.matchState != GameManager.Match.Goal && GameManager.Instance.matchState != GameManager.Match.Foul && GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready && GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Starting)
                    {
                        if (ballController.cpuPlayerIsTouchingTheBall)
                        {
                            if (ball.gameObject.transform.localScale.x == 1 && GameManager.Instance.matchState != GameManager.Match.Ended && powerUpReady)
                            {
                                StartThePowerUp();
                            }
                        }
                    }
                    else if (playerState == PlayerStates.Dashing && !ballRigidbody.isKinematic && playerUserController.playerState != PlayerController.PlayerStates.Stunned && ballController.cpuPlayerIsTouchingTheBall)
                    {
                        if (playerState == PlayerStates.OnGround && IsBallVisible())
                        {
                            ballRigidbody.velocity = new Vector2((Mathf.Sign(grabbedRigidbody.velocity.x)) * dashVelocity * 12, 1);
                        }
                        else if (playerState == PlayerStates.Jumping && IsBallVisible())
                        {
                            ballRigidbody.velocity = new Vector2((Mathf.Sign(grabbedRigidbody.velocity.x)) * dashVelocity * 6, 1);
                        }
                    }
                }
            }
        }
        // Marks the goal top so that jumping and moving back stop until the player stands on the
        // floor again.
        if (collider.gameObject.tag == "Goal Top")
        {
            touchingTheGoalTop = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        // Standing on the floor clears the goal-top flag unless the player is stunned, so jumping
        // and moving back work again.
        if (collider.gameObject.tag == "Floor")
        {
            if (playerState != PlayerStates.Stunned)
            {
                if (touchingTheGoalTop)
                {
                    touchingTheGoalTop = false;
                }
            }
        }
        // The same ball handling as on entry, repeated on every physics step of overlap, without
        // the ballInsideTheTrigger update. A fast user shot that stays in contact for two steps
        // therefore raises the counter on the first and stuns on the second.
        if (collider.gameObject.tag == "Ball")
        {
            if (!collider.gameObject.GetComponent<BallController>().theBallIsFake)
            {
                if (ballController.cpuPlayerIsTouchingTheBall)
                {
                    ballController.lastObjectThatTouchedTheBall = gameObject;
                    ballController.distanceToTheGoalWhereTheBallWasTouched = -1;

                    if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Executing || GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ended)
                    {
                        if (GameManager.Instance.cpuPowerUpState != GameManager.PowerUpStates.Executing)
                        {
                            if (ball.transform.localScale.x > 2f)
                            {
                                if (playerState == PlayerStates.OnGround || playerState == PlayerStates.Jumping)
                                    CPUStunned(true);
                            }
                            else if (ball.transform.localScale.x == 1f)
                            {
                                if (Mathf.Abs(ballRigidbody.velocity.x) > 15 && ballController.ballState == BallController.BallState.Normal && GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Executing)
                                {
                                    if (timesKickedTheCPU < 10) {
                                        timesKickedTheCPU += 10;
                                    } else {
                                        ballRigidbody.velocity = new Vector2(-ballRigidbody.velocity.x / 2, ballRigidbody.velocity.y * 2f);
                                        CPUStunned(true);
                    	            }
                                }
                            }
                        }

                        if (ballController.ballState == BallController.BallState.Poison && !poison && ballDistance.x < 0.6f && ballDistance.x > -0.2f)
                        {
                            Singleton<SoundManager>.Instance.playSfx("fx_envenenado");
                            poison = true;

                            if (GameManager.Instance.playerUserController.playersTeam == "ATM")
                                playerPoisonRedParticles.Play();
                            else if (GameManager.Instance.playerUserController.playersTeam == "PAL")
                                playerPoisonYellowParticles.Play();
                            else
                                playerPoisonParticles.Play();

                            ballController.ballState = BallController.BallState.Normal;
                        }

                        if (ballController.ballState == BallController.BallState.Burn && playerState != PlayerStates.Burn && playerState != PlayerStates.Stunned && !poison)
                        {
                            BurnThePlayer();
                            return;
                        }
                        else if (ballController.ballState == BallController.BallState.Ice && playerState != PlayerStates.Frozen && playerState != PlayerStates.Stunned && !poison)
                        {
                            FreezeThePlayer();
                            return;
                        }
                        else if (ballController.ballState == BallController.BallState.Electric && playerState != PlayerStates.Electrocuted && playerState != PlayerStates.Stunned && !poison)
                        {
                            ElectrocuteThePlayer();
                            return;
                        }
                        else if (ballController.ballState == BallController.BallState.Bubble && GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Starting && GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Ready && playerState != PlayerStates.Bubbled && playerState != PlayerStates.Stunned && !poison)
                        {
                            GetThePlayerIntoTheBubble();
                            return;
                        }
                        else if (ballController.ballState == BallController.BallState.Teleport && playerState != PlayerStates.Stunned && !poison && CanBeTeleported())
                        {
                            TeleportThePlayer();
                            return;
                        }
                    }
                    else if (GameManager.Instance.userPowerUpState == GameManager.PowerUpStates.Ready && playerUserController.powerUpFX != null && playerUserController.powerUpFX.canStopThePowerUp)
                        playerUserController.powerUpFX.CancelThePowerUpFX();

                    if (!poison && playerState != PlayerStates.Stunned && playerState != PlayerStates.Frozen && playerState != PlayerStates.Electrocuted && playerState != PlayerStates.Bubbled && playerState != PlayerStates.Burn && ballController.ballState == BallController.BallState.Normal && GameManager.Instance.matchState != GameManager.Match.Goal && GameManager.Instance.matchState != GameManager.Match.Foul && GameManager.Instance.cpuPowerUpState == GameManager.PowerUpStates.Ready && GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Starting)
                    {
                        if (ballController.cpuPlayerIsTouchingTheBall)
                        {
                            if (ball.gameObject.transform.localScale.x == 1 && GameManager.Instance.matchState != GameManager.Match.Ended && powerUpReady)
                            {
                                StartThePowerUp();
                            }
                        }
                    }
                    else if (playerState == PlayerStates.Dashing && !ballRigidbody.isKinematic && playerUserController.playerState != PlayerController.PlayerStates.Stunned && ballController.cpuPlayerIsTouchingTheBall)
                    {
                        if (playerState == PlayerStates.OnGround && IsBallVisible())
                        {
                            ballRigidbody.velocity = new Vector2((Mathf.Sign(grabbedRigidbody.velocity.x)) * dashVelocity * 12, 1);
                        }
                        else if (playerState == PlayerStates.Jumping && IsBallVisible())
                        {
                            ballRigidbody.velocity = new Vector2((Mathf.Sign(grabbedRigidbody.velocity.x)) * dashVelocity * 6, 1);
                        }
                    }
                }
            }
        }
        // Overlapping the goal this player attacks while the user is stunned sets the retreat
        // request. Strategy then keeps choosing GoBackForAwhile until GoBack carries the player
        // more than 2 units away.
        if ((collider.gameObject.tag == "Goal Left" && playerPosition == GameManager.SidePositions.Right && GameManager.Instance.playerUserController.playerState == PlayerController.PlayerStates.Stunned) || (collider.gameObject.tag == "Goal Right" && playerPosition == GameManager.SidePositions.Left && GameManager.Instance.playerUserController.playerState == PlayerController.PlayerStates.Stunned))
        {
            goAwayFromTheGoal = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        // Leaving the ball clears the inside flag. PowerUp also calls this by hand when it
        // releases the kinematic ball.
        if (collider.gameObject.tag == "Ball")
            ballInsideTheTrigger = false;
    }
}
