/*
 * Runs one power-up effect through a timed Starting, Running and Ending cycle that is evaluated on
 * every physics step, and can also fire a burst of extra balls through IMultiball. StartThePowerUp
 * puts it in Starting. FixedUpdate then runs the effect methods for the current phase, runs the
 * multiball burst, and calls NextState, which advances timeCounter and switches phases. Shared
 * base-class fields (ball, powerUpLines, powerUpFade, particle arrays) are read and changed by
 * almost every method. When Ending runs out, the owner's power-up is marked Ended in GameManager
 * and the object destroys itself.
 */
using UnityEngine;

public class PowerUpTypeA : PowerUpFX, IMultiball
{
	/// <summary>
	/// Picks the rendering mode: a ParticleSystem on this object means particle mode, otherwise
	/// sprite mode. Later methods branch on kindOfParticles.
	/// </summary>
	private void Start()
	{
		powerUpMainParticle = gameObject.GetComponent<ParticleSystem>();

		if(powerUpMainParticle != null)
			kindOfParticles = KindOfParticles.MadeWithParticles;
		else
			kindOfParticles = KindOfParticles.MadeWithASprite;
	}

	/// <summary>
	/// Effects run before NextState, so a phase entered on this step first gets its effects on the
	/// next step.
	/// </summary>
	private void FixedUpdate()
	{
		if (powerUpState == PowerUpState.Starting) 
		{
			PlayThePreviousEffects ();
			PowerUpIsStarting ();
		} else if(powerUpState == PowerUpState.Running)
		{
			StopThePreviousEffects();
			PowerUpIsRunning ();
		} else if(powerUpState == PowerUpState.Ending)
		{
			TurnThePowerUpOff();
			PowerUpIsEnding ();
		}

		// The multiball burst is independent of the phase and keeps running each step until
		// ExecuteTheMultiball clears withMultiball.
		if (withMultiball) {
			ExecuteTheMultiball ();
		}

		NextState ();
	}

	/// <summary>
	/// The cancel check comes first, and the same call then falls into the Ending branch.
	/// timeCounter is not reset here. If the counter is already at 0.1 or more, for example 0.5
	/// into Running, the object is marked Ended and destroyed in this same step.
	/// </summary>
	public override void NextState()
	{
		if(GameManager.Instance.gameState == GameManager.Game.Over || GameManager.Instance.matchState == GameManager.Match.Goal)
		{
			CancelThePowerUpFX ();
		}
		previousPowerUpState = powerUpState;
		if (powerUpState == PowerUpState.Starting) 
		{
			// Time.deltaTime inside FixedUpdate is the fixed step, so with a 0.02 s step a 1 s
			// phase lasts about 50 steps.
			if (timeCounter < timeStarting) {
				timeCounter += Time.deltaTime;
			} else if (powerUpState != PowerUpState.Running) {
				// Resetting to zero makes each phase measure its own duration.
				timeCounter = 0;
				powerUpState = PowerUpState.Running;
			}
		} else if(powerUpState == PowerUpState.Running)
		{
			if (timeCounter < timeRunning) {
				timeCounter += Time.deltaTime;
			} else {
				timeCounter = 0;
				powerUpState = PowerUpState.Ending;
			}
		} else if(powerUpState == PowerUpState.Ending)
		{
			if (timeCounter < timeEnding) {
				timeCounter += Time.deltaTime;
			} else {
				// The parent's tag decides whose GameManager state is marked Ended. A parent with
				// any other tag marks nothing, and a missing parent throws, so ConfigureThePowerUp
				// must run first.
				if (gameObject.transform.parent.tag == "Player") {
					if (GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Ended) {
						GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ended;
					}
				} else if (gameObject.transform.parent.tag == "Enemy") {
					if (GameManager.Instance.cpuPowerUpState != GameManager.PowerUpStates.Ended) {
						GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;
					}
				}
				Destroy (gameObject);
			}
		}
	}

	/// <summary>
	/// In particle mode this restarts, every Starting step, any particle system on the object or
	/// its children that has stopped.
	/// </summary>
	public override void PowerUpIsStarting()
	{
		if (kindOfParticles == KindOfParticles.MadeWithParticles) {
			ParticleSystem[] particles = gameObject.GetComponentsInChildren<ParticleSystem> ();
			foreach (ParticleSystem singlePart in particles) {
				if (singlePart.isStopped) {
					singlePart.Play ();
				}
			}
		}
	}

