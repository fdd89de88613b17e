/*
 * Runs a ball on the menu screen. Init caches the transform, rigidbody and shadow, puts the ball
 * back at its start and turns on per-frame work. While started, each Update casts a ray down to
 * place and scale the shadow, then returns the ball to its start if it leaves a fixed box.
 * Deactivate stops this and makes the body kinematic.
 */
using UnityEngine;

public class BallControllerMenu : MonoBehaviour {

	public SpriteRenderer		shadow;
	
	private Vector2				originalShadowPoint;
	private RaycastHit2D		hit;
	private Transform 			myTransform;	
	private Vector3 			originalPosition;
	private Rigidbody2D 		ballRigidbody;
	private SpriteRenderer 		ballSprite;
	/// <summary>
	/// Gates Update; Init sets it after caching the references that Update uses, and Deactivate
	/// clears it.
	/// </summary>
	private bool 				started;
	
	public void Init()
	{		
		CacheBallStuff();
		
		ResetBall();
		
		started = true;
	}
	
	public void Deactivate()
	{
		started = false;
		
		myTransform.position = originalPosition;

		ballRigidbody.isKinematic = true;
		ballRigidbody.fixedAngle = false;
		ballRigidbody.angularDrag = 0f;
		ballRigidbody.angularVelocity = 0f;
		ballRigidbody.velocity = Vector2.zero ;
		
		shadow.gameObject.SetActive(false);
	}
	
	void Start () {
		
	}
	
	void Update () {
		
		if(started)
		{
			DrawBallShadow();
			
			CheckIfTheBallIsInsideTheCollider();
		}
	}
	
	private void CacheBallStuff()
	{
		myTransform = gameObject.transform;
		// ResetBall and Deactivate move the ball back to this point.
		originalPosition = myTransform.position;
		
		ballRigidbody = gameObject.GetComponent<Rigidbody2D>();
		
		shadow.gameObject.SetActive(true);
		originalShadowPoint = shadow.transform.position;
	}
	

	
	private void DrawBallShadow()
	{
		hit = Physics2D.Raycast (new Vector2(myTransform.position.x, myTransform.position.y), -Vector2.up, 20.0f, 256);
		
		Debug.DrawRay(new Vector2(myTransform.position.x, myTransform.position.y), -Vector2.up*20);
		
		
		// Height of the ball above the point the downward ray hit.
		float distance = gameObject.transform.position.y - hit.point.y;
		
		
		
		// The scale step is half the height times 0.05 per frame. At height 2 the shadow shrinks
		// by 0.05 each frame while its x scale is above 0.5. At height 0.4 it grows by 0.01 each
		// frame until x reaches 0.5.
		if(distance >0.6f)
		{
			if(shadow.transform.localScale.x > 0.5)
				shadow.transform.localScale = new Vector3(
					shadow.transform.localScale.x - (((distance ) - (distance / 2))*0.05f),
					shadow.transform.localScale.y - (((distance ) - (distance / 2))*0.05f),
					shadow.transform.localScale.z - (((distance ) - (distance / 2))*0.05f) );				
		}
		else if(distance >0)
		{
			if(shadow.transform.localScale.x < 0.5f)
				shadow.transform.localScale = new Vector3(
					shadow.transform.localScale.x + (((distance ) - (distance / 2))*0.05f),
					shadow.transform.localScale.y + (((distance ) - (distance / 2))*0.05f),
					shadow.transform.localScale.z + (((distance ) - (distance / 2))*0.05f) );							
		}
		
		// The shadow takes the ball's x and z and the height of the hit point.
		shadow.transform.position = new Vector3(gameObject.transform.position.x, hit.point.y, gameObject.transform.position.z);
		
	}
	
	private void CheckIfTheBallIsInsideTheCollider()
	{
		if(TheBallHasGoneBeyondTheLimits())
			ResetBall();	
	}
	
	private bool TheBallHasGoneBeyondTheLimits()
	{
		// The bounds are checked in local space, so they move with the parent.
		return 	transform.localPosition.x < -34f ||
				transform.localPosition.x > -2.5f ||
				transform.localPosition.y < -7 ||
				transform.localPosition.y > 10f;
	}
	
	public void ResetBall()
	{		
		myTransform.position = originalPosition;
				
		// Unlike Deactivate, this leaves the body dynamic, so the ball falls from its start again.
		ballRigidbody.isKinematic = false;
		ballRigidbody.fixedAngle = false;
		ballRigidbody.angularDrag = 0f;
		ballRigidbody.angularVelocity = 0f;
		ballRigidbody.velocity = Vector2.zero ;	
	}
	
	void OnCollisionEnter2D(Collision2D collision) 
	{ 
		switch(collision.gameObject.name)
		{
				
			case "Player_Standar_Foot_Right":
				Singleton<SoundManager>.Instance.playSfx ("FX_KickBall"); // Play a sound for the kick
			break;		
		}
	}
	
	void  OnTriggerEnter2D ( Collider2D  collider  ){
		switch(collider.gameObject.name)
		{
		case "Right Ball Wall":
			// Replaces the velocity instead of adding to it, so every entry launches the ball at
			// the same speed, 10 left and 30 up.
			ballRigidbody.velocity = new UnityEngine.Vector2(-10,30);
			break;
		}
	}
}
