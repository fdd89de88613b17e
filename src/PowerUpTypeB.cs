/*
 * Drives a super-shot on the ball through the same timed Starting, Running and Ending phases that
 * FixedUpdate and NextState step through. Starting pins a sprite to the ball, pushes the owner off
 * their goal if needed, flickers the ball between sizes and colours, then grows and lifts it.
 * Running launches the ball at 15 units per second with low bounciness and keeps a spinning sprite
 * on it. Ending shrinks the ball back to scale 1 and restores bounciness. While a goal or game
 * over holds, cancellation replaces normal phase advancing.
 */
using UnityEngine;

public class PowerUpTypeB : PowerUpFX//PowerUpFX SuperShot
{
	/// <summary>
	/// Time gathered since the last flicker step.
	/// </summary>
	float rockBalltimer = 0f;
	/// <summary>
	/// Counts flicker steps in Starting. The count stops at 20, and the growth stage begins there.
	/// </summary>
	uint timesChanged = 0;

	private void Start()
	{
	}

	/// <summary>
	/// Effect methods run before NextState, as in the other variant.
	/// </summary>
	private void FixedUpdate()
	{
        if (powerUpState == PowerUpState.Starting) 
		{
			PlayThePreviousEffects ();
			PowerUpIsStarting ();
		} 
	    else if (powerUpState == PowerUpState.Running)
		{
			StopThePreviousEffects();

			PowerUpIsRunning ();
		} 
		else if(powerUpState == PowerUpState.Ending)
		{
			// During a goal the sprite's material is made fully transparent while Ending runs.
			if(GameManager.Instance.matchState == GameManager.Match.Goal)
			{
				if(powerUpSprite.gameObject.GetComponent<Renderer> ().material.color.a != 0f)
				{
					Color mColor = powerUpSprite.gameObject.GetComponent<Renderer> ().material.color;
					powerUpSprite.gameObject.GetComponent<Renderer> ().material.color = new Color (mColor.r, mColor.g, mColor.b, 0f);
				}
			}

			PowerUpIsEnding();
		}

		NextState ();
	}

	/// <summary>
	/// On a goal or game over, this step only cancels and does no counting. Cancel also sets
	/// timeCounter back to 0, so the Ending timer starts only after that state clears.
	/// </summary>
	public override void NextState()
	{
		if(GameManager.Instance.gameState == GameManager.Game.Over || GameManager.Instance.matchState == GameManager.Match.Goal)
		{
			CancelThePowerUpFX();
		}
		else
		{
			previousPowerUpState = powerUpState;
			if (powerUpState == PowerUpState.Starting) 
			{
				if (timeCounter < timeStarting) {
					timeCounter += Time.deltaTime;
				} else if (powerUpState != PowerUpState.Running) {
					timeCounter = 0;
					powerUpState = PowerUpState.Running;
				}
			} else if (powerUpState == PowerUpState.Running)
			{
				if (timeCounter < timeRunning) {
					timeCounter += Time.deltaTime;
				} else {
					timeCounter = 0;
					powerUpState = PowerUpState.Ending;
				}
			} else if (powerUpState == PowerUpState.Ending)
			{
				if (timeCounter < timeEnding) {
					timeCounter += Time.deltaTime;
				} else {
					// Releases the owner's slot without checking its current value, then destroys
					// the effect.
					if (transform.parent.tag == "Player") {
						GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ended;
					} else if (transform.parent.tag == "Enemy") {
						GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;
					}
					Destroy (gameObject);
				}
			}
		}
	}