	/// <summary>
	/// powerUpExecuted makes the ball launch only on the first Running step.
	/// </summary>
	public override void PowerUpIsRunning()
	{
		if (powerUpExecuted == false) {
			ExecuteThePowerUp (playerPosition);
			powerUpExecuted = true;
		}

		if (kindOfParticles == KindOfParticles.MadeWithASprite) {
			for (int i = 0; i < powerUpBackgroundParticles.Length; i++) {
				if (powerUpBackgroundParticles [i].isStopped) {
					powerUpBackgroundParticles [i].Play ();
				}
			}
		}

        // Slides the effect 0.4 units per step toward the opponent. With timeRunning set to 1 s
        // and a 0.02 s step, that is about 20 units.
        if (playerPosition == GameManager.SidePositions.Left) {
			gameObject.transform.position += Vector3.right * 0.4f;
		} else if (playerPosition == GameManager.SidePositions.Right) {
			gameObject.transform.position -= Vector3.right * 0.4f;
		}
	}

	/// <summary>
	/// Hides the fade overlay on every Ending step.
	/// </summary>
	public override void PowerUpIsEnding()
	{
		
		if (powerUpFade.color.a != 0) {
			powerUpFade.color = new Color (powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0f);
		}

		// A pending restart returns to Starting without resetting timeCounter. The flag is cleared
		// so the restart happens only once.
		if (startAgain) {
			powerUpState = PowerUpState.Starting;
			startAgain = false;
		} else {
			if (kindOfParticles == KindOfParticles.MadeWithASprite) {
				for (int i = 0; i < powerUpBackgroundParticles.Length; i++) {
					if (powerUpBackgroundParticles [i].isStopped == false) {
						powerUpBackgroundParticles [i].Stop ();
					}
				}
			} else if (kindOfParticles == KindOfParticles.MadeWithParticles) {
				// The isStopped guard makes the stop-and-play of children happen only once, not on
				// every Ending step.
				if (powerUpMainParticle.isStopped == false) {
					powerUpMainParticle.Stop ();
					ParticleSystem[] particles = gameObject.GetComponentsInChildren<ParticleSystem> ();
					foreach (ParticleSystem singlePart in particles) {
						singlePart.Play ();
					}
				}
			}

			if (powerUpIsActive) {
				powerUpIsActive = false;
			}
		}
	}

