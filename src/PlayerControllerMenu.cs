/*
 * Drives the player figure shown on a menu screen, an AI footballer that chases and kicks a ball
 * on its own. Awake parses the Teams JSON and picks a random player, either the Blackboard's
 * custom player or the first player of a valid team. It then skins every tagged child sprite from
 * Resources and copies speed, jump, kick and headbutt strength from the Blackboard. Once Init sets
 * started, each Update runs a downward raycast, places the shadow, works out whether the player is
 * on the ground or airborne, and measures the ball offset. The AI then turns that offset into
 * input flags through Left, Right, Jump and Kick. Each FixedUpdate consumes those flags, setting
 * Rigidbody2D velocity and Animator triggers. Trigger callbacks track contact with the ball and
 * the right wall, and Deactivate stops both loops and puts the player back at its starting
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Start fetches the Rigidbody2D with GetComponent and uses it without a null check, so the
/// attribute keeps that lookup from failing.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class PlayerControllerMenu : MonoBehaviour
{

    /// <summary>
    /// When set, OnGUI draws the state and ball-position debug labels.
    /// </summary>
    public bool activateOnGui;

    /// <summary>
    /// OnGroundStrategy compares this transform's localPosition.x with the player's. Within 0.5
    /// units of it the player stops moving left, so it marks the leftmost point the AI retreats to.
    /// </summary>
    public Transform limitPosition;
    /// <summary>
    /// Start reads the ball's BallControllerMenu, Rigidbody2D and Collider2D, and every Update
    /// measures from its position, so this must be assigned in the inspector.
    /// </summary>
    public GameObject ball;
    public float kickVelocity;
    /// <summary>
    /// Both velocities are overwritten from the Blackboard in SetPlayerStats during Awake, so
    /// inspector values for them do not survive.
    /// </summary>
    public float jumpVelocity;
    public float speedVelocity;
    /// <summary>
    /// Chosen among the child FootControllers by the tag of their GameObject, Head or Foot. Either
    /// can be null, and SetPlayerStats guards both before writing forces.
    /// </summary>
    private FootController footControllerInTheHead;
    private FootController footControllerInTheFoot;
    /// <summary>
    /// Gates both Update and FixedUpdate. Init sets it and Deactivate clears it, so nothing moves
    /// before Init is called.
    /// </summary>
    private bool started = false;
    private bool thePlayerHasAppeared;

    /// <summary>
    /// Set by the trigger callbacks while a collider on an object named Ball overlaps the player,
    /// and cleared on exit or by Play.
    /// </summary>
    private bool ballInsideTheTrigger;
    /// <summary>
    /// Refreshed from Animator layer 0 at the start of each FixedUpdate. CheckPlayerState and the
    /// Action methods read it, so during Update it holds the state from the last physics step.
    /// </summary>
    private AnimatorStateInfo stateInfo;
    private Animator playerGrabbedAnimator;
    private Rigidbody2D playerGrabbedRigidbody;
    /// <summary>
    /// Only OnGround and Jumping are assigned in this class, and AI has a strategy only for those
    /// two.
    /// </summary>
    public PlayerStates playerState;
    private Transform myTransform;
    /// <summary>
    /// Captured in Start, after Awake has run. ResetPlayer moves the transform back here.
    /// </summary>
    private Vector3 playerOriginalPosition;

    /// <summary>
    /// Ball position minus player position, recomputed by GetDistances. A positive x means the ball
    /// is to the player's right, and a positive y means it is above.
    /// </summary>
    public Vector2 ballDistance;
    /// <summary>
    /// The starting y of -1 fails Play's positionInTheJump.y &gt; 0 test, so gravity is not raised
    /// until a real height has been stored.
    /// </summary>
    private Vector2 positionInTheJump = new Vector2(-1,-1);
    private BallControllerMenu ballController;
    private Rigidbody2D ballRigidbody;
    /// <summary>
    /// Result of the last downward raycast. DrawPlayerShadow and CheckPlayerState both measure the
    /// height above the ground from hit.point.
    /// </summary>
    private RaycastHit2D hit;
    private SpriteRenderer shadow;
    /// <summary>
    /// Recorded from the Shadow-tagged sprite each time LoadSelectedPlayer runs.
    /// </summary>
    private Vector2 originalShadowPoint;
    private FootControllerMenu headAndFootController;

    /// <summary>
    /// The four input flags are written through Left, Right, Kick and Jump, by the AI or by outside
    /// callers, and are read in FixedUpdate. Left and Right each clear the other.
    /// </summary>
    private bool playerInputLeft;
    private bool playerInputRight;
    private bool playerInputKick;
    private bool playerInputJump;
    
    /// <summary>
    /// Set by LoadRandomStar. LoadSelectedPlayer builds every sprite path from its fields.
    /// </summary>
    public PlayerObject selectedPlayer;
    public string playersTeam;
    private int playerId;
    private Dictionary<string, List<PlayerObject>> jsonDictionary;
    /// <summary>
    /// Filled by LoadJsonResources with one string-to-string map per entry of the Teams JSON array.
    /// </summary>
    private Dictionary<string, string>[] teamsDictionary;

    private string selectedPlayerTeam;
    private int selectedPlayerNumber;
    private int selectedPlayerClothes;

    private PlayerObject menuPlayerObject;

    /// <summary>
    /// OnGroundStrategy sets this false near the limit position or the right wall, and true
    /// otherwise.
    /// </summary>
    private bool playerCanMove = true;

    enum BallStates { Touching, None }
    public enum PlayerStates { OnGround, Jumping, Stunned, Frozen, Poison, Electrocuted, Bubbled, Burn, Teleported }
    enum SidePositions { Left, Right }

    /// <summary>
    /// Set while overlapping a trigger on an object named Right Player Wall. It blocks running
    /// right and the AI's jumps.
    /// </summary>
    private bool touchingTheRightWall;
    /// <summary>
    /// Latch that lets one held jump input start only one jump or headshot. CheckPlayerState clears
    /// it when it sees a landing from Jumping.
    /// </summary>
    private bool IsPlayerJumping = false;

    /// <summary>
    /// The order matters. LoadRandomStar needs the Blackboard's player data, and it must run before
    /// SetPlayerStats and before Start caches components and the start position.
    /// </summary>
    void Awake()
    {
        // Caps rendering at 60 frames per second for the whole application, not only for this
        // object.
        Application.targetFrameRate = 60;
        LoadJsonResources();
        this.LoadRandomStar();
        SetPlayerStats();
        // Registers this instance on the Blackboard as playerMenu so other code can reach it.
        Singleton<Blackboard>.Instance.playerMenu = this;
    }

    /// <summary>
    /// Public, so it can be called again to pick and dress a new random player. It finds the
    /// shadow, reseeds the RNG, chooses custom or team player, and hands off to LoadSelectedPlayer.
    /// </summary>
    public void LoadRandomStar()
    {
        // First child SpriteRenderer tagged Shadow, or null if there is none. DrawPlayerShadow
        // returns early on null.
        this.shadow = this.gameObject.GetComponentsInChildren<SpriteRenderer>().Where(sprite => sprite.tag == "Shadow").FirstOrDefault();

        // Eligir un equipo y jugador aleatorio y cargarlo
        int seed = (int)System.DateTime.Now.Ticks;
        // Casting the long tick count to int keeps only its low 32 bits, so the seed changes on
        // every call but can be negative.
        UnityEngine.Random.seed = seed;
        // && binds tighter than ?:, so the custom player is picked only when playerTag is not
        // "BRIBERIX" and the coin flip lands on 1. Range(0, 2) on ints excludes 2, so it returns 0 or 1
        // with even odds.
        bool selectCustom = Singleton<Blackboard>.Instance.playerTag != "BRIBERIX" && UnityEngine.Random.Range(0, 2) == 1 ? true : false;
        if (selectCustom)
        {
            // The custom player comes straight from the Blackboard. LoadSelectedPlayer later takes
            // its team from its TeamId.
            this.selectedPlayer = Singleton<Blackboard>.Instance.customPlayer;
        }
        else
        {
            // Keeps team keys that are non-empty and whose CompetitionManager team reports
            // isValid. If no key passes, the list is empty, Range(0, 0) returns 0 and indexing
            // teams[0] throws.
            List<string> teams = Singleton<Blackboard>.Instance.playersDictionary.Keys.ToList().FindAll(team => CompetitionManager.Instance.GetTeamWithID(team).isValid && !string.IsNullOrEmpty(team));

            // The integer Range excludes its upper bound, so every index from 0 to Count-1 is
            // equally likely. For example, with 3 teams it returns 0, 1 or 2.
            this.playersTeam = teams[UnityEngine.Random.Range(0,teams.Count)];
            // Select(player => player) returns each element unchanged, so this takes the first
            // player listed for the team. If the team's list is empty it yields null, and reading
            // Number on the next line throws.
            this.selectedPlayer = Singleton<Blackboard>.Instance.playersDictionary[this.playersTeam].Select(player => player).FirstOrDefault();
        }

        this.selectedPlayerNumber = this.selectedPlayer.Number;

        // Loads the sprites for the chosen player. playersTeam is reassigned there from TeamId.
        this.LoadSelectedPlayer();
    }

    /// <summary>
    /// Copies the shared gameplay stats from the Blackboard onto this player and onto its head and
    /// foot FootControllers.
    /// </summary>
    private void SetPlayerStats()
    {
        FootController[] footControllers = this.gameObject.GetComponentsInChildren<FootController>();

        // Each GetComponentsInChildren call searches the hierarchy again. FirstOrDefault gives
        // null when no child carries the tag.
        this.footControllerInTheFoot = this.gameObject.GetComponentsInChildren<FootController>().Where(footController => footController.gameObject.transform.tag == "Foot").FirstOrDefault();
        this.footControllerInTheHead = this.gameObject.GetComponentsInChildren<FootController>().Where(footController => footController.gameObject.transform.tag == "Head").FirstOrDefault();


        this.speedVelocity = Singleton<Blackboard>.Instance.speed;
        this.jumpVelocity = Singleton<Blackboard>.Instance.jump;

        if (this.footControllerInTheHead != null)
        {
            // Headshot strength goes on the Head-tagged controller, and kick strength on the
            // Foot-tagged one below.
            this.footControllerInTheHead.headshotForce = Singleton<Blackboard>.Instance.headbutt;
        }

        if (this.footControllerInTheFoot != null)
        {
            this.footControllerInTheFoot.kickForce = Singleton<Blackboard>.Instance.kick;
        }
    }

    /// <summary>
    /// Caches the components the per-frame code uses, so Update, FixedUpdate and ResetPlayer depend
    /// on Start having run.
    /// </summary>
    void Start()
    {
        if (ball == null)
        {
            // Logging does not stop Start. The following lines still dereference ball.
            Debug.LogError("Error: Ball needs a GameObject assigned!");
        }

        ballController = ball.GetComponent<BallControllerMenu>();
        ballRigidbody = ball.GetComponent<Rigidbody2D>();
        // sharedMaterial is the PhysicsMaterial2D asset itself, so forcing bounciness to 0.88
        // changes it for every collider that shares that material. It throws if the ball's
        // collider has no material.
        if (ball.GetComponent<Collider2D>().sharedMaterial.bounciness != 0.88f) ball.GetComponent<Collider2D>().sharedMaterial.bounciness = 0.88f;
        playerGrabbedRigidbody = GetComponent<Rigidbody2D>();
        playerGrabbedAnimator = GetComponentInChildren<Animator>();
        headAndFootController = gameObject.GetComponentInChildren<FootControllerMenu>();
        playerState = PlayerStates.OnGround;
        myTransform = gameObject.transform;
        // The spawn point ResetPlayer returns to, taken after Awake has dressed the player.
        playerOriginalPosition = myTransform.position;
    }

    void Update()
    {
        // Update does the decision-making, and FixedUpdate applies the resulting input flags to
        // physics.
        if (this.started)
        {
            this.UpdatePlayerState();
        }
    }

    public void Init()
    {
        this.started = true;
    }

    /// <summary>
    /// Clearing started first stops both loops before the player is repositioned.
    /// </summary>
    public void Deactivate()
    {
        this.started = false;
        this.ResetPlayer();
    }

    private void RaycastProjection()
    {
        // Casts 20 units straight down from the player's pivot. A layer mask of 256 is bit 8, so
        // only colliders on layer 8 are hit. When nothing is hit, hit.collider is null and
        // hit.point stays at the origin.
        this.hit = Physics2D.Raycast(new Vector2(this.myTransform.position.x, this.myTransform.position.y), -Vector2.up, 20.0f, 256);
        // Draws only in the editor's Scene view, as a visual check of the ray.
        Debug.DrawRay(new Vector2(this.myTransform.position.x, this.myTransform.position.y), -Vector2.up * 20.0f);
    }

    /// <summary>
    /// Decides between ground and air by height above the raycast hit. For example, with the player
    /// at y 2.0 and the ground at 0.0, 2.0 &gt; 1.6, so an OnGround player becomes Jumping and the
    /// jump sound plays once on that transition only.
    /// </summary>
    private void CheckPlayerState()
    {
        if (this.gameObject.transform.position.y - this.hit.point.y > 1.6f)
        {
            if (this.playerState == PlayerStates.OnGround)
            {
                Singleton<SoundManager>.Instance.playSfx("FX_Jump", 0.5f);
                this.playerState = PlayerStates.Jumping;
            }
        }
        else
        {
            // nameHash is the hash of the full state path, so the compared strings must include
            // the Base Layer prefix. A player near the ground still in a jump or headshot clip is
            // sent StopJumping.
            if (this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Jump") || this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Head_Shot"))
            {
                this.playerGrabbedAnimator.SetTrigger("StopJumping");
            }

            // Landing clears the jump latch together with the state, so the next jump input is
            // accepted.
            if (this.playerState == PlayerStates.Jumping)
            {
                this.playerState = PlayerStates.OnGround;
                this.IsPlayerJumping = false;
            }
        }
    }

    /// <summary>
    /// Ground AI: run right toward a ball on the right, retreat left toward limitPosition when the
    /// ball is level or to the left, kick or jump when it is close, and never push into the right
    /// wall.
    /// </summary>
    private void OnGroundStrategy()
    {

        // Headshots are only enabled while airborne, by JumpingStrategy.
        if (this.headAndFootController.headshotAllowed)
        {
            this.headAndFootController.headshotAllowed = false;
        }

        // For example, player x 3.2 and limit x 3.0 give 0.2 < 0.5, so playerCanMove becomes
        // false. It also becomes false whenever the right wall trigger is active.
        if (Math.Abs(this.gameObject.transform.localPosition.x - limitPosition.localPosition.x) < 0.5f || this.touchingTheRightWall)
        {
            if (playerCanMove == true)
            {
                playerCanMove = false;
            }
        }
        else
        {
            if (playerCanMove == false)
            {
                playerCanMove = true;
            }
        }


        // Math.Sign of a float returns 1 only for strictly positive values. A ball exactly level
        // or to the left takes the else branch.
        if (Math.Sign(this.ballDistance.x) == 1)
        {

            if (!this.touchingTheRightWall)
            {
                // Example: ballDistance.x of 1.8 sets Right(true) and, since 1.8 < 2.5, Jump(true)
                // as well.
                this.Right(true);
                if (this.ballDistance.x < 2.5f)
                {
                    this.Jump(true);
                }
            }
            else
            {
                // Right(false) clears both direction flags, so the player stops at the wall
                // instead of pressing into it.
                this.Right(false);
            }
        }
        else
        {
            // More than 0.5 from the limit, the player runs left if it is to the right of the
            // limit and stops if it is to the left. Within 0.5 it is stopped once, when
            // playerCanMove is still true.
            if (Math.Abs(this.gameObject.transform.localPosition.x - limitPosition.localPosition.x) > 0.5f)
            {
                if (this.gameObject.transform.localPosition.x > limitPosition.localPosition.x)
                {
                    this.Left(true);
                }
                else
                {
                    this.Left(false);
                }
            }
            else if (playerCanMove == true)
            {
                playerCanMove = false;
                this.Left(false);
            }


            // The kick is only requested here, for a level or left-side ball within 2.5 units
            // horizontally. ActionKick also checks the animator state.
            if (Math.Abs(this.ballDistance.x) < 2.5f)
            {
                this.ActionKick();
            }
        }


        // Jumps for a ball within 4 units horizontally and 3 to 6 units away vertically. For
        // example, an offset of (2, 4.5) triggers Jump(true), but not while touching the right
        // wall.
        if (Math.Abs(this.ballDistance.x) < 4.0f && Math.Abs(this.ballDistance.y) > 3.0f && Math.Abs(this.ballDistance.y) < 6.0f && !this.touchingTheRightWall)
        {
            this.Jump(true);
        }
    }

    /// <summary>
    /// Air AI. It acts only when IsBallVisible reports the ball more than 0.2 units to the left.
    /// </summary>
    private void JumpingStrategy()
    {
        if (this.IsBallVisible())
        {
            // Reads the live animator state rather than the cached stateInfo, and enables
            // headshots unless the Head_Shot clip is already playing.
            if (this.playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash != Animator.StringToHash("Base Layer.Playerstandar_Head_Shot"))
            {
                this.headAndFootController.headshotAllowed = true;
            }

            if (this.ballDistance.x > 0.0f && this.ballDistance.x < 4.0f)
            {
                this.ActionHeadShot();
            }
        }
    }

    /// <summary>
    /// States other than OnGround and Jumping get no AI, so the player keeps whatever input flags
    /// were last set.
    /// </summary>
    private void AI()
    {
        if (this.playerState == PlayerStates.OnGround)
        {
            this.OnGroundStrategy();
        }
        else if (this.playerState == PlayerStates.Jumping)
        {
            this.JumpingStrategy();
        }
    }

    /// <summary>
    /// The order matters. The raycast must refresh hit before the shadow and ground checks use it,
    /// and the distances must be current before the AI acts on them.
    /// </summary>
    private void UpdatePlayerState()
    {
        this.RaycastProjection();
        this.DrawPlayerShadow();
        this.CheckPlayerState();
        this.GetDistances();

        this.AI();
    }

    /// <summary>
    /// Keeps the shadow under the player at the raycast ground point, whatever the jump height.
    /// </summary>
    private void DrawPlayerShadow()
    {
        if (this.shadow == null)
        {
            return;
        }

        float distanceToTheFloor = this.gameObject.transform.position.y - this.hit.point.y;

        // The shadow keeps the player's x and z and sits 0.15 above the ground point. For example,
        // a hit at y -2.0 places it at y -1.85.
        this.shadow.transform.position = new Vector3(this.gameObject.transform.position.x, this.hit.point.y + 0.15f, this.gameObject.transform.position.z);
    }

    /// <summary>
    /// Applies the input flags to physics at the fixed timestep. Update writes the flags, and the
    /// Action methods clear the jump and kick flags once they act.
    /// </summary>
    void FixedUpdate()
    {
        if (!this.started)
        {
            return;
        }

        // Cached here so ActionRun, ActionStopRunning and ActionKick, and CheckPlayerState in
        // Update, all read one snapshot per physics step.
        this.stateInfo = this.playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0);

        // Accion de correr
        if (playerInputLeft || playerInputRight)
        {
            // Any horizontal input runs. Without any, ActionStopRunning halts only if a run or
            // dash clip is playing.
            ActionRun();
        }
        else
        {
            ActionStopRunning();
        }

        // Acciones de salto
        if (playerInputJump && !IsPlayerJumping)
        {
            // The latch is set even before the state check. It is cleared only when
            // CheckPlayerState sees a landing, so the headshot branch runs only when the player is
            // airborne without having jumped through this path.
            IsPlayerJumping = true;

            if (this.playerState == PlayerStates.OnGround)
            {
                ActionJump();
            }
            else if (this.playerState == PlayerStates.Jumping)
            {
                ActionHeadShot();
            }
        }

        // Accion de patada
        if (playerInputKick)
        {
            // A kick input after a jump plays the headshot clip directly instead of a kick.
            if (playerState == PlayerStates.Jumping && IsPlayerJumping)
            {
                this.playerGrabbedAnimator.Play("Base Layer.Playerstandar_Head_Shot");
                this.Kick(false);
            }
            else
            {
                // If the animator is not in Idle or a run clip, ActionKick does nothing and the
                // kick flag stays set, so it is retried every physics step.
                this.ActionKick();
            }
        }
    }

    /// <summary>
    /// Parses the Teams TextAsset from a Resources folder with LitJson into an array of string
    /// maps. A missing asset leaves textJson null, and reading text throws.
    /// </summary>
    private void LoadJsonResources()
    {
        TextAsset textJson = Resources.Load("Teams", typeof(TextAsset)) as TextAsset;
        this.teamsDictionary = LitJson.JsonMapper.ToObject<Dictionary<string, string>[]>(textJson.text);
    }

    /// <summary>
    /// Dresses the player by walking every child SpriteRenderer and choosing a Resources path from
    /// its tag. Face parts come from the team's player folder for custom players and from shared
    /// BodyParts folders otherwise. Clothing comes from the team's Cloth folders, and limbs come
    /// from Skins.
    /// </summary>
    public void LoadSelectedPlayer()
    {
        // Read once and used for every clothing piece. 0, and any value other than 1 or 2, selects
        // the base Cloth folder.
        int clothes = Singleton<Blackboard>.Instance.clothes;

        // Cargar el equipo del jugador aleatorio
        this.playersTeam  = selectedPlayer.TeamId;
        // D2 pads to at least two digits. 7 becomes 07, 12 stays 12, and 123 stays 123.
        String number = this.selectedPlayer.Number.ToString("D2");

        SpriteRenderer[] bodyParts = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer spriteRendered in bodyParts)
        {
            if (spriteRendered.transform.tag == "Hair")
            {
                // Custom players and players whose Hair is No_Hair get no assignment, so the
                // renderer keeps the sprite it already had.
                if (!this.selectedPlayer.Custom && this.selectedPlayer.Hair != "No_Hair")
                {
                    string hairPath = "Tex/BodyParts/Hairs/" + this.selectedPlayer.Hair;
                    // Resources.Load returns null for a missing path, and assigning null leaves
                    // the renderer blank.
                    Sprite hairSprite = (Sprite)Resources.Load(hairPath, typeof(Sprite));
                    spriteRendered.sprite = hairSprite;
                }
            }
            else if (spriteRendered.transform.tag == "Head")
            {
                if (this.selectedPlayer.Custom)
                {
                    // For example, team ABC, player number 7 and Head value X give
                    // Tex/Team/ABC/Players/ABC_07/X.
                    string bodySprite = "Tex/Team/" + this.playersTeam + "/Players/" + this.playersTeam + "_" + number + "/" + this.selectedPlayer.Head;
                    Sprite spriteLoaded = (Sprite)Resources.Load(bodySprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
                else
                {
                    string bodySprite = "Tex/BodyParts/Heads/" + this.selectedPlayer.Head;
                    Sprite spriteLoaded = (Sprite)Resources.Load(bodySprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }

            }
            else if (spriteRendered.transform.tag == "Beard")
            {
                if (!this.selectedPlayer.Custom)
                {
                    // The sprite is cleared first so a beard from a previously loaded player does
                    // not stay.
                    spriteRendered.sprite = null;
                    // The condition is true for any non-null Beard. A null Beard or No_Beard
                    // leaves the beard empty.
                    if (this.selectedPlayer.Beard != null || this.selectedPlayer.Beard == string.Empty)
                    {
                        if (this.selectedPlayer.Beard != "No_Beard")
                        {
                            string hairPath = "Tex/BodyParts/Beards/" + this.selectedPlayer.Beard;
                            Sprite hairSprite = (Sprite)Resources.Load(hairPath, typeof(Sprite));
                            spriteRendered.sprite = hairSprite;
                        }
                    }
                }
                else
                {
                    // Custom players never show a beard.
                    spriteRendered.sprite = null;
                }
            }
            else if (spriteRendered.transform.tag == "Eye_Normal")
            {
                if (this.selectedPlayer.Custom)
                {
                    string faceSprite = "Tex/Team/" + this.playersTeam + "/Players/" + this.playersTeam + "_" + number + "/" + this.selectedPlayer.Eyes;
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    // The normal eyes are switched on, and the angry and happy variants below are
                    // loaded but switched off.
                    spriteRendered.gameObject.SetActive(true);
                }
                else
                {
                    string faceSprite = "Tex/BodyParts/Eyes/" + this.selectedPlayer.Eyes;
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
            }
            else if (spriteRendered.transform.tag == "Eye_Angry")
            {
                if (this.selectedPlayer.Custom)
                {
                    // The variant name is built by replacing every Normal in the Eyes value. For
                    // example, Eyes_Normal_2 becomes Eyes_Angry_2, and a value without Normal is
                    // loaded unchanged.
                    string faceSprite = "Tex/Team/" + this.playersTeam + "/Players/" + this.playersTeam + "_" + number + "/" + this.selectedPlayer.Eyes.Replace("Normal", "Angry");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);
                }
                else
                {
                    string faceSprite = "Tex/BodyParts/Eyes/" + this.selectedPlayer.Eyes.Replace("Normal", "Angry");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);
                }

            }
            else if (spriteRendered.transform.tag == "Eye_Happy")
            {
                if (this.selectedPlayer.Custom)
                {
                    string faceSprite = "Tex/Team/" + this.playersTeam + "/Players/" + this.playersTeam + "_" + number + "/" + this.selectedPlayer.Eyes.Replace("Normal", "Happy");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);

                }
                else
                {
                    string faceSprite = "Tex/BodyParts/Eyes/" + this.selectedPlayer.Eyes.Replace("Normal", "Happy");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);
                }
            }
            else if (spriteRendered.transform.tag == "Mouth_Angry")
            {
                if (this.selectedPlayer.Custom)
                {
                    // Mouth variants follow the same pattern as the eyes: only Mouth_Normal is
                    // left active.
                    string faceSprite = "Tex/Team/" + this.playersTeam + "/Players/" + this.playersTeam + "_" + number + "/" + this.selectedPlayer.Mouth.Replace("Normal", "Angry");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);
                }
                else
                {
                    string faceSprite = "Tex/BodyParts/Mouths/" + this.selectedPlayer.Mouth.Replace("Normal", "Angry");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);
                }
            }
            else if (spriteRendered.transform.tag == "Mouth_Happy")
            {
                if (this.selectedPlayer.Custom)
                {
                    string faceSprite = "Tex/Team/" + this.playersTeam + "/Players/" + this.playersTeam + "_" + number + "/" + this.selectedPlayer.Mouth.Replace("Normal", "Happy");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);
                }
                else
                {
                    string faceSprite = "Tex/BodyParts/Mouths/" + this.selectedPlayer.Mouth.Replace("Normal", "Happy");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);
                }
            }
            else if (spriteRendered.transform.tag == "Mouth_Mouth")
            {
                if (this.selectedPlayer.Custom)
                {
                    // This variant replaces Normal with the word Mouth, not with an expression
                    // name.
                    string faceSprite = "Tex/Team/" + this.playersTeam + "/Players/" + this.playersTeam + "_" + number + "/" + this.selectedPlayer.Mouth.Replace("Normal", "Mouth");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);
                }
                else
                {
                    string faceSprite = "Tex/BodyParts/Mouths/" + this.selectedPlayer.Mouth.Replace("Normal", "Mouth");
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(false);
                }
            }
            else if (spriteRendered.transform.tag == "Mouth_Normal")
            {
                if (this.selectedPlayer.Custom)
                {
                    string faceSprite = "Tex/Team/" + this.playersTeam + "/Players/" + this.playersTeam + "_" + number + "/" + this.selectedPlayer.Mouth;
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    // The normal mouth is the one visible by default.
                    spriteRendered.gameObject.SetActive(true);
                }
                else
                {
                    string faceSprite = "Tex/BodyParts/Mouths/" + this.selectedPlayer.Mouth;
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                    spriteRendered.gameObject.SetActive(true);
                }
            }
            else if (spriteRendered.transform.tag == "Nose")
            {
                if (this.selectedPlayer.Custom)
                {
                    string faceSprite = "Tex/Team/" + this.playersTeam + "/Players/" + this.playersTeam + "_" + number + "/" + this.selectedPlayer.Nose;
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
                else
                {
                    string faceSprite = "Tex/BodyParts/Noses/" + this.selectedPlayer.Nose;
                    Sprite spriteLoaded = (Sprite)Resources.Load(faceSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
            }
            else if (spriteRendered.transform.tag == "Body")
            {
                // Clothing paths end with TeamId, an underscore and the renderer's tag. For
                // example, a Body renderer for team ABC loads ABC_Body.
                string clothSprite;
                Sprite spriteLoaded;
                // Goalkeepers always use the Portero folder, whatever kit number the Blackboard
                // holds.
                if (this.selectedPlayer.GoalKeeper)
                {
                    clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/Portero/" + this.selectedPlayer.TeamId + "_" +
                    spriteRendered.transform.tag;
                    spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
                else
                {
                    // Cases 1 and 2 pick the 2a and 3a Equipacion folders. Case 0 and default
                    // build the same path.
                    switch (clothes)
                    {
                        case 0:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 1:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/2a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 2:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/3a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        default:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                    }
                }
            }
            else if (spriteRendered.transform.tag == "Shorts_Right")
            {
                string clothSprite;
                Sprite spriteLoaded;
                if (this.selectedPlayer.GoalKeeper)
                {
                    clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/Portero/" + this.selectedPlayer.TeamId + "_" +
                    spriteRendered.transform.tag;
                    spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
                else
                {
                    switch (clothes)
                    {
                        case 0:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 1:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/2a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 2:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/3a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        default:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                    }
                }
            }
            else if (spriteRendered.transform.tag == "Shorts_Left")
            {
                string clothSprite;
                Sprite spriteLoaded;
                if (this.selectedPlayer.GoalKeeper)
                {
                    clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/Portero/" + this.selectedPlayer.TeamId + "_" +
                    spriteRendered.transform.tag;
                    spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
                else
                {
                    switch (clothes)
                    {
                        case 0:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 1:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/2a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 2:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/3a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        default:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                    }
                }
            }
            else if (spriteRendered.transform.tag == "Foot_Left")
            {
                string clothSprite;
                Sprite spriteLoaded;
                if (this.selectedPlayer.GoalKeeper)
                {
                    clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/Portero/" + this.selectedPlayer.TeamId + "_" +
                    spriteRendered.transform.tag;
                    spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
                else
                {
                    switch (clothes)
                    {
                        case 0:
                            // Outfield feet load the single TeamId_Foot sprite, so both feet share
                            // it, while a goalkeeper's left foot uses its own tag.
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_Foot";
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 1:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/2a Equipacion/" + this.selectedPlayer.TeamId + "_Foot";
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 2:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/3a Equipacion/" + this.selectedPlayer.TeamId + "_Foot";
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        default:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_Foot";
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                    }
                }

            }
            else if (spriteRendered.transform.tag == "Foot")
            {
                string clothSprite;
                Sprite spriteLoaded;
                if (this.selectedPlayer.GoalKeeper)
                {
                    clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/Portero/" + this.selectedPlayer.TeamId + "_Foot";
                    spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
                else
                {
                    switch (clothes)
                    {
                        case 0:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_Foot";
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 1:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/2a Equipacion/" + this.selectedPlayer.TeamId + "_Foot";
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 2:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/3a Equipacion/" + this.selectedPlayer.TeamId + "_Foot";
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        default:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_Foot";
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                    }
                }
            }
            else if (spriteRendered.transform.tag == "Shoulder_Left")
            {
                string clothSprite;
                Sprite spriteLoaded;
                if (this.selectedPlayer.GoalKeeper)
                {
                    clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/Portero/" + this.selectedPlayer.TeamId + "_" +
                    spriteRendered.transform.tag;
                    spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
                else
                {
                    switch (clothes)
                    {
                        case 0:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 1:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/2a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 2:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/3a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        default:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                    }
                }
            }
            else if (spriteRendered.transform.tag == "Shoulder_Right")
            {
                string clothSprite;
                Sprite spriteLoaded;
                if (this.selectedPlayer.GoalKeeper)
                {
                    clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/Portero/" + this.selectedPlayer.TeamId + "_" +
                    spriteRendered.transform.tag;
                    spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                    spriteRendered.sprite = spriteLoaded;
                }
                else
                {
                    switch (clothes)
                    {
                        case 0:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 1:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/2a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        case 2:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/3a Equipacion/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                        default:
                            clothSprite = "Tex/Team/" + this.playersTeam + "/Cloth/" + this.selectedPlayer.TeamId + "_" +
                            spriteRendered.transform.tag;
                            spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                            spriteRendered.sprite = spriteLoaded;
                            break;
                    }
                }
            }
            else if (spriteRendered.transform.tag == "Arm_Left")
            {
                // SkinColor and the part value are joined with no separator before the tag folder
                // entry. For example, SkinColor A and Arm_Left 1 give
                // Tex/BodyParts/Skins/A1/Arm_Left.
                string clothSprite = "Tex/BodyParts/Skins/" + this.selectedPlayer.SkinColor + this.selectedPlayer.Arm_Left + "/" + spriteRendered.transform.tag;
                Sprite spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                spriteRendered.sprite = spriteLoaded;
            }
            else if (spriteRendered.transform.tag == "Arm_Right")
            {
                string clothSprite = "Tex/BodyParts/Skins/" + this.selectedPlayer.SkinColor + this.selectedPlayer.Arm_Right + "/" + spriteRendered.transform.tag;
                Sprite spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                spriteRendered.sprite = spriteLoaded;
            }
            else if (spriteRendered.transform.tag == "Hand_Left")
            {
                // Goalkeepers get Glove_Left from the same skin folder instead of a hand.
                string clothSprite = "Tex/BodyParts/Skins/" + this.selectedPlayer.SkinColor + this.selectedPlayer.Hand_Left + "/" + (this.selectedPlayer.GoalKeeper ? "Glove_Left" : spriteRendered.transform.tag);
                Sprite spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                spriteRendered.sprite = spriteLoaded;
            }
            else if (spriteRendered.transform.tag == "Hand_Right")
            {
                string clothSprite = "Tex/BodyParts/Skins/" + this.selectedPlayer.SkinColor + this.selectedPlayer.Hand_Right + "/" + (this.selectedPlayer.GoalKeeper ? "Glove_Right" : spriteRendered.transform.tag);
                Sprite spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                spriteRendered.sprite = spriteLoaded;
            }
            else if (spriteRendered.transform.tag == "Leg_Left")
            {
                string clothSprite = "Tex/BodyParts/Skins/" + this.selectedPlayer.SkinColor + this.selectedPlayer.Leg_Left + "/" + spriteRendered.transform.tag;
                Sprite spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                spriteRendered.sprite = spriteLoaded;

            }
            else if (spriteRendered.transform.tag == "Leg_Right")
            {
                string clothSprite = "Tex/BodyParts/Skins/" + this.selectedPlayer.SkinColor + this.selectedPlayer.Leg_Right + "/" + spriteRendered.transform.tag;
                Sprite spriteLoaded = (Sprite)Resources.Load(clothSprite, typeof(Sprite));
                spriteRendered.sprite = spriteLoaded;
            }
            else if (spriteRendered.transform.tag == "Shadow")
            {
                // Rebinds the shadow to this renderer and records its position.
                this.shadow = spriteRendered;
                this.originalShadowPoint = spriteRendered.transform.position;
            }
        }

        // Frees assets no longer referenced, such as sprites of a previously loaded player. The
        // call returns an operation that completes asynchronously.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Sets horizontal velocity from the input flag while keeping the vertical speed. For example,
    /// with speedVelocity 5 and left input, the velocity becomes (-5, vy). Moving left fires
    /// RunForward and moving right fires RunBackwards, each only from Idle or the opposite run
    /// clip.
    /// </summary>
    private void ActionRun()
    {
        int direction = 0;

        if (this.playerInputLeft)
        {
            direction = -1;

            if (this.playerState == PlayerStates.OnGround)
            {
                if (this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Idle"))
                {
                    this.playerGrabbedAnimator.SetTrigger("RunForward");
                }
                else if (this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run_Back"))
                {
                    this.playerGrabbedAnimator.SetTrigger("RunForward");
                }
            }

            // The Left and Right methods clear each other's flag, so normally only one of these
            // two blocks runs per step.
            this.playerGrabbedRigidbody.velocity = new Vector2(direction * this.speedVelocity, this.playerGrabbedRigidbody.velocity.y);
        }

        if (this.playerInputRight)
        {
            direction = 1;

            if (this.playerState == PlayerStates.OnGround)
            {
                if (this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Idle"))
                {
                    this.playerGrabbedAnimator.SetTrigger("RunBackwards");
                }
                else if (this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run"))
                {
                    this.playerGrabbedAnimator.SetTrigger("RunBackwards");
                }
            }

            this.playerGrabbedRigidbody.velocity = new Vector2(direction * this.speedVelocity, this.playerGrabbedRigidbody.velocity.y);
        }
    }

    /// <summary>
    /// Horizontal velocity is zeroed only while a run or dash clip is playing, so in other states,
    /// such as mid-jump, horizontal momentum is kept.
    /// </summary>
    private void ActionStopRunning()
    {
        if (this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run") || this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run_Back") || this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_dash") || this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_dash_Back"))
        {
            this.playerGrabbedAnimator.SetTrigger("StopRunning");
            this.playerGrabbedRigidbody.velocity = new Vector2(0, this.playerGrabbedRigidbody.velocity.y);
        }
    }

    /// <summary>
    /// Fires the Jump trigger and replaces the vertical velocity with jumpVelocity, keeping x, then
    /// clears the jump flag so the request is consumed once.
    /// </summary>
    private void ActionJump()
    {
        AnimatorStateInfo currentAnimation = this.playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0);
        if (!Animator.StringToHash("Base Layer.Playerstandar_Jump").Equals(currentAnimation) && !Animator.StringToHash("Base Layer.Playerstandar_Head_Shot").Equals(currentAnimation) && !Animator.StringToHash("Base Layer.Playerstandar_Tired").Equals(currentAnimation))
        {
            this.playerGrabbedAnimator.SetTrigger("Jump");
            this.playerGrabbedRigidbody.velocity = new Vector2(this.playerGrabbedRigidbody.velocity.x, this.jumpVelocity);
            this.Jump(false);
        }
    }

    /// <summary>
    /// Acts only if the jump flag is still set. Play starts the headshot clip at once without
    /// waiting for an animator transition. It can be reached from FixedUpdate or from
    /// JumpingStrategy in Update.
    /// </summary>
    private void ActionHeadShot()
    {
        if (this.playerInputJump)
        {
            this.playerGrabbedAnimator.Play("Base Layer.Playerstandar_Head_Shot");
            this.Jump(false);
        }
    }

    /// <summary>
    /// Kicks only from Idle or a run clip, which also stops a new kick from starting during one
    /// already playing. The flag is cleared only when the kick fires.
    /// </summary>
    private void ActionKick()
    {
            if (this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_Idle") || this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run") || this.stateInfo.nameHash == Animator.StringToHash("Base Layer.Playerstandar_run_Back"))
            {
                this.playerGrabbedAnimator.SetTrigger("Kick");
                this.Kick(false);
            }
    }

    /// <summary>
    /// Runs a full UpdatePlayerState and then adjusts gravity. While airborne it raises
    /// gravityScale from 1.5 to 2.0 once the body stops rising, and on landing over a Ground
    /// Collider it restores 1.5 and zeroes velocity.
    /// </summary>
    private void Play()
    {
        UpdatePlayerState();
        if (playerState == PlayerStates.Jumping)
        {
            if (IsBallVisible())
            {
                if (this.playerGrabbedAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Playerstandar_Head_Shot"))
                {
                    // This test enables headshots while the Head_Shot clip is playing.
                    this.headAndFootController.headshotAllowed = true;
                }
            }
            // For example, stored y 3.0, current y 2.8 and gravity 1.5 give 2.0. The exact float
            // comparisons hold because 1.5 and 2.0 are exactly representable. Any step that fails
            // the test stores the current position as the new reference.
            if (playerGrabbedRigidbody.transform.position.y > 0 && positionInTheJump.y > 0
                && playerGrabbedRigidbody.transform.position.y <= positionInTheJump.y && playerGrabbedRigidbody.gravityScale == 1.5f)
            {
                playerGrabbedRigidbody.gravityScale = 2.0f;
            }
            else
            {
                positionInTheJump = new Vector2(playerGrabbedRigidbody.transform.position.x, playerGrabbedRigidbody.transform.position.y);
            }
        }
        else if (playerState == PlayerStates.OnGround)
        {
            this.headAndFootController.headshotAllowed = false; 
            if (hit.collider != null)
            {
                // Restoring needs the raycast to have hit an object tagged Ground Collider, so
                // landing on other layer-8 objects keeps the raised gravity.
                if (this.hit.collider.tag == "Ground Collider")
                {
                    if (this.playerGrabbedRigidbody.gravityScale == 2.0f)
                    {
                        playerGrabbedRigidbody.velocity = new Vector2(0, 0);
                        playerGrabbedRigidbody.gravityScale = 1.5f;
                    }
                }
            }
        }

        GetDistances();


        // The trigger flag is dropped once the ball is to the right of the player or more than 1.3
        // units to its left, even while still overlapping.
        if (ballDistance.x > 0 && ballInsideTheTrigger)
        {
            ballInsideTheTrigger = false;
        }
        else if (ballDistance.x < -1.3f && ballInsideTheTrigger)
        {
            ballInsideTheTrigger = false;
        }
    }

    /// <summary>
    /// Switches both the ball and the player back to dynamic bodies so physics moves them again.
    /// </summary>
    public void RestorePhysicsNormalValues()
    {
        ballRigidbody.isKinematic = false;
        playerGrabbedRigidbody.isKinematic = false;
    }

    /// <summary>
    /// Depends on Start having cached the rigidbody, animator, transform and start position. It
    /// restores state OnGround, mass 50, zero velocity, the start position and the Idle clip.
    /// </summary>
    public void ResetPlayer()
    {
        if (playerState != PlayerStates.OnGround)
        {
            playerState = PlayerStates.OnGround;
        }

        if (playerGrabbedRigidbody.mass != 50)
        {
            playerGrabbedRigidbody.mass = 50;
        }

        
        playerGrabbedRigidbody.velocity = Vector3.zero;
        // Moves the transform directly rather than through the rigidbody, after the velocity is
        // zeroed so the body does not carry old motion from the new spot.
        myTransform.position = playerOriginalPosition;
        // StopPlayback leaves the animator's recorder playback mode. Play then jumps straight to
        // Idle.
        playerGrabbedAnimator.StopPlayback();
        playerGrabbedAnimator.Play("Base Layer.Playerstandar_Idle");
        if (playerGrabbedRigidbody.isKinematic)
        {
            playerGrabbedRigidbody.isKinematic = false;
        }
    }

    /// <summary>
    /// For example, ball at (4, 1) and player at (1, -1) give (3, 2): the ball is 3 units right and
    /// 2 units up.
    /// </summary>
    public void GetDistances()
    {
        ballDistance = new Vector2(ball.transform.position.x - myTransform.position.x, ball.transform.position.y - myTransform.position.y);
    }

    /// <summary>
    /// True only when the ball is more than 0.2 units to the left. For example, -0.5 gives true,
    /// while -0.1 or any rightward offset gives false.
    /// </summary>
    private bool IsBallVisible()
    {
        float tolerance = 0.2f;

        if (this.ballDistance.x < -tolerance)
        {
            return true;
        }

        return false;
    }

   
	/// <summary>
	/// Matches the other collider by GameObject name, so renaming the ball or wall objects stops
	/// these flags from being set.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider)
	{
		switch (collider.gameObject.name)
		{
		case "Ball":
			if (!ballInsideTheTrigger)
			{
				ballInsideTheTrigger = true;
			}
			break;
		case "Right Player Wall":
			if (!touchingTheRightWall)
			{
				touchingTheRightWall = true;
			}
			break;
		}
	}

	/// <summary>
	/// Reasserts both flags each physics step while overlapping, so ballInsideTheTrigger becomes
	/// true again after Play has cleared it.
	/// </summary>
	void OnTriggerStay2D(Collider2D collider)
	{
		switch (collider.gameObject.name)
		{
		case "Ball":
			if (!ballInsideTheTrigger)
			{
				ballInsideTheTrigger = true;
			}
			break;
		case "Right Player Wall":
			touchingTheRightWall = true;
			break;
		}
	}

	/// <summary>
	/// Leaving either trigger clears its flag, which lets OnGroundStrategy run right again after
	/// the wall.
	/// </summary>
	void OnTriggerExit2D(Collider2D collider)
	{
		switch (collider.gameObject.name)
		{
		case "Ball":
			if (ballInsideTheTrigger)
			{
				ballInsideTheTrigger = false;
			}
			break;
		case "Right Player Wall":
			if (touchingTheRightWall)
			{
				touchingTheRightWall = false;
			}
			break;
		}
	}

    /// <summary>
    /// The labels sit at fixed pixel rows 500 to 550, 275 pixels right of screen centre, so on
    /// short screens they can fall off the bottom. A new GUIStyle is built on every OnGUI call.
    /// </summary>
    void OnGUI()
    {
        if (activateOnGui)
        {
            // Print debug values
            int width = Screen.width;
            float labelStartingPoint = (width / 2f) + 275;
            GUIStyle debugText = new GUIStyle();
            debugText.fontStyle = FontStyle.Bold;

            GUI.Label(new Rect(labelStartingPoint, 500, 100, 100), string.Format("Stats"), debugText);
            GUI.Label(new Rect(labelStartingPoint, 525, 100, 100), string.Format("Player state:  " + playerState.ToString()), debugText);
            GUI.Label(new Rect(labelStartingPoint, 550, 100, 100), string.Format("Ball position:  " + ball.transform.localPosition.ToString()), debugText);
        }
    }

    /// <summary>
    /// Left(false) clears both directions, which is how the AI stops the player.
    /// </summary>
    public void Left(bool lefted)
    {
        this.playerInputLeft = lefted;
        this.playerInputRight = false;
    }

    public void Right(bool righted)
    {
        this.playerInputRight = righted;
        this.playerInputLeft = false;
    }

    /// <summary>
    /// The flag stays set until ActionKick or the airborne-kick path in FixedUpdate clears it.
    /// </summary>
    public void Kick(bool kicked)
    {
        this.playerInputKick = kicked;
    }

    /// <summary>
    /// Consumed by ActionJump or ActionHeadShot, which both reset it to false.
    /// </summary>
    public void Jump(bool jumped)
    {
        this.playerInputJump = jumped;
    }

    /// <summary>
    /// Returns true only for the OnGround and Jumping states.
    /// </summary>
    private bool TheUserCanMoveThePlayer()
    {
        return this.playerState == PlayerStates.OnGround || this.playerState == PlayerStates.Jumping;
    }
}
