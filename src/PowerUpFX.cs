using UnityEngine;

/// <summary>
/// Base for power-up effects. Awake gathers the ball, players, particles and fade sprite that
/// subclasses use. The virtual hooks below are empty here, so an override does not need to call
/// base.
/// </summary>
public class PowerUpFX : MonoBehaviour 
{
    public enum Type
    {
        TypeA,
        TypeB,
        TypeC,
        TypeD
    }
    
    public enum Skin
    {
        SkinRock,
        SkinEase,
        SkinMulti,
        SkinStraight
    }
    /// <summary>
    /// Awake always leaves the state at Starting. Nothing in this class moves it on.
    /// </summary>
    protected enum PowerUpState
    {
        Starting,
        Running,
        Ending,
        Cancelled
    }
    /// <summary>
    /// Chosen once in Awake from this object's components. A sprite takes precedence over a
    /// particle system.
    /// </summary>
    protected enum KindOfParticles
    {
        MadeWithASprite,
        MadeWithParticles,
        MadeWithoutAnyOfThem
    };
    
    protected KindOfParticles kindOfParticles;

    protected PowerUpState powerUpState;
    /// <summary>
    /// Neither this field nor powerUpExecuted is assigned in this class.
    /// </summary>
    protected PowerUpState previousPowerUpState;
    /// <summary>
    /// The power up prefab is the ball with the animation and particles
    /// </summary>
    protected GameObject powerUpPrefab;
    /// <summary>
    /// The power up head transform is the one who check where the head is to instantiate to ball there
    /// </summary>
    protected Transform powerUpHeadTransform;

    /// references related with the ball
    protected GameObject ball;
    /// <summary>
    /// All ball references come from the object tagged "Ball" in Awake. Subclasses can rely on them
    /// being looked up before their own Start runs.
    /// </summary>
    protected SpriteRenderer ballSprite;
    protected Rigidbody2D ballRigidbody;
    protected Animator ballAnimator;
    protected ParticleSystem[] ballParticles;
    protected ParticleSystem ballParticleSystem;
    protected ParticleSystem ballPowerUpParticleSystem;
    protected BallController ballController;
    
    /// references related with the player
    protected GameObject playerUser;
    /// <summary>
    /// May stay null when no "Player" tagged object exists. Awake guards the lookups, so users of
    /// these fields must check for null too.
    /// </summary>
    protected Rigidbody2D playerUserRigidbody;
    protected PlayerController playerUserController;
    
    /// references related with the enemy
    protected GameObject playerEnemy;
    /// <summary>
    /// May stay null when no "Enemy" tagged object exists, for the same reason as the player
    /// fields.
    /// </summary>
    protected Rigidbody2D playerEnemyRigidbody;
    protected AI playerEnemyAI;
    
    /// <summary>
    /// Taken from this effect's own children in Awake, not from the player object. ResetTriggers
    /// needs it to be non-null.
    /// </summary>
    protected Animator playerAnimator;
    protected bool powerUpExecuted;
    
    /// <summary>
    /// Set to true when you want the PowerUp can be stoped. 
    /// </summary>
    public bool canStopThePowerUp;
    
    /// <summary>
    /// The time XXX is the time the power up will be showing.
    /// As we be able to change the time in the inspector of the prefabs you must set it.
    /// In the script "Gameplay/PowerUpEFX_A" instead of create this var set directly the value at the line 43 (private TimeCounter_A counter;). 
    /// EXAMPLE: "private TimeCounter_A counter".
    /// </summary>
    protected float timeCounter;
    
// VAR RELATED WITH POWERUPS THAT HAVE A SPRITE
    /// <summary>
    /// The power up sprite is the empty sprite in case the power up is done with a sprite. 
    /// </summary>
    protected SpriteRenderer powerUpSprite;

// VARS RELATED WITH POWERUPS THAT HAVE A PARTICLE SYSTEM
    protected ParticleSystem powerUpMainParticle;   
    /// <summary>
    /// Filled only when the effect is made with a sprite. It then holds every ParticleSystem under
    /// this object, including one on the object itself.
    /// </summary>
    protected ParticleSystem[] powerUpBackgroundParticles;  
    protected ParticleSystem[] powerUpParticles;

// VARS RELATED WITH THE MAIN PARTICLE OR SPRITE
    /// <summary>
    /// The start again is used in the power up A to restart the power up if the player pill it out again. 
    /// </summary>
    protected bool startAgain;
    
    /// <summary>
    /// The power up fade is the sprite related with the black background. Read next comment.
    ///  FOR EVERY POWER UP THE FADE EFECT IS DIFFERENT. ADD IN THE INSPECTOR THE SPRITE RENDERER OF THE CAMERA!!! 
    /// NEVER USE GetComponentInChildren in case it is related with camera components. 
    /// </summary>
    protected SpriteRenderer powerUpFade;
    