	/// <summary>
	/// Runs every Starting step. It holds the ball still, fades the lines in, keeps the overlay at
	/// half alpha and marks the power-up active.
	/// </summary>
	public override void PlayThePreviousEffects()
	{
		ballRigidbody.velocity = Vector2.zero;
		if (ballPowerUpParticleSystem.isStopped)
			ballPowerUpParticleSystem.Play ();

		if (!powerUpLines.activeSelf) {
			powerUpLines.SetActive (true);
			// On first activation the lines start fully transparent. Adding 0.05 per step then
			// reaches full alpha after 20 steps.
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
	/// Runs every Running step. The lines lose 0.1 alpha per step, about 10 steps from opaque, and
	/// are destroyed once transparent.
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

		// In sprite mode the sprite becomes visible when Running begins.
		if (kindOfParticles == KindOfParticles.MadeWithASprite && powerUpSprite.enabled == false) {
			powerUpSprite.enabled = true;
		}
	}

	/// <summary>
	/// Retriggers the parent's "Supershot" animation after clearing triggers and fixes the Running
	/// phase at 1 s. A right-side owner gets the effect flipped 180° about Y. The effect is
	/// parented and placed one unit above powerUpPosition.
	/// </summary>
	public override void ConfigureThePowerUp(GameObject parent, GameManager.SidePositions position, string name, GameObject powerUpPrefab, Vector3 powerUpPosition)
	{
		powerUpName = name;
		playerPosition = position;

		playerAnimator = parent.GetComponentInChildren<Animator>();
		playerAnimator.StopPlayback();

		ResetTriggers ();
		playerAnimator.SetTrigger ("Supershot");

        timeRunning = 1f;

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

	/// <summary>
	/// Plays the load and voice sounds, makes sure the object is active, and then enters Starting.
	/// </summary>
	public override void StartThePowerUp()
	{
		Singleton<SoundManager>.Instance.playSfx ("FX_Power_Load_PowerUp", 0.8f, false);
		Singleton<SoundManager>.Instance.playSfx ("FX_Power_Voice_" + powerUpName);
		if (!gameObject.activeSelf) {
			gameObject.SetActive (true);
		}

		powerUpState = PowerUpState.Starting;
	}

	/// <summary>
	/// Turns the ball's physics and collider back on and launches it horizontally. For the Right
	/// side, 17.5 − 2·17.5 gives −17.5, so the ball heads left.
	/// </summary>
	public override void ExecuteThePowerUp(GameManager.SidePositions position)
	{
		Singleton<SoundManager>.Instance.playSfx ("FX_Power_" + powerUpName);
		ballRigidbody.isKinematic = false;
		ballRigidbody.GetComponent<Collider2D> ().enabled = true;

        Vector2 initialVelocity = new Vector2(17.5f, 0);

		if (playerPosition == GameManager.SidePositions.Right) {
			ballRigidbody.velocity = initialVelocity - Vector2.right * initialVelocity.x * 2;
		} else if (playerPosition == GameManager.SidePositions.Left) {
			ballRigidbody.velocity = initialVelocity;
		}
	}

	/// <summary>
	/// Runs every Ending step. It stops playing particle systems and keeps the effect sliding 0.4
	/// units per step.
	/// </summary>
	public override void TurnThePowerUpOff()
	{
		if (kindOfParticles == KindOfParticles.MadeWithASprite) {
			for (int i = 0; i < powerUpBackgroundParticles.Length; i++) {
				if (powerUpBackgroundParticles [i].isPlaying) {
					powerUpBackgroundParticles [i].Stop ();
				}
			}
		} else if (kindOfParticles == KindOfParticles.MadeWithParticles) {
			ParticleSystem[] particles = gameObject.GetComponentsInChildren<ParticleSystem> ();
			foreach (ParticleSystem singlePart in particles) {
				if (singlePart.isPlaying) {
					singlePart.Stop ();
				}
			}
		}
        if (playerPosition == GameManager.SidePositions.Left) {
			gameObject.transform.position += Vector3.right * 0.4f;
		} else if (playerPosition == GameManager.SidePositions.Right) {
			gameObject.transform.position -= Vector3.right * 0.4f;
		}
	}

	/// <summary>
	/// Forces a short 0.1 s Ending, releases the owner's power-up slot, and removes the lines,
	/// overlay and ball particles.
	/// </summary>
	public override void CancelThePowerUpFX()
	{
		powerUpState = PowerUpState.Ending;
		timeEnding = 0.1f;

        if (gameObject.transform.parent.tag == "Player") {
			if (GameManager.Instance.userPowerUpState != GameManager.PowerUpStates.Ended) {
				GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ended;
			}
		} else if (gameObject.transform.parent.tag == "Enemy") {
			if (GameManager.Instance.cpuPowerUpState != GameManager.PowerUpStates.Ended) {
				GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;
			}
		}

		if (powerUpLines != null) {
			Destroy (powerUpLines);
		}

		if (powerUpFade.color.a != 0) {
            powerUpFade.color = new Color (powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0f);
		}

		ballPowerUpParticleSystem.Stop ();
	}

	/// <summary>
	/// After timeWhenTheBurstStarts, spawns one fake ball for each entry of ballsVelocityArray. The
	/// first spawns at once and the rest follow every timeBetweenBalls. The x velocity is mirrored
	/// for the Right side, so an entry (10, 3) becomes (−10, 3).
	/// </summary>
	public void ExecuteTheMultiball()
	{
		if (multiballTimeCounter > timeWhenTheBurstStarts) {
			if (launchedBalls < ballsVelocityArray.Length) {
				if (launchedBalls > 0 && burstElapsedTime < timeBetweenBalls) {
					burstElapsedTime += Time.deltaTime;
				} else {
					burstElapsedTime = 0;
					int xSign = (playerPosition == GameManager.SidePositions.Left) ? 1 : -1;

					GameObject newFakeBall = Instantiate (ball);
					// The tag and the BallController settings mark the clone as fake and give it a
					// limited lifetime.
					newFakeBall.tag = "FakeBall";
					newFakeBall.SetActive (true);

					newFakeBall.GetComponent<BallController> ().theBallIsFake = true;
					newFakeBall.GetComponent<BallController> ().maxTimeTheFakeBallIsInTheGame = fakeBallsLifetime;
					newFakeBall.GetComponent<Rigidbody2D> ().velocity = new Vector2 (ballsVelocityArray [launchedBalls].x * xSign, ballsVelocityArray [launchedBalls].y);

					launchedBalls++;
				}
			} else {
				withMultiball = false;
			}
		} else {
			multiballTimeCounter += Time.deltaTime;
		}
	}
}
