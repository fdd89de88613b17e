/*
 * Handles a player's head or foot collider during a match: it sets the ball's velocity on headers
 * and kicks, counts body kicks toward stunning the CPU or the user player, and tracks ground
 * contact. Start finds the enemy, the player and the ball by tag and picks the shot direction from
 * the side. Update runs the cooldowns that gate body kicks. The trigger and collision callbacks
 * then act by this object's tag, Head or Foot, and its layer, 10 or 9. Every ball velocity change
 * goes through ActionBallShotWithVelocity, which also forwards it to OnlineComponent in online
 * games.
 */
using UnityEngine;

public class FootController : MonoBehaviour {

	public GameObject ball;
	BallController ballController;
	public Vector2 kickForce;
	public Vector2 headshotForce;
	public bool headshotAllowed;
	public GameManager.SidePositions playerPosition;
	/// <summary>
	/// +1 on the left side and -1 on the right, multiplying the horizontal kick and header force;
	/// it stays 0 if playerPosition is neither.
	/// </summary>
	int shotDirection;
	bool headshotPreviousState;
	AI cpuPlayer;
	PlayerController userPlayer;
	/// <summary>
	/// After a counted kick the timer is set to timeToKickTheCPU, and the flag is held false until
	/// the timer runs out.
	/// </summary>
	bool kickTheCPUIsAllowed = false; // adding timeout to kicks
	float timeToKickTheCPU = 0.1F;
	float kickTheCPUTimer;
	bool kickTheUserIsAllowed = false; // adding timeout to kicks
	float timeToKickTheUser = 0.1F;
	float kickTheUserTimer;
	
	OnlineComponent onlineComponent;
	public bool footOnGround; // if the foot isnt on the ground, you cant headshot
	/// <summary>
	/// Cleared when a sound plays and restored by ReenableSounds half a second later, so each sound
	/// plays at most once per 0.5 second window.
	/// </summary>
	bool canMakeTheKickSound = true;
	bool canMakeTheHeadbuttSound = true;
	
	private void Awake(){
		// In the menu scene the component removes itself. SetPlayerStats still runs, because
		// Destroy takes effect at the end of the frame.
		if(Application.loadedLevelName == "Menu Scene")
		{
			Destroy(this);
		}
		this.SetPlayerStats();
	}
	private void SetPlayerStats(){
		// Kick force comes from the shared Blackboard and replaces any Inspector value.
		// headshotForce keeps its Inspector value.
		this.kickForce = Singleton<Blackboard>.Instance.kick;
	}
	void Start () {
		// Each lookup is optional, so a scene without that tag leaves the reference null.
		if(GameObject.FindGameObjectWithTag("Enemy")!=null){
			this.cpuPlayer = GameObject.FindGameObjectWithTag("Enemy").GetComponent<AI>();
		}
		if(GameObject.FindGameObjectWithTag("Player")!=null){
			this.userPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		}
		this.onlineComponent = this.gameObject.GetComponent<OnlineComponent>();
		this.ball = GameObject.FindGameObjectWithTag("Ball");
		if(this.ball != null ){
			ballController = ball.GetComponent<BallController>();
		}
		
		if(playerPosition == GameManager.SidePositions.Right){
			shotDirection = -1;
		}else if( playerPosition == GameManager.SidePositions.Left){
			shotDirection =  1;
		}
	}
	void Update () {
		// Keeps headshotPreviousState equal to headshotAllowed from frame to frame.
		if (headshotAllowed != false && headshotPreviousState != true ){
			headshotPreviousState = headshotAllowed;
		}else if (headshotAllowed != true && headshotPreviousState != false ){
			headshotPreviousState = headshotAllowed;
		}
		
		// While the cooldown runs, kicks against the CPU stay disabled. Once it reaches zero they
		// are re-enabled only while the right player stands further right than the left player.
		// Example: at 60 fps a 0.1 second timer expires after about six frames.
		if (kickTheCPUTimer > 0) {
			kickTheCPUTimer -= Time.deltaTime;
			if (kickTheCPUIsAllowed){kickTheCPUIsAllowed = false;}
		} else {
			if (!kickTheCPUIsAllowed){
				if (GameManager.Instance.rightPlayer.transform.position.x > GameManager.Instance.leftPlayer.transform.position.x){
					kickTheCPUIsAllowed = true;
				}
			}
		}
		// Same cooldown and position rule for kicks against the user player.
		if (kickTheUserTimer > 0) {
			kickTheUserTimer -= Time.deltaTime;
			if (kickTheUserIsAllowed){kickTheUserIsAllowed = false;}
		} else {
			if (!kickTheUserIsAllowed){
				if (GameManager.Instance.rightPlayer.transform.position.x > GameManager.Instance.leftPlayer.transform.position.x){
					kickTheUserIsAllowed = true;
				}
			}
		}
	}
	