    /// <summary>
    /// The power up is active.
    /// If any problem arise when storming the player over the power up, just add a if condition to avoid these issue.
    /// without change a bit the next line.
    /// EXAMPLE: if (!powerUpIsActive)
    ///          {
    ///              PutThePowerUp();
    ///          }
    /// </summary>
    public bool powerUpIsActive;
    
    /// <summary>
    /// The player position is where the player's tag is, to be at the left or the right side.
    /// </summary>
    protected GameManager.SidePositions playerPosition;
    
    /// <summary>
    /// The power up name just serve to know wich one is powering up
    /// </summary>
    protected string powerUpName; 

    /// <summary>
    /// Used for any power up where the ball must trail a curve. You can change the direction 
    /// if you want to. Just look the PowerUpFX_G.cs for an example when you want to do it. 
    /// </summary>
    Vector3 curveInitPoint;
    /// <summary>
    /// The power up lines is a prefab to show in any part of the waypoints of any turn
    /// </summary>
    protected GameObject powerUpLines;

// VARS RELATED WITH MULTIBALLS
    /// <summary>
    /// With multiball indicates when the PowerUp must do a multiball burst. 
    /// </summary>
    public bool withMultiball;
    /// <summary>
    /// Contains all the velocities for any PowerUp
    /// </summary>
    public Vector2[] ballsVelocityArray;
    /// <summary>
    /// Set in the inspector the time to destroy the fake balls of a PowerUp. You can change freely.
    /// </summary>
    public float fakeBallsLifetime;
    /// <summary>
    /// Just a counter of time for any multiball related stuffs.
    /// </summary>
    protected float multiballTimeCounter;
    /// <summary>
    /// Launched balls indicates the number of the balls that had already been launched in an instance of time.
    /// </summary>
    protected uint launchedBalls;// use as counter by powerup type 2
    /// <summary>
    /// Time when the burst starts.
    /// </summary>
    public float timeWhenTheBurstStarts;
    /// <summary>
    /// Set the time elapsed time for any of the balls or fake balls to work fine.
    /// </summary>
    protected float burstElapsedTime;

// VARS RELATED WITH POSIBLE EFFECTS FOR THE MULTIBALLS
    protected ParticleSystem circleParticles;   
    protected ParticleSystem electricParticles; 
    protected ParticleSystem fireParticles;     
    protected ParticleSystem fireBlueParticles; 
    protected ParticleSystem fireYellowParticles;
    protected ParticleSystem bubbleParticles;
    protected ParticleSystem lineParticles; 
    protected ParticleSystem lineRedBlueParticles;
    protected ParticleSystem sandParticles; 
    protected ParticleSystem sandBlueParticles; 
    protected ParticleSystem smokePurpureParticles;
    protected ParticleSystem thunderParticles;
    protected ParticleSystem thunderRedParticles;
    protected ParticleSystem waterParticles;
    protected ParticleSystem iceParticles;
    protected ParticleSystem easeMBParticles;
    protected ParticleSystem easeMBLightBlueParticles;
    protected ParticleSystem backfootMBParticles;
    protected ParticleSystem crossbarMBParticles;
    protected ParticleSystem crossbar2MBParticles;
    protected ParticleSystem massiveThunderParticles;
    
    /// <summary>
    /// The time starting indicates the time it will lasting the power up before
    /// the animation is done. 
    /// </summary>
    protected float timeStarting = 1.9f;
    /// <summary>
    /// The time running indicates how many time during the power up is running.
    /// </summary>
    protected float timeRunning = 2f;
    /// <summary>
    /// The time ending indicates when the power up has been used in the court,
    /// how many time before the powerup stop.
    /// </summary>
    protected float timeEnding = 1f;
    /// <summary>
    /// This is the time between balls when are instantiated and it 
    /// must be maintained on two decimals. OTHERWISE THE BALLS WILL CHRASH. Example: 0.2f
    /// </summary>
    public float timeBetweenBalls = 0.2f;

