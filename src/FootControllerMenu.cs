/*
 * Menu-scene version of the head and foot logic. Kicks and headers set the ball's velocity from
 * fixed forces, with no match state, online sync or stun counting. Awake stores the forces, the
 * tagged player and the ball's velocity at that moment. Kick direction follows the sign of the
 * player's ballDistance.x.
 */
using UnityEngine;

public class FootControllerMenu : MonoBehaviour {

	public GameObject ball;
	BallController ballController;
	public Vector2 kickForce;
	public Vector2 headshotForce;
	public bool headshotAllowed;
	PlayerControllerMenu userPlayer;
	/// <summary>
	/// Set when the ball enters the foot trigger and cleared when it leaves, so one pass through
	/// the trigger kicks once.
	/// </summary>
	bool ballInsideTheTriggerInTheFoot;
	/// <summary>
	/// Captured once in Awake, so headers use the ball's starting velocity, not its current one.
	/// </summary>
	Vector2 ballVelocity;
	
	bool canMakeTheKickSound = true;
	bool canMakeTheHeadbuttSound = true;
	int shotDirection = -1;
	
	private void Awake(){
		this.SetPlayerStats();
		this.CacheThePlayer();
		this.CacheTheBallVelocity();
	}
	void CacheTheBallVelocity(){
		this.ballVelocity = ball.GetComponent<Rigidbody2D>().velocity;
	}
	void CacheThePlayer(){
		if(GameObject.FindGameObjectWithTag("Player")!=null){
			this.userPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerMenu>();
		}
	}
	private void SetPlayerStats(){
		// Fixed forces replace any Inspector values.
		this.kickForce = new Vector2(35,30);
		this.headshotForce = new Vector2(10,20);
	}
	
	void Start () {
	}
	void Update () {
	}
	
	public void ActionBallShotWithVelocity(GameObject ball, Vector2 velocity){
		ball.GetComponent<Rigidbody2D>().velocity = velocity;
	}
	// Fix the shot force
	Vector2 NormalizeKickForce(Vector2 force, bool inFrontOf){
		if(inFrontOf){ // If it's the playerside
			if(Mathf.Abs(force.x) < Mathf.Abs(this.kickForce.x/2)){
				// Direction follows the side the ball is on relative to the player, inverted when
				// behind. Mathf.Sign returns 1 for zero.
				force.x = this.kickForce.x * Mathf.Sign(this.userPlayer.ballDistance.x);
			}
		}else{ // If it's NOT the playerside
			if(Mathf.Abs(force.x) < Mathf.Abs(this.kickForce.x/2)){
				force.x = this.kickForce.x * -1 * Mathf.Sign(this.userPlayer.ballDistance.x);
			}
		}
		if(force.y < this.kickForce.y/2){
			force.y = this.kickForce.y;
		}
		return force;
	}
	
	void ReenableSounds(){
		this.canMakeTheHeadbuttSound = true;
		this.canMakeTheKickSound = true;
	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		if(collision.gameObject.tag == "Ball"){
			if(this.gameObject.transform.tag == "Head"){
				if(this.headshotAllowed){
					// The header negates the stored velocity and scales each axis by
					// headshotForce. Example: stored (2,-1) with (10,20) gives (-20,20).
					this.ActionBallShotWithVelocity(collision.gameObject,new Vector2( -this.ballVelocity.x * this.headshotForce.x, -this.ballVelocity.y * headshotForce.y));
				}
			}
		}else if (collision.gameObject.tag == "Ground Collider"){
			if(this.gameObject.transform.tag == "Head"){
				// When the head hits Ground Collider, the player gets a horizontal velocity of -10
				// and keeps its vertical speed.
				this.userPlayer.GetComponent<Rigidbody2D>().velocity = new Vector2(-10f, this.userPlayer.GetComponent<Rigidbody2D>().velocity.y);	
			}
		}
	}
	void OnTriggerEnter2D(Collider2D collider){
		if(this.gameObject.transform.tag == "Foot"){
			if(gameObject.layer == 10){ // If it's the player layer
				if(collider.gameObject.tag == "Ball" && this.ballInsideTheTriggerInTheFoot == false){
					this.ballInsideTheTriggerInTheFoot = true;
					
					if (canMakeTheKickSound){
						Singleton<SoundManager>.Instance.playSfx("FX_KickBall", 0.75F);
						this.canMakeTheKickSound = false;
						this.Invoke("ReenableSounds",0.5F);
					}
					
					// With the ball on the negative side, the kick goes that way with kickForce.x
					// and rises by kickForce.y plus |ballDistance.y|. Example: ballDistance
					// (-0.5,1) gives (-35,31). Otherwise it is a fixed (35,60).
					if(Mathf.Sign(this.userPlayer.ballDistance.x) == -1){
						this.ActionBallShotWithVelocity(collider.gameObject,new Vector2(Mathf.Sign(userPlayer.ballDistance.x)*this.kickForce.x,Mathf.Abs(this.userPlayer.ballDistance.y)+ kickForce.y));
					}else{
						this.ActionBallShotWithVelocity(collider.gameObject,new Vector2(kickForce.x,kickForce.y*2));
					}
				}
			}
		}
	}
	void OnTriggerExit2D(Collider2D collider){
		if(this.gameObject.transform.tag == "Foot"){
			if(gameObject.layer == 10){ // If it's the player layer
				if(collider.gameObject.tag == "Ball" && this.ballInsideTheTriggerInTheFoot == true){
					this.ballInsideTheTriggerInTheFoot = false;
				}
			}
		}
	}
	
} // end class
