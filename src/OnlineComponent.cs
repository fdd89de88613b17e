/*
 * Carries player and ball actions for online games. Start removes the component in offline games;
 * otherwise it finds the "Ball"-tagged object and keeps its Rigidbody2D, which
 * ActionBallShotWithVelocity needs.
 */
using UnityEngine;

public class OnlineComponent : MonoBehaviour
{
    private GameObject ball;
    private Rigidbody2D ballRigidbody;

	// Use this for initialization
	void Start ()
    {
		if(Blackboard.Instance.gameType == Blackboard.GameType.Offline)
        {
			Destroy(this);
		}
        else
        {
			ball = GameObject.FindGameObjectWithTag("Ball");
			// A "Ball"-tagged object with a Rigidbody2D must exist when an online game starts.
			ballRigidbody = ball.GetComponent<Rigidbody2D>();
		}
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}



	public void ActionBallShotWithVelocity(Vector2 velocity)
    {
		// Replaces the ball's velocity directly instead of adding a force.
		ballRigidbody.velocity = velocity;
	}

	public void ActionStopDashing()
    {
	
	}

	public void ActionDash()
    {
	
	}

	public void ActionRunWithVelocity (Vector2 velocity)
    {
	
	}

	public void ActionStopRunning ()
    {
	
	}

	public void ActionJump()
    {
	
	}

	public void ActionHeadshot()
    {
	
	}

	public void ActionKick()
    {
	
	}

	public void ActionReadyToPowerUp()
    {
	
	}

	public void ActionStartThePowerUp()
    {
	
	}

	public void ActionPowerUp()
    {
	
	}

	public void ActionPowerUpEnds()
    {
	
	}

	public void ActionForbidThePowerUp()
    {
	
	}

	public void ActionStunTheUser()
    {
	
	}

	public void ActionStunStateEnded()
    {
	
	}
}