	/// <summary>
	/// On the first Starting step the hidden sprite is shrunk to 0.15 of its scale, put on the ball
	/// and shown. An owner within 2 units of their goal is pushed 2 units away. A Right-side enemy
	/// at x = 8 moves to x = 10 and gets the ball placed at x = 9.
	/// </summary>
	public override void PowerUpIsStarting()
	{
		if (powerUpSprite.enabled == false)
        {
			powerUpSprite.transform.localScale *= 0.15f;
			powerUpSprite.transform.position = ball.transform.position;
			powerUpSprite.enabled = true;

			if (gameObject.transform.parent.tag == "Player") 
			{
				if (playerUserController.GetDistanceToTheGoal() < 2f) 
				{	
					int xSign = (playerUserController.playerPosition == GameManager.SidePositions.Right) ? 1 : -1;
					playerUser.transform.position += Vector3.right * 2 * xSign;
				}
			} 
			else if(gameObject.transform.parent.tag == "Enemy")
			{
				if (playerEnemyAI.GetDistanceToTheGoal() < 2f) 
				{
					int xSign = (playerEnemyAI.playerPosition == GameManager.SidePositions.Right) ? 1 : -1;
					playerEnemy.transform.position += Vector3.right * 2 * xSign;
					ball.transform.position = new Vector3 (playerEnemy.transform.position.x + Vector3.right.x * -xSign, ball.transform.position.y, ball.transform.position.z);
				}
			}
		} 
		else 
		{
			powerUpSprite.transform.position = ball.transform.position;
		}

		if (ballSprite.enabled == true) 
		{
			// A flicker step happens once more than 0.05 s has gathered. With a 0.02 s step that
			// is every fourth step, about 80 steps for all 20. Only steps 15 to 19 toggle the
			// look. Starting from scale 1, they give white 1.5, red 2.5, white 1.5, red 2.5, white
			// 1.5.
			if (rockBalltimer > 0.05f && timesChanged < 20) 
			{
				if (timesChanged >= 15) {
					if (ball.transform.localScale.x == 1.5f) {
						ballSprite.color = new Color (0.5f, 0f, 0f);
						powerUpSprite.color = ballSprite.color;
						ball.transform.localScale = Vector3.one * 2.5f;
						powerUpSprite.transform.localScale = Vector3.one * 0.45f;
					} else {
						ballSprite.color = Color.white;
						powerUpSprite.color = ballSprite.color;
						ball.transform.localScale = Vector3.one * 1.5f;
						powerUpSprite.transform.localScale = Vector3.one * 0.2f;
					}
				}
				timesChanged++;
				rockBalltimer = 0f;
			} 
			else 
			{
				rockBalltimer += Time.deltaTime;
			}

			// After the flicker, the ball grows 12 scale units per second and rises 3 units per
			// second. It drifts 0.5 units per second toward the opponent. The particles and the
			// sprite follow it until Starting ends.
			if (timesChanged == 20) 
			{
				ball.transform.localScale += Vector3.one * Time.deltaTime * 12f;
				powerUpSprite.transform.localScale += Vector3.one * Time.deltaTime * 2f;

				int xSign = 1;

                if (playerPosition == GameManager.SidePositions.Left) {
					xSign = 1;
				} else if (playerPosition == GameManager.SidePositions.Right) {
					xSign = -1;
				}

				ball.transform.position += Vector3.up * 3f * Time.deltaTime + xSign * Vector3.right * Time.deltaTime / 2f;

				foreach(ParticleSystem aParticle in ballParticles)
				{
					aParticle.transform.position = ball.transform.position;
				}

				powerUpSprite.transform.position = ball.transform.position;
			}
		}
	}

	/// <summary>
	/// Launches once. In sprite mode the effect slides 0.25 units per step toward the opponent.
	/// </summary>
	public override void PowerUpIsRunning()
	{
		if (powerUpExecuted == false) {
			ExecuteThePowerUp (playerPosition);
			powerUpExecuted = true;
		}

		if (kindOfParticles == KindOfParticles.MadeWithASprite) {
            if (playerPosition == GameManager.SidePositions.Left) {
				gameObject.transform.position += Vector3.right * 0.25f;
			} else if (playerPosition == GameManager.SidePositions.Right) {
				gameObject.transform.position -= Vector3.right * 0.25f;
			}
		}

		// On the first Running step the ball sprite is replaced by the power-up sprite. The
		// flicker counters are reset for any later Starting.
		if (ballSprite.enabled == true) {
			timesChanged = 0;
			ballSprite.enabled = false;
			powerUpSprite.enabled = true;
			rockBalltimer = 0f;
		}

        // The sprite follows the ball, offset 0.25 left for the Left side. It spins by a hundredth
        // of the ball's rotation angles, with the sign set by side.
        if (playerPosition == GameManager.SidePositions.Left) {
			powerUpSprite.transform.position = ball.transform.position + Vector3.left * 0.25f;
			powerUpSprite.transform.Rotate (ball.transform.rotation.eulerAngles/-100f);
		} else if (playerPosition == GameManager.SidePositions.Right) {
			powerUpSprite.transform.position = ball.transform.position;
			powerUpSprite.transform.Rotate (-ball.transform.rotation.eulerAngles/100f);
		}
	}