	void ReenableSounds()
	{
		this.canMakeTheHeadbuttSound = true;
		this.canMakeTheKickSound = true;
	}
		
	void OnCollisionEnter2D(Collision2D collision) {
		// Body contact only counts while the match is Playing or in SuddenDeath.
		if(collision.gameObject.tag == "Enemy" && (GameManager.Instance.matchState == GameManager.Match.Playing || GameManager.Instance.matchState == GameManager.Match.SuddenDeath)){ // If it's the CPU
			// If the player can kick, play the kick sound, and kick the CPU if he can be stunned.
			if(this.kickTheCPUIsAllowed){
				// Each allowed contact adds one kick and restarts the cooldown. Once the count
				// reaches kicksToStunTheCPU, the next allowed contact stuns instead. Example with
				// kicksToStunTheCPU 3: contacts one to three are counted and the fourth stuns.
				if(this.cpuPlayer.timesKickedTheCPU<this.cpuPlayer.kicksToStunTheCPU && this.cpuPlayer.playerState != AI.PlayerStates.Stunned){
					this.cpuPlayer.timesKickedTheCPU++;
					this.kickTheCPUTimer = this.timeToKickTheCPU;
					Singleton<SoundManager>.Instance.playSfx("FX_pelotazo");
				}else if (this.cpuPlayer.playerState != AI.PlayerStates.Stunned) {
					this.cpuPlayer.CPUStunned(true);
				}
				// The permission is used up even when the CPU is already stunned and nothing
				// happens.
				this.kickTheCPUIsAllowed = false;
			}
		}else if(collision.gameObject.tag == "Player" && (GameManager.Instance.matchState == GameManager.Match.Playing || GameManager.Instance.matchState == GameManager.Match.SuddenDeath)){ // If it's the User
			if(this.kickTheUserIsAllowed){
				// Same counting as for the CPU, but no sound is played.
				if(this.userPlayer.timesKickedTheUser<this.userPlayer.kicksToStunTheUser && this.userPlayer.playerState != PlayerController.PlayerStates.Stunned){
					this.userPlayer.timesKickedTheUser++;
					this.kickTheUserTimer = this.timeToKickTheUser;
				}else if (this.userPlayer.playerState != PlayerController.PlayerStates.Stunned) {
					this.userPlayer.UserStunned(true);
				}
				this.kickTheUserIsAllowed = false;
			}			
		}
	}
	
	/// <summary>
	/// Overwrites the ball's velocity rather than adding to it. In online games the same velocity
	/// is also sent through OnlineComponent.
	/// </summary>
	public void ActionBallShotWithVelocity(GameObject ball, Vector2 velocity){
		ball.GetComponent<Rigidbody2D>().velocity = velocity;
		if(Singleton<Blackboard>.Instance.gameType == Blackboard.GameType.Online){
			this.onlineComponent.ActionBallShotWithVelocity(velocity);
		}
	}
	public void ActionStunTheUser(){
		
	}
	
