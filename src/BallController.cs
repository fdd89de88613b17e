/*
 * Drives a 2D ball's per-frame behaviour. Start finds its child sprites and particle systems once.
 * Each Update then reacts to the match state, casts a ray down to the ground, moves and resizes
 * the shadow, applies the visuals of the current BallState and times out fake balls. Other scripts
 * set ballState and the touch flags and call ResetBall. UpdateBallState turns the state into
 * enabled sprites, tint and playing particles, and its fallback branch undoes them when the state
 * returns to Normal. Most later methods use the references found in Start without null checks, so
 * Start must have run first.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
	public bool activateOnGUI;
	public GameObject lastObjectThatTouchedTheBall;	
	public bool theBallWasKickedByTheUser;
	public bool userPlayerIsTouchingTheBall;
	public bool cpuPlayerIsTouchingTheBall;
	public float distanceToTheGoalWhereTheBallWasTouched = float.MinValue;	
	public AnimationCurve sineCurve;
	public AnimationCurve triangularCurve;
	/// <summary>
	/// Read every frame by UpdateBallState and DrawBallShadow; set back to Normal by ResetBall and
	/// when the match ends.
	/// </summary>
	public BallState ballState;
	
	public bool theBallIsFake;
	/// <summary>
	/// Counted up by frame time in ManageFakeBalls; the fake ball destroys itself once it reaches
	/// maxTimeTheFakeBallIsInTheGame.
	/// </summary>
	public float timeTheFakeBallIsInTheGame;
	public float maxTimeTheFakeBallIsInTheGame;

	private SpriteRenderer shadow;
	private ParticleSystem shadowIce;
	/// <summary>
	/// Captured in Start; its y is the fixed ground height at which both shadows are drawn from
	/// then on.
	/// </summary>
	private Vector2 originalShadowPoint;
	/// <summary>
	/// Result of the downward ray cast in Update, consumed by DrawBallShadow in the same frame.
	/// </summary>
	private RaycastHit2D hit;
	private Transform myTransform;
	private Vector3 originalPosition;
	private Rigidbody2D ballRigidbody;
	private SpriteRenderer ballSprite;

	private Transform rightGoalTransform;
	private Transform leftGoalTransform;

	private ParticleSystem poisonParticles;
	private ParticleSystem poisonYellowParticles;
	/// <summary>
	/// Seconds the current poison cycle has run; reset to zero when it reaches maxTimePoisoning or
	/// when the ball leaves the Poison state.
	/// </summary>
	public float timePoisoning;
	public float maxTimePoisoning = 2.0f;

	private SpriteRenderer rockBall;
	private SpriteRenderer rockBallBlue;
	
	public SpriteRenderer redWhiteBall;

	private SpriteRenderer iceBall;
	private ParticleSystem iceParticles;

	private ParticleSystem electricParticles;
	
	private ParticleSystem bubbleParticles;
	private ParticleSystem sandParticles;
	private ParticleSystem sandBlueParticles;

	private ParticleSystem easeMBParticles;
	private ParticleSystem easeMBLightBlueParticles;

	private ParticleSystem backfootMBParticles;

	private ParticleSystem fireParticles;	
	
	private ParticleSystem fireBlueParticles;	
	
	private ParticleSystem fireYellowParticles;	
	
	private ParticleSystem thunderParticles;
	private ParticleSystem thunderRedParticles;	
	
	private ParticleSystem powerUpParticles;
	
	protected ParticleSystem lineParticles;	
	
	protected ParticleSystem lineRedBlueParticles;		
	
	protected ParticleSystem waterParticles;			

	void Start() 
	{
		// The shadow and main sprite are matched by tag, the overlay sprites by object name; if
		// several children match, the last one found wins.
		SpriteRenderer[] allRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();

		foreach(SpriteRenderer spriteRenderer in allRenderers)
		{	
			if(spriteRenderer.tag == "Shadow")
			{
				shadow = spriteRenderer;		
				originalShadowPoint = shadow.transform.position;
			}		

			if(spriteRenderer.tag == "Ball" || spriteRenderer.tag == "FakeBall")
			{
				ballSprite = spriteRenderer;
			}

			if(spriteRenderer.name == "RockBall")
				rockBall = spriteRenderer;

			if(spriteRenderer.name == "RockBallBlue")
				rockBallBlue = spriteRenderer;

			if(spriteRenderer.name == "RedWhiteBall")
			{
				redWhiteBall = spriteRenderer;
				redWhiteBall.enabled = false;
			}

			if(spriteRenderer.name == "IceBall")
				iceBall = spriteRenderer;
		}

		// Each effect system is stopped as soon as it is found, so the ball starts with no effects
		// and the state handlers play them on demand.
		ParticleSystem[] allParticles = gameObject.GetComponentsInChildren<ParticleSystem>();
		
		foreach(ParticleSystem particleSystem in allParticles)
		{	
			if(particleSystem.name == "ShadowIce")
			{
				shadowIce = particleSystem;
				shadowIce.Stop();
			}
			else if(particleSystem.name == "ParticleIce")
			{
				iceParticles = particleSystem;
				iceParticles.Stop();		
			}
			else if(particleSystem.name == "ParticleElectric")
			{
				electricParticles = particleSystem;
				electricParticles.Stop();
			}					
			else if(particleSystem.name == "ParticleBubble")
			{
				bubbleParticles = particleSystem;
				bubbleParticles.Stop();
			}
			else if(particleSystem.name == "ParticleSand")
			{
				sandParticles = particleSystem;
				sandParticles.Stop();
			}
			else if(particleSystem.name == "ParticleSandBlue")
			{
				sandBlueParticles = particleSystem;
				sandBlueParticles.Stop();
			}
			else if(particleSystem.name == "ParticleEase_MB")
			{
				easeMBParticles = particleSystem;
				easeMBParticles.Stop();
			}
			else if(particleSystem.name == "ParticleEase_MB_LightBlue")
			{
				easeMBLightBlueParticles = particleSystem;
				easeMBLightBlueParticles.Stop();
			}
			else if(particleSystem.name == "ParticleBackFoot_MB")
			{
				backfootMBParticles = particleSystem;
				backfootMBParticles.Stop();
			}
			else if(particleSystem.name == "ParticleFire")
			{
				fireParticles = particleSystem;
				fireParticles.Stop();
			}
			else if(particleSystem.name == "ParticleFireBlue")
			{
				fireBlueParticles = particleSystem;
				fireBlueParticles.Stop();
			}
			else if(particleSystem.name == "ParticleFireYellow")
			{
				fireYellowParticles = particleSystem;
				fireYellowParticles.Stop();
			}
			else if(particleSystem.name == "ParticleThunder")
			{
				thunderParticles = particleSystem;
				thunderParticles.Stop();
			}
			else if(particleSystem.name == "ParticleThunderRed")
			{
				thunderRedParticles = particleSystem;
				thunderRedParticles.Stop();
			}	
			else if(particleSystem.name == "ParticleSupershotStandar")
			{
				powerUpParticles = particleSystem;
				powerUpParticles.Stop();
			}
			else if(particleSystem.name == "ParticleLine")
			{
				lineParticles = particleSystem;
				lineParticles.Stop();
			}
			else if(particleSystem.name == "ParticleLineRedBlue")
			{
				lineRedBlueParticles = particleSystem;
				lineRedBlueParticles.Stop();
			}
			else if(particleSystem.name == "ParticleWater")
			{
				waterParticles = particleSystem;
				waterParticles.Stop();
			}										
		}

		// A ball tagged FakeBall needs easeMBParticles and ballSprite to have been found above.
		// Changing sharedMaterial alters the physics material asset itself, so every collider
		// sharing it also gets bounciness 1.
		if(gameObject.tag == "FakeBall")
		{
			gameObject.GetComponent<Collider2D>().sharedMaterial.bounciness = 1.0f;
			easeMBParticles.Play();
			ballSprite.color = Color.yellow;
		}

		ParticleSystem[] allPoisonParticles = gameObject.GetComponentsInChildren<ParticleSystem>();
		
		foreach(ParticleSystem poisonSystem in allPoisonParticles)
		{			
			if(poisonSystem.name == "ParticlePoison")
			{
				poisonParticles = poisonSystem;
			}

			if(poisonSystem.name == "ParticlePoison")
			{
				poisonYellowParticles = poisonSystem;
			}
		}

		myTransform = gameObject.transform;
		// Spawn point that ResetBall returns the ball to.
		originalPosition = myTransform.position;
		ballRigidbody = gameObject.GetComponent<Rigidbody2D>();

		// Both goal objects must exist with these tags, or the .transform access throws;
		// GetGoalsDistance depends on them.
		rightGoalTransform = GameObject.FindGameObjectWithTag("Goal Right").transform;
		leftGoalTransform = GameObject.FindGameObjectWithTag("Goal Left").transform;

		// theBallIsFake is an inspector flag separate from the FakeBall tag; when set, the ball
		// starts Normal, visible, tinted yellow and driven by physics.
		if(theBallIsFake)
		{
			enabled = true;
			ballState = BallState.Normal;
			ballSprite.enabled = true;
			ballSprite.color = Color.yellow;
			ballRigidbody.isKinematic = false;
		}
	}

	void Update()
	{
		if(GameManager.Instance.matchState == GameManager.Match.Playing)
		{			
			// While both players press on the ball, its vertical speed is forced to 2 every frame
			// and its horizontal speed is kept, pushing it upward.
			if(userPlayerIsTouchingTheBall && cpuPlayerIsTouchingTheBall)
			{
				ballRigidbody.velocity = new Vector2 (ballRigidbody.velocity.x, 2.0f);;
			}
		}
		else if(GameManager.Instance.matchState == GameManager.Match.Goal)
		{
			// During a goal, the tint and these effects are cleared on every frame, not just once.
			if(ballSprite.color != Color.white)
			{
				ballSprite.color = Color.white;
			}

			StopAllParticles();
		}
		else if(GameManager.Instance.matchState == GameManager.Match.Ended)
		{
			// After the match ends, only the first frame with a non-Normal state resets it; later
			// frames skip this.
			if(ballState != BallState.Normal)
			{
				ballState = BallState.Normal;
				StopAllParticles();
			}
		}
				
		// Ray of length 10 straight down that only hits colliders on layer 8 (mask 1 << 8).
		// DrawBallShadow reads hit, so this must run before it. The DrawRay is only a shorter
		// 4-unit debug line.
		hit = Physics2D.Raycast(new Vector2(myTransform.position.x, myTransform.position.y), -Vector2.up, 10, (1 << 8));
		Debug.DrawRay(new Vector2(myTransform.position.x, myTransform.position.y), -Vector2.up * 4);

		DrawBallShadow();
		UpdateBallState();

		ManageFakeBalls();
	}	

	private void ManageFakeBalls()
	{
		if(theBallIsFake)
		{			
			// The check comes before the add, so the ball is destroyed on the first frame after
			// the total reaches the max. Example: a max of 3 seconds at 60 fps gives about 181
			// frames.
			if(timeTheFakeBallIsInTheGame < maxTimeTheFakeBallIsInTheGame)
			{
				timeTheFakeBallIsInTheGame += Time.deltaTime;
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}

	private void CheckIfTheBallIsInsideTheCollider()
	{
		// A position more than 6 units left or right of the origin, or below y = -2, counts as out
		// of play; the ball returns to its spawn point with no push.
		if(myTransform.position.x > 6.0f || myTransform.position.x < -6.0f || myTransform.position.y < -2.0f)
		{
			ResetBall(GoalController.GoalSides.None);
		}
	}
	
	private void UpdateBallState()
	{		
		// Runs first, so a ball just reset to Normal has its effects cleared by the fallback
		// branch in this same call.
		CheckIfTheBallIsInsideTheCollider();

		if(ballState == BallState.Poison)
		{
			// Both sides' power-up names decide which poison look applies; if neither name
			// matches, only the timer below runs.
			if(Singleton<Blackboard>.Instance.cpuPowerUpPrivateName == "MediumHeadPoison" || Singleton<Blackboard>.Instance.userPowerUpEntry["privateName"] == "MediumHeadPoison")
			{
				ballSprite.color = Color.green;	

				if(poisonParticles.isStopped)
				{
					poisonParticles.Play();
				}
			}
			else if(Singleton<Blackboard>.Instance.cpuPowerUpPrivateName == "PoisonYellow" || Singleton<Blackboard>.Instance.userPowerUpEntry["privateName"] == "PoisonYellow")
			{
				ballSprite.color = Color.yellow;		

				if(poisonYellowParticles.isStopped)
				{
					poisonYellowParticles.Play();
				}
			}
			
			// Expiry does not change the state. If the state is still Poison and the name still
			// matches, the next frame finds the particles stopped and plays them again.
			if(timePoisoning < maxTimePoisoning)
			{
				timePoisoning += Time.deltaTime;
			}
			else
			{
				timePoisoning = 0.0f;
				poisonParticles.Stop();
			}
		}
		else if(ballState == BallState.Rock)
		{
			if(!rockBall.enabled)
			{
				rockBall.enabled = true;
			}
		}
		else if(ballState == BallState.RockBlue)
		{
			if(!rockBallBlue.enabled)
			{
				rockBallBlue.enabled = true;
			}
		}
		else if(ballState == BallState.Ice)
		{
			// Testing the renderer makes these starts happen once, when the Ice state begins,
			// rather than every frame.
			if(!iceBall.enabled)
			{
				iceBall.enabled = true;

				iceParticles.Play();
				
				shadow.enabled = true;
				shadowIce.Play();
			}
		}
		else if(ballState == BallState.Electric)
		{
			if(electricParticles.isStopped)
			{
				electricParticles.Play();
			}
		}
		else if(ballState == BallState.Bubble)
		{
			if(bubbleParticles.isStopped)
			{
				bubbleParticles.Play();
			}
		}
		else if(ballState == BallState.Burn)
		{
			// Burn only tints the ball here.
			if(ballSprite.color != Color.yellow)
			{
				ballSprite.color = Color.yellow;		
			}
		}
		else
		{
			// Normal, Teleport and any other state without a branch land here. Each per-state
			// visual is undone, and each step is guarded so it only acts when something is still
			// on.
			if(timePoisoning != 0.0f)
			{
				timePoisoning = 0.0f;
			}

			// Power-up particles are left running while the match is in its PowerUp phase.
			if(GameManager.Instance.matchState != GameManager.Match.PowerUp)
			{
				if(powerUpParticles.isPlaying)
				{
					powerUpParticles.Stop();
				}
			}

			if(poisonParticles.isPlaying)
			{
				poisonParticles.Stop();
			}

			if(poisonYellowParticles.isPlaying)
			{
				poisonYellowParticles.Stop();
			}

			if(fireParticles.isPlaying)
			{
				fireParticles.Stop();
			}
			
			if(fireBlueParticles.isPlaying)
			{
				fireBlueParticles.Stop();
			}

			if(fireYellowParticles.isPlaying)
			{
				fireYellowParticles.Stop();
			}

			if(electricParticles.isPlaying)
			{
				electricParticles.Stop();
			}	

			// Fake balls keep their yellow tint.
			if(!theBallIsFake && ballSprite.color != Color.white)
			{
				ballSprite.color = Color.white;
			}
			
			if(rockBall.enabled)
			{
				rockBall.enabled = false;
			}			
			
			if(rockBallBlue.enabled)
			{
				rockBallBlue.enabled = false;
			}

			if(iceBall.enabled)
			{
				iceBall.enabled = false;

				iceParticles.Stop();
				
				shadowIce.Stop();
			}
		}
	}
	
	/// <summary>
	/// Stops the sand, bubble, poison, electric, ease, backfoot, line and water systems. Fire, ice
	/// and power-up effects are not covered; UpdateBallState's fallback branch clears them.
	/// </summary>
	public void StopAllParticles()
	{
		if(sandParticles.isPlaying)
		{
			sandParticles.Stop();
		}		
		
		if(sandBlueParticles.isPlaying)
		{
			sandBlueParticles.Stop();
		}
		
		if(bubbleParticles.isPlaying)
		{
			bubbleParticles.Stop();
		}
		
		if(poisonParticles.isPlaying)
		{
			poisonParticles.Stop();
		}
		
		if(poisonYellowParticles.isPlaying)
		{
			poisonYellowParticles.Stop();
		}

		if(electricParticles.isPlaying)
		{
			electricParticles.Stop();
		}
		
		if(easeMBParticles.isPlaying)
		{
			easeMBParticles.Stop();
		}
		
		if(easeMBLightBlueParticles.isPlaying)
		{
			easeMBLightBlueParticles.Stop();
		}
		
		if(backfootMBParticles.isPlaying)
		{
			backfootMBParticles.Stop();
		}
		
		if(lineParticles.isPlaying)
		{
			lineParticles.Stop();
		}		
		
		if(lineRedBlueParticles.isPlaying)
		{
			lineRedBlueParticles.Stop();
		}
		
		if(waterParticles.isPlaying)
		{
			waterParticles.Stop();
		}
	}

	private void DrawBallShadow()
	{
		// Height above the ground point that this frame's ray found.
		float ballDistanceToTheGround = gameObject.transform.position.y - hit.point.y;

		// In the Ice state, the ice shadow follows the ball instead and the regular shadow is
		// neither moved nor rescaled.
		if(ballState == BallState.Ice)
		{
			shadowIce.transform.position = new Vector3(gameObject.transform.position.x, originalShadowPoint.y, gameObject.transform.position.z);
		}
		else
		{
			if(shadowIce.isPlaying)
			{
				shadowIce.Stop();
			}

			// Each frame the scale changes by (height − height/2) × 0.05, that is height × 0.025.
			// At 1.0 units up it shrinks by 0.025 while x scale is above 0.5; at 0.4 up it grows
			// by 0.01 while below 0.5. The limit is tested before the step, so the scale can end
			// slightly past 0.5.
			if(ballDistanceToTheGround > 0.6f)
			{
				if(shadow.transform.localScale.x > 0.5)
				{
					shadow.transform.localScale = new Vector3(shadow.transform.localScale.x - (ballDistanceToTheGround - ballDistanceToTheGround / 2) * 0.05f, shadow.transform.localScale.y - (ballDistanceToTheGround - ballDistanceToTheGround / 2) * 0.05f, shadow.transform.localScale.z - (ballDistanceToTheGround - ballDistanceToTheGround / 2) * 0.05f);
				}
			}
			else if(ballDistanceToTheGround > 0.0f)
			{
				if(shadow.transform.localScale.x < 0.5f)
				{
					shadow.transform.localScale = new Vector3(shadow.transform.localScale.x + (ballDistanceToTheGround - ballDistanceToTheGround / 2) * 0.05f, shadow.transform.localScale.y + (ballDistanceToTheGround - ballDistanceToTheGround / 2) * 0.05f, shadow.transform.localScale.z + (ballDistanceToTheGround - ballDistanceToTheGround / 2) * 0.05f);
				}
			}
			
			// The shadow tracks the ball horizontally but stays at the ground height recorded in
			// Start.
			shadow.transform.position = new Vector3(gameObject.transform.position.x, originalShadowPoint.y, gameObject.transform.position.z);
		}
	}
	
	public Vector2 GetGoalsDistance()
	{
		// Returns horizontal distances only: x is the distance to the left goal, y to the right
		// goal. A ball at x = 1 with goals at -5 and 5 gives (6, 4).
		return new Vector2(Mathf.Abs(gameObject.transform.position.x - leftGoalTransform.position.x), Mathf.Abs(gameObject.transform.position.x - rightGoalTransform.position.x));
	}

	public void ResetBall(GoalController.GoalSides goalSide)
	{
		// Both the transform and the rigidbody are moved so the jump holds for physics too; spin
		// and speed are cleared before any push is given.
		myTransform.position = originalPosition;
		ballRigidbody.MovePosition(originalPosition);
		ballRigidbody.isKinematic = false;
		ballRigidbody.fixedAngle = false;
		
		ballRigidbody.angularDrag = 0;
		ballRigidbody.angularVelocity = 0;
		ballRigidbody.velocity = Vector2.zero;
				
		// For the Left goal side the ball starts moving at +2 along x, for Right at -2; None
		// leaves it at rest.
		if(goalSide == GoalController.GoalSides.Left)
		{
			ballRigidbody.velocity = new Vector2(2.0f, 0.0f);
		}
		else if(goalSide == GoalController.GoalSides.Right)
		{
			ballRigidbody.velocity = new Vector2(-2.0f, 0.0f);
		}
		else if(goalSide == GoalController.GoalSides.None)
		{
			ballRigidbody.velocity = Vector2.zero;
		}
		
		// Normal makes the next UpdateBallState clear all state visuals.
		ballState = BallState.Normal;
	}
		
	public void userPlayerIsTouching(bool touching)
	{
		// Update combines this flag with the CPU flag to detect a shared touch.
		userPlayerIsTouchingTheBall = touching;
	}
		
	public void cpuPlayerIsTouching(bool touching)
	{
		cpuPlayerIsTouchingTheBall = touching;
	}
	
	void OnGUI()
	{
		if(activateOnGUI)
		{
			int width = Screen.width ; //现在的屏幕的预览宽度		
					
			// Centres a 200-pixel-wide column: at a screen width of 1280, posX is 540.
			float posX = width / 2f - 100;
			
			GUIStyle newStyle = new GUIStyle();
			newStyle.fontStyle = FontStyle.Bold;
			
			GUI.Label(new Rect(posX, 650, 200, 100), string.Format("Stats"), newStyle);
			GUI.Label(new Rect(posX, 670, 200, 100), string.Format("Ball position: " + transform.position));
			GUI.Label(new Rect(posX, 690, 200, 100), string.Format("Ball position: " + ballRigidbody.velocity));	
		}
	}

	void OnCollisionEnter2D (Collision2D collision)
	{		
		// The sound is chosen by the name of the object hit.
		if(collision.gameObject.name == "Goal Right Top" || collision.gameObject.name == "Goal Left Top")
		{		
			Singleton<SoundManager>.Instance.playSfx("FX_Palo");
		}
		else if (collision.gameObject.name == "Ground Collider")
		{			
			// The integer Range excludes its upper bound, so the sound suffix is 1 to 4.
			int rand = UnityEngine.Random.Range(1, 5);

			Singleton<SoundManager>.Instance.playSfx("FX_bouncing_ball_" + rand);
		}
	}

	/// <summary>
	/// Teleport has no branch in UpdateBallState, so it is handled there exactly like Normal.
	/// </summary>
	public enum BallState
	{
		Normal,
		Poison,
		Rock,
		RockBlue,
		Ice,
		Electric,
		Bubble,
		Burn,
		Teleport
	};	
}