    // Use this for initialization
    void Awake () 
    {
        startAgain = false;
        
        // A "Ball" tagged object must exist when this Awake runs. The following GetComponent calls
        // throw if it is missing.
        ball = GameObject.FindGameObjectWithTag("Ball");
        ballSprite = ball.GetComponent<SpriteRenderer>();
        ballAnimator = ball.GetComponent<Animator>();
        ballRigidbody = ball.GetComponent<Rigidbody2D>();
        // Includes particle systems on the ball itself as well as on its children.
        ballParticles = ball.GetComponentsInChildren<ParticleSystem>();
        ballController = ball.GetComponent<BallController>();
        
        playerUser = GameObject.FindGameObjectWithTag("Player");
        if (playerUser != null)
        {
            playerUserRigidbody = playerUser.GetComponent<Rigidbody2D>();
            playerUserController = playerUser.GetComponent<PlayerController>();
        }

        playerEnemy = GameObject.FindGameObjectWithTag("Enemy");
        if (playerEnemy != null)
        {
	        playerEnemyRigidbody = playerEnemy.GetComponent<Rigidbody2D>();
	        playerEnemyAI = playerEnemy.GetComponent<AI>();
        }

        // Searches this object first, then its children.
        playerAnimator = GetComponentInChildren<Animator>();
        
        // to do a search for the particle system of the ball.
        foreach (ParticleSystem ps in ballParticles)
        {
            // The checks are independent and do not break. One system can match both the tag and a
            // name. If two systems share a name, the later one in the list wins. Any name not
            // found leaves its field null.
            if (ps.tag == "Ball Particle System")
            {
                ballPowerUpParticleSystem = ps;
            }
            if (ps.name == "ParticleBall")
            {
                ballParticleSystem = ps;
            }
            if (ps.name == "ParticleCircle")
            {
                circleParticles = ps;
            }
            if (ps.name == "ParticleElectric")
            {
                electricParticles = ps;
            }
            if (ps.name == "ParticleFire")
            {
                fireParticles = ps;
            }
            if (ps.name == "ParticleFireBlue")
            {
                fireBlueParticles = ps;
            }
            if (ps.name == "ParticleFireYellow")
            {
                fireYellowParticles = ps;
            }
            if (ps.name == "ParticleLine")
            {
                lineParticles = ps;
            }   
            if (ps.name == "ParticleLineRedBlue")
            {
                lineRedBlueParticles = ps;
            }   
            if (ps.name == "ParticleSand")
            {
                sandParticles = ps;
            }   
            if (ps.name == "ParticleSandBlue")
            {
                sandBlueParticles = ps;
            }   
            if (ps.name == "ParticleSmokePurpure")
            {
                smokePurpureParticles = ps;
            }   
            if (ps.name == "ParticleThunder")
            {
                thunderParticles = ps;
            }   
            if (ps.name == "ParticleThunderRed")
            {
                thunderRedParticles = ps;
            }   
            if (ps.name == "ParticleWater")
            {
                waterParticles = ps;
            }   
            if (ps.name == "ParticleIce")
            {
                iceParticles = ps;
            }   
            if (ps.name == "ParticleBubble")
            {
                bubbleParticles = ps;
            }   
            if (ps.name == "ParticleEase_MB")
            {
                easeMBParticles = ps;
            }
            if (ps.name == "ParticleEase_MB_LightBlue")
            {
                easeMBLightBlueParticles = ps;
            }
            if (ps.name == "ParticleBackFoot_MB")
            {
                backfootMBParticles = ps;
            }
            if (ps.name == "ParticleCrossbar_MB")
            {
                crossbarMBParticles = ps;
            }
            if (ps.name == "ParticleCrossbar2_MB")
            {
                crossbar2MBParticles = ps;
            }
        }

        // The "ParticleMassiveThunder" object must exist and be active at Awake, because
        // GameObject.Find skips inactive objects and a null result throws here.
        massiveThunderParticles = GameObject.Find("ParticleMassiveThunder").GetComponent<ParticleSystem>();

        // Every instance of this effect makes its own copy of the lines prefab. It starts hidden,
        // and subclasses show it when needed.
        powerUpLines = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Plane_fx")) as GameObject;
        powerUpLines.SetActive(false);
        // Sorting order 1 draws the lines above sprites left at the default order 0 in the same
        // sorting layer.
        powerUpLines.GetComponent<Renderer>().sortingOrder = 1;

        // The search includes this object itself, so a SpriteRenderer on the root also marks the
        // effect as sprite-based.
        powerUpSprite = gameObject.GetComponentInChildren<SpriteRenderer>();
        if (powerUpSprite != null)
        {
            // The sprite starts hidden, so the effect shows nothing until a subclass enables it.
            powerUpSprite.enabled = false;
            kindOfParticles = KindOfParticles.MadeWithASprite;
            powerUpBackgroundParticles = gameObject.GetComponentsInChildren<ParticleSystem>();
        }
        else
        {
            // Only the root object is checked here, unlike the sprite search above.
            powerUpMainParticle = gameObject.GetComponent<ParticleSystem>();
            if (powerUpMainParticle != null)
            {
                kindOfParticles = KindOfParticles.MadeWithParticles;
            }
            else
            {
                kindOfParticles = KindOfParticles.MadeWithoutAnyOfThem;
            }
        }
        // The fade sprite is searched in the main camera and its children.
        powerUpFade = Camera.main.GetComponentInChildren<SpriteRenderer>();

        // When the program starts the first power up that must come must be the Starting power up.
        powerUpState = PowerUpState.Starting;

    }

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update () 
    {
	
    }