	// Fix the shot force
	Vector2 NormalizeKickForce(Vector2 force, bool inFrontOf){
		// Raises weak shots. If the horizontal part is under half of kickForce.x, it becomes the
		// full kickForce.x, positive on the left side when in front and negative when behind,
		// mirrored on the right. Example with kickForce (20,10), left, in front: (4,3) becomes
		// (20,10), since 4 < 10 and 3 < 5.
		if(inFrontOf){ // If it's the playerside
			if(Mathf.Abs(force.x) < Mathf.Abs(this.kickForce.x/2)){
				if(playerPosition == GameManager.SidePositions.Left){ // if it's the left position
					force.x = this.kickForce.x;
				}else if(playerPosition == GameManager.SidePositions.Right){ // if it's the right position
					force.x = -this.kickForce.x;
				}
			}
		}else{ // If it's NOT the playerside
			if(Mathf.Abs(force.x) < Mathf.Abs(this.kickForce.x/2)){
				if(playerPosition == GameManager.SidePositions.Left){ // if it's the left position
					force.x = -this.kickForce.x;
				}else if(playerPosition == GameManager.SidePositions.Right){ // if it's the right position
					force.x = this.kickForce.x;
				}
			}
		}
		// Vertical force is only raised, never lowered, so any downward or weak shot is lifted to
		// kickForce.y.
		if(force.y < this.kickForce.y/2){
			force.y = this.kickForce.y;
		}
		return force;
	}
	void OnTriggerEnter2D(Collider2D collider){
		// A header needs a head collider touching Ball or FakeBall while headshotAllowed is set.
		if(this.gameObject.transform.tag == "Head"){
			if(collider.gameObject.tag == "Ball" || collider.gameObject.tag == "FakeBall"){
				if(this.headshotAllowed){
					if(this.gameObject.transform.tag == "Head"){
						if(GameManager.Instance.matchState == GameManager.Match.Playing || GameManager.Instance.matchState == GameManager.Match.SuddenDeath){
							
							if(this.canMakeTheHeadbuttSound)
							{
								Singleton<SoundManager>.Instance.playSfx("FX_Head_impact", 0.5F);
								// The flag suppresses repeated header sounds for half a second.
								this.canMakeTheHeadbuttSound = false;
								this.Invoke("ReenableSounds", 0.5F);
							}
							// THIS BIT IS TO DIFFERENTIATE THE CPU FROM THE PLAYER BEING THE ONE WHO KICKED IT
							// THE IDEA FOR NOW IS THAT THE PLAYER WILL ALWAYS BE ON THE LEFT!
							if(this.gameObject.layer == 10){
								this.ballController.theBallWasKickedByTheUser = false;
							}
							// Header velocity ignores the ball's current motion: headshotForce.x
							// signed by shotDirection, and headshotForce.y as is.
							this.ActionBallShotWithVelocity(collider.gameObject,new Vector2(this.headshotForce.x * this.shotDirection,headshotForce.y));
						}
					}
					// headshotAllowed is used up on any ball contact, even outside play, so each
					// header needs it set again.
					this.headshotAllowed = false;
				}
			}
		}
		if(this.gameObject.transform.tag == "Foot"){
			if(gameObject.layer == 10){ // If it's the player layer
				if(collider.gameObject.tag == "Ball"){ // If an object touched the ball
					// Only the real Ball records who touched it and the user's distance to goal. A
					// FakeBall is still kicked below.
					this.ballController.lastObjectThatTouchedTheBall = gameObject;
					this.ballController.distanceToTheGoalWhereTheBallWasTouched = this.userPlayer.GetDistanceToTheGoal();
				}
				if(collider.gameObject.tag == "Ball" || collider.gameObject.tag == "FakeBall"){
					// Foot kicks also work in the PowerUp state, unlike headers and body kicks.
					if(GameManager.Instance.matchState == GameManager.Match.Playing || GameManager.Instance.matchState == GameManager.Match.SuddenDeath || GameManager.Instance.matchState == GameManager.Match.PowerUp){
						
						// Check if foot in front or behind of the ball
						if(this.userPlayer.ballDistance.x > 0.3f){ // In front of the ball
							if (canMakeTheKickSound){
								Singleton<SoundManager>.Instance.playSfx("FX_KickBall", 0.75F);
								this.canMakeTheKickSound = false;
								this.Invoke("ReenableSounds",0.5F);
							}
							this.ballController.theBallWasKickedByTheUser = true;
							// In front, the kick adds shotDirection*kickForce.x and kickForce.y to
							// the ball's current velocity, then NormalizeKickForce lifts weak
							// parts. Example: ball velocity (-5,0), left side, kickForce (20,10)
							// gives (15,10), which is kept. A ballDistance.x between -0.2 and 0.3
							// produces no kick.
							this.ActionBallShotWithVelocity(collider.gameObject, NormalizeKickForce(new Vector2(collider.gameObject.GetComponent<Rigidbody2D>().velocity.x + (shotDirection*this.kickForce.x),collider.gameObject.GetComponent<Rigidbody2D>().velocity.y + this.kickForce.y),true));
						}else if(this.userPlayer.ballDistance.x < -0.2f) { // Behind of the ball
							if (canMakeTheKickSound){
								Singleton<SoundManager>.Instance.playSfx("FX_KickBall", 0.75F);
								this.canMakeTheKickSound = false;
								this.Invoke("ReenableSounds",0.5F);
							}
							// Behind, the horizontal force is subtracted and the vertical force is
							// 2.5 times kickForce.y. With the same numbers: (-25,25).
							this.ActionBallShotWithVelocity(collider.gameObject, NormalizeKickForce(new Vector2(collider.gameObject.GetComponent<Rigidbody2D>().velocity.x - (shotDirection*this.kickForce.x),collider.gameObject.GetComponent<Rigidbody2D>().velocity.y + this.kickForce.y*2.5f),false));
						}
						
					} 
				}
			}else if(this.gameObject.layer == 9){ // If it's the cpu layer
				if(collider.gameObject.tag == "Ball"){ // If an object touched the ball
					this.ballController.lastObjectThatTouchedTheBall = gameObject;
					// CPU touches store -1 instead of a distance to goal.
					this.ballController.distanceToTheGoalWhereTheBallWasTouched = -1;
				}
				if(collider.gameObject.tag == "Ball" || collider.gameObject.tag == "FakeBall"){
					if(GameManager.Instance.matchState == GameManager.Match.Playing || GameManager.Instance.matchState == GameManager.Match.SuddenDeath || GameManager.Instance.matchState == GameManager.Match.PowerUp){
						
						// Check if foot in front or behind of the ball
						if(this.cpuPlayer.ballDistance.x > 0.3f){ // In front of the ball
							if (canMakeTheKickSound){
								Singleton<SoundManager>.Instance.playSfx("FX_KickBall", 0.75F);
								this.canMakeTheKickSound = false;
								this.Invoke("ReenableSounds",0.5F);
							}
							// CPU kicks use the same formulas with the AI's ballDistance, but they
							// never set theBallWasKickedByTheUser.
							this.ActionBallShotWithVelocity(collider.gameObject, NormalizeKickForce(new Vector2(collider.gameObject.GetComponent<Rigidbody2D>().velocity.x + (shotDirection*this.kickForce.x),collider.gameObject.GetComponent<Rigidbody2D>().velocity.y + this.kickForce.y),true));
						}else if(this.cpuPlayer.ballDistance.x < -0.2f) { // Behind of the ball
							if (canMakeTheKickSound){
								Singleton<SoundManager>.Instance.playSfx("FX_KickBall", 0.75F);
								this.canMakeTheKickSound = false;
								this.Invoke("ReenableSounds",0.5F);
							}
							this.ActionBallShotWithVelocity(collider.gameObject, NormalizeKickForce(new Vector2(collider.gameObject.GetComponent<Rigidbody2D>().velocity.x - (shotDirection*this.kickForce.x),collider.gameObject.GetComponent<Rigidbody2D>().velocity.y + this.kickForce.y*2.5f),false));
						}
					}
				}
			}
		}
	}
	
	void OnTriggerStay2D(Collider2D coll){
		// Set on every physics step while touching Floor or Goal Top and cleared on leaving either
		// one, so leaving one of two touched surfaces clears it.
		if (coll.gameObject.tag == "Floor" || coll.gameObject.tag == "Goal Top"){
			this.footOnGround = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D coll){
		if (coll.gameObject.tag == "Floor" || coll.gameObject.tag == "Goal Top"){
			this.footOnGround = false;
		}
	}
	
} // end class