	/// <summary>
	/// Restores bounciness 0.88 on the shared physics material, which changes every collider that
	/// uses it, and shows the ball in white.
	/// </summary>
	public override void PowerUpIsEnding()
	{
		ball.GetComponent<Collider2D> ().sharedMaterial.bounciness = 0.88f;
		ballSprite.color = Color.white;
		ballSprite.enabled = true;

		// The scale bands alternate the sprite between red and white as the ball shrinks. Red is
		// used for (1.9, 2.2) and (1.3, 1.6], white for (1.6, 1.9] and (1.0, 1.3].
		if (ball.transform.localScale.x > 1.9f && ball.transform.localScale.x < 2.2f) {
			powerUpSprite.color = new Color (0.5f, 0f, 0f);
		} else if (ball.transform.localScale.x > 1.6f && ball.transform.localScale.x <= 1.9f) {
			powerUpSprite.color = Color.white;
		} else if (ball.transform.localScale.x > 1.3f && ball.transform.localScale.x <= 1.6f) {
			powerUpSprite.color = new Color (0.5f, 0f, 0f);
		} else if (ball.transform.localScale.x > 1.0f && ball.transform.localScale.x <= 1.3f) {
			powerUpSprite.color = Color.white;
		} 

        if (ballSprite.transform.localScale.x > 0.5f) {
			powerUpSprite.transform.localScale -= Vector3.one * Time.deltaTime * 0.75f;
		}

		// The ball shrinks 10 scale units per second and snaps to exactly 1 once it is no longer
		// above 1. The object is destroyed here only when the game is over.
		if(ball.transform.localScale.x > 1f)
		{
			ball.transform.localScale -= Vector3.one * Time.deltaTime * 10f;
			foreach (ParticleSystem singlePart in powerUpBackgroundParticles) {
				if (singlePart.isPlaying) {
					singlePart.Stop ();
				}
			}
		}
		else
		{
			ball.transform.localScale = Vector3.one;
			ballSprite.color = Color.white;

			if(GameManager.Instance.gameState == GameManager.Game.Over)
			{
				Destroy (gameObject);
			}
		}

		powerUpSprite.transform.position = ball.transform.position;
	}

	/// <summary>
	/// Runs every Starting step. It holds the ball, fades the lines in at 0.05 alpha per step,
	/// keeps the overlay at half alpha and marks the power-up active.
	/// </summary>
	public override void PlayThePreviousEffects()
	{
		ballRigidbody.velocity = Vector2.zero;
		if (ballPowerUpParticleSystem.isStopped)
			ballPowerUpParticleSystem.Play ();
		
		if (!powerUpLines.activeSelf) {
			powerUpLines.SetActive (true);
			powerUpLines.GetComponent<Renderer> ().material.color = new Color (powerUpLines.GetComponent<Renderer> ().material.color.r, powerUpLines.GetComponent<Renderer> ().material.color.g, powerUpLines.GetComponent<Renderer> ().material.color.b, 0);
		} else {
			if (powerUpLines.GetComponent<Renderer> ().material.color.a < 1)
				powerUpLines.GetComponent<Renderer> ().material.color = new Color (powerUpLines.GetComponent<Renderer> ().material.color.r, powerUpLines.GetComponent<Renderer> ().material.color.g, powerUpLines.GetComponent<Renderer> ().material.color.b, powerUpLines.GetComponent<Renderer> ().material.color.a + .05f);
		}

		if (powerUpFade.color.a != 0.5f) {
            powerUpFade.color = new Color (powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0.5f);
		}

		if(powerUpIsActive == false){
			powerUpIsActive = true;
		}
	}

	/// <summary>
	/// Runs every Running step. The lines fade out at 0.1 alpha per step and are then destroyed,
	/// and the overlay is hidden.
	/// </summary>
	public override void StopThePreviousEffects()
	{
		if (ballPowerUpParticleSystem.isPlaying)
			ballPowerUpParticleSystem.Stop ();
		
		if (powerUpLines != null) {
			if (powerUpLines.GetComponent<Renderer> ().material.color.a > 0) {
				powerUpLines.GetComponent<Renderer> ().material.color = new Color (powerUpLines.GetComponent<Renderer> ().material.color.r, powerUpLines.GetComponent<Renderer> ().material.color.g, powerUpLines.GetComponent<Renderer> ().material.color.b, powerUpLines.GetComponent<Renderer> ().material.color.a - 0.1f);
			} else {
				Destroy (powerUpLines);
			}
		} else {
			Destroy (powerUpLines);
		}

		if (powerUpFade.color.a != 0) {
            powerUpFade.color = new Color (powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0f);
		}

		if (kindOfParticles == KindOfParticles.MadeWithASprite && powerUpSprite.enabled == false) {
			powerUpSprite.enabled = true;
		}
	}