    /// <summary>
    /// Clears every trigger a previous power-up may have set. Without this, a stale queued trigger
    /// can fire instead of the animation the new power-up requests. Add any new trigger name used
    /// by power-ups here.
    /// </summary>
    protected void ResetTriggers()
    {
        // WARNING!!
        // Sometimes it takes place that the player has an assigned specific animation due a previous power up
        // such as dash, dashback, changedirection, etc... but in case a new power up comes at the same time,
        // as it could maintain the previous trigger as active, it may take place that you don't retrieve
        // the others animation wished to. It's working as the animation machine was trying to set off the previous animation.
        // This script, based in the animations that could take place by these power ups,
        // just avoid to maintain any animation active, giving the clearly turn to the new animation.
        playerAnimator.ResetTrigger("RunBackwards");
        playerAnimator.ResetTrigger("StopRunning");
        playerAnimator.ResetTrigger("Jump");
        playerAnimator.ResetTrigger("StopJumping");
        playerAnimator.ResetTrigger("ReturnToNormal");
        playerAnimator.ResetTrigger("RunForward");
        playerAnimator.ResetTrigger("Kick");
        playerAnimator.ResetTrigger("Dash");
        playerAnimator.ResetTrigger("DashBack");
        playerAnimator.ResetTrigger("HeadButt");
        playerAnimator.ResetTrigger("ChangeDirection");
    }
    /// <summary>
    /// When you call the boosterFX from the script PowerUpShooting it 
    /// could be that this power up was before another power up such as 
    /// the spinning, backspin, curve, etc...
    /// In this function what it does it only to restabilish the ball to the previous
    /// form and after that just call for the next power up.
    /// </summary>
    public virtual void PlayThePreviousEffects()
    {

    }
    
    /// <summary>
    /// The function checks what power is now in used by the ball,
    /// and if it is special one takes place an action,
    /// for example to know what they have to stop to 
    /// restabilish the ball.
    /// 
    /// </summary>
    public virtual void StopThePreviousEffects()
    {

    }
    
    /// <summary>
    /// Actually it just checks what is the next powerup and active it
    /// in all the scripts. 
    /// </summary>
    public virtual void NextState()
    {
        
    }
    
    /// <summary>
    /// Calls while the power up is on its starting state. 
    /// </summary>
    public virtual void PowerUpIsStarting()
    {

    }
    
    /// <summary>
    /// Calls while the power up is on its running state 
    /// </summary>
    public virtual void PowerUpIsRunning()
    {

    }
    
    /// <summary>
    /// Calls while the power up is on its ending state 
    /// </summary>
    public virtual void PowerUpIsEnding()
    {

    }

    /// <summary>
    /// Configures the power up depending of the player who has earned it.
    /// This is not used in single player mode so in case you want to be
    /// take into account when you develop a multiplayer one, just use
    /// the parameters given for the function.
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="position"></param>
    /// <param name="name"></param>
    /// <param name="powerUpPrefab"></param>
    /// <param name="powerUpPosition"></param>
    public virtual void ConfigureThePowerUp(GameObject parent, GameManager.SidePositions position, string name, GameObject powerUpPrefab, Vector3 powerUpPosition)
    {

    }
    
    /// <summary>
    /// Sets the position of the power up waiting in the opponent zone. 
    /// </summary>
    /// <param name="position"></param>
    public virtual void SetPowerUpPosition(GameManager.SidePositions position)
    {
        
    }
    
    /// <summary>
    /// Starts the power up with all the resetTrigger functions
    /// </summary>
    public virtual void StartThePowerUp()
    {

    }
    
    /// <summary>
    /// Executes the power up depending on the user who has gotten it.
    /// It allows the inputs and add the particle system to the ball. 
    /// </summary>
    /// <param name="position"></param>
    public virtual void ExecuteThePowerUp(GameManager.SidePositions position)
    {
        
    }
    
    /// <summary>
    /// Turns the power up off cleaning all the variables for a future power up.
    /// </summary>
    public virtual void TurnThePowerUpOff()
    {

    }
    
    /// <summary>
    /// Cancels the power up fx due a powerup has been stopped by other powerup
    /// </summary>
    public virtual void CancelThePowerUpFX()
    {
        
    }
}