	/// <summary>
	/// Same setup as the other variant, but it sets Ending to 0.5 s and leaves the Running duration
	/// unchanged.
	/// </summary>
	public override void ConfigureThePowerUp(GameObject parent, GameManager.SidePositions position, string name, GameObject powerUpPrefab, Vector3 powerUpPosition)
	{
		powerUpName = name;

        playerAnimator = parent.GetComponentInChildren<Animator>(); playerAnimator.StopPlayback();
		ResetTriggers();
		playerAnimator.SetTrigger ("Supershot");

		timeEnding = 0.5f;

		playerPosition = position;

        if (playerPosition == GameManager.SidePositions.Left) {
			gameObject.transform.Rotate(0, 0, 0);
		} else if (playerPosition == GameManager.SidePositions.Right) {
			gameObject.transform.Rotate(0, 180, 0);
		}
		gameObject.transform.parent = parent.transform;
		gameObject.transform.position = powerUpPosition + Vector3.up * 1f;
	}

	public override void SetPowerUpPosition(GameManager.SidePositions position)
	{
	}

	public override void StartThePowerUp()
	{
		Singleton<SoundManager>.Instance.playSfx ("FX_Power_Load_PowerUp", 0.8f, false);
		Singleton<SoundManager>.Instance.playSfx("FX_Power_Voice_" + powerUpName);
		// Invoke finds the method by its string name, so renaming PlayPowerupSound stops this
		// delayed sound without any compile error.
		Invoke ("PlayPowerupSound", 1.5f);
		if (!gameObject.activeSelf) {
			gameObject.SetActive (true);
		}

		powerUpState = PowerUpState.Starting;
	}

	private void PlayPowerupSound()
	{
		Singleton<SoundManager>.Instance.playSfx("FX_Power_" + powerUpName);
	}

	/// <summary>
	/// Launches horizontally at 15, mirrored to −15 for the Right side, with bounciness 0.10 until
	/// Ending restores it. The owner's slot is released at launch, and that side's controller is
	/// made unstunnable.
	/// </summary>
	public override void ExecuteThePowerUp(GameManager.SidePositions position)
	{
        Vector2 initialVelocity = Vector2.zero;

        initialVelocity = new Vector2(15f, 0);

		ball.GetComponent<Collider2D> ().sharedMaterial.bounciness = 0.10f;

		if (playerPosition == GameManager.SidePositions.Right) {
			ballRigidbody.velocity = initialVelocity - Vector2.right * initialVelocity.x * 2;
		} else if (playerPosition == GameManager.SidePositions.Left) {
			ballRigidbody.velocity = initialVelocity;
		}

		if (gameObject.transform.parent.tag == "Player") 
		{
			GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ended;
			GameManager.Instance.playerUserController.canBeStunned = false;
		} 
		else if(gameObject.transform.parent.tag == "Enemy")
		{
			GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;
			GameManager.Instance.cpuPlayerAI.canBeStunned = false;
		}
	}

	public override void TurnThePowerUpOff()
	{
	}

	/// <summary>
	/// Forces Ending, releases the owner's slot and clears the lines, overlay and ball particles.
	/// timeCounter is reset so the Ending time is counted from zero.
	/// </summary>
	public override void CancelThePowerUpFX()
	{
		powerUpState = PowerUpState.Ending;

		if (gameObject.transform.parent.tag == "Player") {
			GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ended;
		} else if (gameObject.transform.parent.tag == "Enemy") {
			GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;
		}

		if (powerUpLines != null) {
			Destroy (powerUpLines);
		}

		if (powerUpFade.color.a != 0) {
            powerUpFade.color = new Color (powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0f);
		}

		timeCounter = 0f;
		ballPowerUpParticleSystem.Stop ();
	}
}
