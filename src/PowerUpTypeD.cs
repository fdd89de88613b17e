/*
 * Runs one power-up effect through a timed Starting, Running and Ending sequence on each physics
 * step, then destroys its own GameObject. ConfigureThePowerUp picks the effect name, animation
 * trigger, player placement and phase lengths, and StartThePowerUp plays the opening sounds and
 * enters Starting. From then on, FixedUpdate calls the effect method for the current phase and
 * NextState advances the phase timers. The ball is held still while Starting, some variants make
 * the ball and player kinematic while Running, and ExecuteThePowerUp launches the ball once Ending
 * begins. Trigger contacts freeze a player during Running, an optional burst spawns fake balls,
 * and a game over or goal cancels the effect through CancelThePowerUpFX.
 */
using UnityEngine;

public class PowerUpTypeD : PowerUpFX
{
    private void Start()
    {
    }

    /// <summary>
    /// The phase effect runs before NextState on each step, so on the step where a timer expires
    /// the old phase's effect still runs. The new phase's effect first runs on the following step.
    /// </summary>
    private void FixedUpdate()
    {
        if (powerUpState == PowerUpState.Starting)
        {
            // Runs on every Starting step, which keeps zeroing the ball's velocity and fading the
            // power-up lines in.
            PlayThePreviousEffects();
            PowerUpIsStarting();
        }
        else if (powerUpState == PowerUpState.Running)
        {
            // Runs on every Running step, so the lines fade out by 0.1 alpha per step until they
            // are destroyed.
            StopThePreviousEffects();
            PowerUpIsRunning();
        }
        else if (powerUpState == PowerUpState.Ending)
        {
            PowerUpIsEnding();
        }

        // The multiball burst is ticked separately from the phases and keeps running until
        // ExecuteTheMultiball clears withMultiball.
        if (withMultiball)
            ExecuteTheMultiball();

        NextState();
    }

    public override void NextState()
    {
        // Checked before any timer moves. While the game is over or a goal is being scored, each
        // step calls CancelThePowerUpFX again and returns, so the phase timers never advance.
        if (GameManager.Instance.gameState == GameManager.Game.Over || GameManager.Instance.matchState == GameManager.Match.Goal)
        {
            CancelThePowerUpFX();
            return;
        }

        // Records the state as it was before this step's transition.
        previousPowerUpState = powerUpState;

        if (powerUpState == PowerUpState.Starting)
        {
            // The step that finds the timer expired adds no time; it only switches phase. With
            // timeStarting 1.0 and a 0.02 s fixed step, about 50 steps accumulate before the
            // switch.
            if (timeCounter < timeStarting)
                timeCounter += Time.deltaTime;
            else if (powerUpState != PowerUpState.Running)
            {
                // Crossbar2 plays its effect sound 0.5 s after start through PlaySoundDelayed, and
                // ScissorKick plays its sound at the Running to Ending switch, so both are skipped
                // here.
                if (powerUpName != "Crossbar2" && powerUpName != "ScissorKick")
                    Singleton<SoundManager>.Instance.playSfx("FX_Power_" + powerUpName);

                // Resetting the counter on each switch means every phase is timed from zero.
                timeCounter = 0;
                powerUpState = PowerUpState.Running;
            }
        }
        else if (powerUpState == PowerUpState.Running)
        {
            if (timeCounter < timeRunning)
                timeCounter += Time.deltaTime;
            else
            {
                // Plain ScissorKick times its sound to the end of Running, when the fire ball is
                // set up.
                if (powerUpName == "ScissorKick")
                    Singleton<SoundManager>.Instance.playSfx("FX_Power_" + powerUpName);

                timeCounter = 0;
                powerUpState = PowerUpState.Ending;
            }
        }
        else if (powerUpState == PowerUpState.Ending)
        {
            if (timeCounter < timeEnding)
                timeCounter += Time.deltaTime;
            else
            {
                // Final step: ball effects are stopped and the owner's power-up slot is marked
                // Ended according to the parent's tag, before the object removes itself. A parent
                // tagged neither Player nor Enemy reports nothing.
                StopBallParticles();
                if (transform.parent.tag == "Player")
                    GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ended;
                else if (transform.parent.tag == "Enemy")
                    GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;

                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Undoes the lasting ball effects for the current name. ScissorKick names are matched first,
    /// and the broad "Crossbar3" substring test comes last, after the exact Crossbar names. Names
    /// that match no branch stop nothing.
    /// </summary>
    void StopBallParticles()
    {
        if (powerUpName.Contains("ScissorKick"))
        {
            if (powerUpName == "ScissorKickIce")
            {
                // The ball returns to Normal only if it is still Ice, so a state that something
                // else set in the meantime is kept.
                if (ballController.ballState == BallController.BallState.Ice)
                    ballController.ballState = BallController.BallState.Normal;
            }
            else if (powerUpName == "ScissorKickThunder")
                thunderRedParticles.Stop();
            else if (powerUpName == "ScissorKick")
            {
                fireParticles.Stop();
                if (ballController.ballState == BallController.BallState.Burn)
                    ballController.ballState = BallController.BallState.Normal;
            }

        }
        else if (powerUpName == "Crossbar")
            lineParticles.Stop();
        else if (powerUpName == "Crossbar_MB")
            crossbarMBParticles.Stop();
        else if (powerUpName == "Crossbar2")
            circleParticles.Stop();
        else if (powerUpName == "Crossbar2Thunder")
            thunderParticles.Stop();
        else if (powerUpName == "Crossbar_Bubble")
            bubbleParticles.Stop();
        else if (powerUpName == "MassiveThunder")
            thunderParticles.Stop();
        else if (powerUpName.Contains("Crossbar3"))
            easeMBLightBlueParticles.Stop();
    }

    public override void PowerUpIsStarting()
    {
    }

    /// <summary>
    /// Called on every Running step, so each branch guards its Play or state change with an
    /// isStopped, isPlaying or state test to avoid restarting the effect every step. Names that
    /// match no branch, such as plain ScissorKick, do nothing here.
    /// </summary>
    public override void PowerUpIsRunning()
    {
        if (powerUpName == "MassiveThunder")
        {
            if (massiveThunderParticles.isStopped)
                massiveThunderParticles.Play();

            if (thunderParticles.isStopped)
                thunderParticles.Play();
        }
        else if (powerUpName.Contains("Multishot"))
        {
            if (powerUpName.Contains("Multishot_Rock"))
            {
                if (ballController.ballState != BallController.BallState.RockBlue)
                    ballController.ballState = BallController.BallState.RockBlue;
            }
            else
            {
                ballSprite.enabled = false;
                ballController.redWhiteBall.enabled = true;
            }
            if (!powerUpMainParticle.isPlaying)
                powerUpMainParticle.Play();
        }
        else if (powerUpName.Contains("Crossbar"))
        {
            // The isKinematic test makes this block run only on the first Running step. After
            // that, the ball and the player's parent body stay kinematic and frozen in place until
            // ExecuteThePowerUp releases them.
            if (!ballRigidbody.isKinematic)
            {
                gameObject.transform.parent.GetComponent<Rigidbody2D>().isKinematic = true;
                ballRigidbody.isKinematic = true;

                if (powerUpName == "Crossbar")
                    lineParticles.Play();
                else if (powerUpName == "Crossbar_MB")
                    crossbarMBParticles.Play();
                else if (powerUpName == "Crossbar2")
                    circleParticles.Play();
                else if (powerUpName == "Crossbar2Thunder")
                    thunderParticles.Play();
                else if (powerUpName == "Crossbar_Bubble")
                {
                    if (ballController.ballState != BallController.BallState.Bubble)
                        ballController.ballState = BallController.BallState.Bubble;
                }
                else if (powerUpName.Contains("Crossbar3"))
                {
                    easeMBLightBlueParticles.Play();
                }
            }
        }
        else if (powerUpName.Contains("Ice") && powerUpName != "ScissorKickIce")
        {
            // The loop stops at the first system that is not stopped. After the step that starts
            // them all, later steps leave at index 0.
            for (int i = 0; i < powerUpParticles.Length; i++)
            {
                if (powerUpParticles[i].isStopped)
                    powerUpParticles[i].Play();
                else
                    break;
            }
        }
        else if (powerUpName == "ScissorKickIce")
        {
            // Only a Normal ball is turned to Ice, so a ball already in another state keeps it.
            if (ballController.ballState == BallController.BallState.Normal)
                ballController.ballState = BallController.BallState.Ice;
        }
        else if (powerUpName == "ScissorKickThunder")
            thunderRedParticles.Play();
    }

    public override void PowerUpIsEnding()
    {
        // Called on every Ending step, but powerUpExecuted limits the launch and cleanup to the
        // first one.
        if (!powerUpExecuted)
        {
            ExecuteThePowerUp(playerPosition);
            powerUpExecuted = true;

            // Exact names only. "Multishot_Rock" is handled by the next branch.
            if (powerUpName == "Ice_Left" || powerUpName == "Ice_Right" || powerUpName == "Multishot")
            {
                if (ballController.ballState == BallController.BallState.Ice)
                    ballController.ballState = BallController.BallState.Normal;
                // Stops systems in order until it meets one that is not playing, mirroring the
                // start loop in PowerUpIsRunning.
                for (int i = 0; i < powerUpParticles.Length; i++)
                {
                    if (powerUpParticles[i].isPlaying)
                        powerUpParticles[i].Stop();
                    else
                        break;
                }
                // Restores the ball sprite that the Multishot running effect swapped for
                // redWhiteBall.
                if(ballController.redWhiteBall.enabled)
                {
                    ballSprite.enabled = true;
                    ballController.redWhiteBall.enabled = false;
                }
            }
            else if (powerUpName.Contains("Multishot_Rock"))
            {
                if (ballController.ballState == BallController.BallState.RockBlue)
                    ballController.ballState = BallController.BallState.Normal;
            }
            else if (powerUpName == "Crossbar_Particles")
            {
                if (bubbleParticles.isPlaying)
                    bubbleParticles.Stop();
            }
            else if (powerUpName.Contains("ScissorKick"))
            {
                // Plain ScissorKick leaves the launched ball burning with fire particles.
                // StopBallParticles clears this when the Ending timer runs out.
                if (powerUpName == "ScissorKick")
                {
                    fireParticles.Play();
                    if (ballController.ballState != BallController.BallState.Burn)
                        ballController.ballState = BallController.BallState.Burn;
                }
            }
        }
    }

    public override void PlayThePreviousEffects()
    {
        // Zeroed on every Starting step, which holds the ball in place until the launch.
        ballRigidbody.velocity = Vector2.zero;

        if (ballPowerUpParticleSystem.isStopped)
            ballPowerUpParticleSystem.Play();

        if (!powerUpLines.activeSelf)
        {
            // On first activation the lines start fully transparent. After that they gain 0.05
            // alpha per step, reaching 1 after about 20 steps.
            powerUpLines.SetActive(true);
            powerUpLines.GetComponent<Renderer>().material.color = new Color(powerUpLines.GetComponent<Renderer>().material.color.r, powerUpLines.GetComponent<Renderer>().material.color.g, powerUpLines.GetComponent<Renderer>().material.color.b, 0f);
        }

        else if (powerUpLines.GetComponent<Renderer>().material.color.a < 1f)
            powerUpLines.GetComponent<Renderer>().material.color = new Color(powerUpLines.GetComponent<Renderer>().material.color.r, powerUpLines.GetComponent<Renderer>().material.color.g, powerUpLines.GetComponent<Renderer>().material.color.b, powerUpLines.GetComponent<Renderer>().material.color.a + 0.05f);

        // Holds the fade overlay at half opacity for the whole Starting phase.
        if (powerUpFade.color.a != 0.5f)
            powerUpFade.color = new Color(powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0.5f);

        if (!powerUpIsActive)
            powerUpIsActive = true;
    }

    public override void StopThePreviousEffects()
    {
        if (ballPowerUpParticleSystem.isPlaying)
            ballPowerUpParticleSystem.Stop();

        // Once alpha has fallen to 0, the else branch destroys the lines object. From 1.0 that
        // takes about 10 Running steps.
        if (powerUpLines != null && powerUpLines.GetComponent<Renderer>().material.color.a > 0f)
            powerUpLines.GetComponent<Renderer>().material.color = new Color(powerUpLines.GetComponent<Renderer>().material.color.r, powerUpLines.GetComponent<Renderer>().material.color.g, powerUpLines.GetComponent<Renderer>().material.color.b, powerUpLines.GetComponent<Renderer>().material.color.a - 0.1f);
        else
            Destroy(powerUpLines);

        if (powerUpFade.color.a != 0f)
            powerUpFade.color = new Color(powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0f);

        // Sprite-based effects become visible when Running begins.
        if (kindOfParticles == KindOfParticles.MadeWithASprite && !powerUpSprite.enabled)
            powerUpSprite.enabled = true;
    }

    /// <summary>
    /// Must run before StartThePowerUp, because it sets powerUpName, which every later method
    /// branches on.
    /// </summary>
    public override void ConfigureThePowerUp(GameObject parent, GameManager.SidePositions position, string name, GameObject powerUpPrefab, Vector3 powerUpPosition)
    {
        playerAnimator = parent.GetComponentInChildren<Animator>();
        playerAnimator.StopPlayback();

        ResetTriggers();

        // "Ice" gets the side appended from the enum name, so Ice on the Left becomes "Ice_Left".
        if (name == "Ice")
            powerUpName = name + "_" + position;
        else
            powerUpName = name;

        if (powerUpName == "Ice_Left" || powerUpName == "Ice_Right"|| powerUpName == "MassiveThunder")
            playerAnimator.SetTrigger("SuperHeadshot");
        else if (powerUpName.Contains("Multishot"))
            playerAnimator.SetTrigger("SuperHeadshot");
        else if (powerUpName.Contains("ScissorKick") ||powerUpName == "Crossbar3")
            playerAnimator.SetTrigger("SuperScissorKick");
        else if (powerUpName == "Crossbar" || powerUpName == "Crossbar_MB" || powerUpName == "Crossbar_Bubble")
            playerAnimator.SetTrigger("SuperCrossbar");
        else if (powerUpName == "Crossbar2" || powerUpName == "Crossbar2Thunder")
            playerAnimator.SetTrigger("SuperCrossbar2");
        else
            playerAnimator.SetTrigger("SuperScissorKick");

        // Sets playerPosition, which the placement branches below read.
        SetPowerUpPosition(position);

        if (powerUpName.Contains("Multishot"))
        {
            powerUpParticles = gameObject.GetComponentsInChildren<ParticleSystem>();

            // Moves the player one unit outward and half a unit down from the effect point. For
            // Right at (0, 2, 0), the player goes to (1, 1.5, 0).
            if (playerPosition == GameManager.SidePositions.Right)
                parent.transform.position = powerUpPosition + Vector3.right + Vector3.down * 0.5f;
            else if (playerPosition == GameManager.SidePositions.Left)
                parent.transform.position = powerUpPosition + Vector3.left + Vector3.down * 0.5f;

            timeStarting = 1.0f;
            timeRunning = 1.0f;

            // The prefab handed in is hidden once this instance has taken over.
            powerUpPrefab.transform.gameObject.SetActive(false);
        }
        else if (powerUpName.Contains("ScissorKick") || powerUpName.Contains("Crossbar"))
        {
            ballRigidbody.velocity = Vector2.zero;
            if (playerPosition == GameManager.SidePositions.Right)
                parent.transform.position = powerUpPosition + Vector3.down * 0.325f + Vector3.right * 0.75f;
            else if (playerPosition == GameManager.SidePositions.Left)
                parent.transform.position = powerUpPosition + Vector3.down * 0.325f + Vector3.left * 0.75f;

            timeStarting = 1.0f;
            timeRunning = 1.0f;
            // Crossbar names other than exactly "Crossbar3" hold the ball for 2 s instead of 1 s.
            if (powerUpName.Contains("Crossbar") && powerUpName != "Crossbar3")
                timeRunning = 2.0f;

            powerUpPrefab.transform.gameObject.SetActive(false);
        }
        else if ((powerUpName.Contains("Ice") && powerUpName != "ScissorKickIce") || powerUpName == "MassiveThunder")
        {
            powerUpParticles = gameObject.GetComponentsInChildren<ParticleSystem>();

            if (playerPosition == GameManager.SidePositions.Right)
                parent.transform.position = powerUpPosition + Vector3.right + Vector3.down * 0.5f;
            else if (playerPosition == GameManager.SidePositions.Left)
                parent.transform.position = powerUpPosition + Vector3.left + Vector3.down * 0.5f;

            timeStarting = 1.0f;
            timeRunning = 1.0f;

            powerUpPrefab.transform.gameObject.SetActive(false);
        }

        // The effect is parented to the player after the player has moved, then placed at the
        // effect point in world space. Names that match no branch above keep their existing
        // timings and placement.
        gameObject.transform.parent = parent.transform;
        gameObject.transform.position = powerUpPosition;
    }

    public override void SetPowerUpPosition(GameManager.SidePositions position)
    {
        playerPosition = position;
        // Rotating by zero leaves the Left orientation unchanged.
        if (playerPosition == GameManager.SidePositions.Left)
            gameObject.transform.Rotate(0, 0, 0);
        else if (playerPosition == GameManager.SidePositions.Right && !powerUpName.Contains("Ice") && !powerUpName.Contains("Multishot_Rock") && !powerUpName.Contains("Crossbar3"))
            transform.Rotate(Vector3.up, 140.0f);
    }

    public override void StartThePowerUp()
    {
        // Both Ice sides share one voice clip; every other name uses its own.
        Singleton<SoundManager>.Instance.playSfx("FX_Power_Load_PowerUp", 0.8f, false);

        if (powerUpName == "Ice_Left" || powerUpName == "Ice_Right")
            Singleton<SoundManager>.Instance.playSfx("FX_Power_Voice_Ice");
        else
            Singleton<SoundManager>.Instance.playSfx("FX_Power_Voice_" + powerUpName);

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
        if (powerUpName == "Crossbar2")
        {
            Invoke("PlaySoundDelayed", 0.5f);
        }

        // Setting Starting hands control to FixedUpdate, which begins the timed sequence.
        powerUpState = PowerUpState.Starting;
    }

    void PlaySoundDelayed()
    {
        Singleton<SoundManager>.Instance.playSfx("FX_Power_" + powerUpName);
    }

    /// <summary>
    /// Picks one of three launch velocities. Random.Range with integer bounds excludes the maximum,
    /// so the index is 0, 1 or 2.
    /// </summary>
    public override void ExecuteThePowerUp(GameManager.SidePositions position)
    {
        Vector2 velocity1 = new Vector2(17.5f, -1.5f);
        Vector2 velocity2 = new Vector2(17.5f, -3f);
        Vector2 velocity3 = new Vector2(17.5f, -7.5f);
        Vector2[] velocities = { velocity1, velocity2, velocity3 };
        Vector2 ballVelocity = velocities[Random.Range(0, 3)];

        if (powerUpName.Contains("Multishot") || (powerUpName.Contains("Ice") && powerUpName != "ScissorKickIce"))
        {
            powerUpMainParticle.Stop();
            if (powerUpName.Contains("Ice"))
                ballController.ballState = BallController.BallState.Normal;
        }
        else if(powerUpName.Contains("Crossbar"))
        {
            // Releases the kinematic hold that Crossbar variants set on their first Running step,
            // so the ball and player move again.
            gameObject.transform.parent.GetComponent<Rigidbody2D>().isKinematic = false;
            ballRigidbody.isKinematic = false;
        }

        // Subtracting twice the x component mirrors the shot for the Right side. For example,
        // (17.5, -3) becomes (-17.5, -3).
        if (playerPosition == GameManager.SidePositions.Right)
            ballRigidbody.velocity = ballVelocity - Vector2.right * ballVelocity.x * 2;
        else if (playerPosition == GameManager.SidePositions.Left)
            ballRigidbody.velocity = ballVelocity;
    }

    public override void TurnThePowerUpOff()
    {
    }

    /// <summary>
    /// Forces Ending and reports the slot as Ended at once. NextState returns right after this
    /// call, so the same cleanup repeats on every step while the cancel condition holds.
    /// </summary>
    public override void CancelThePowerUpFX()
    {
        powerUpState = PowerUpState.Ending;

        if (gameObject.transform.parent.tag == "Player")
            GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ended;
        else if (gameObject.transform.parent.tag == "Enemy")
            GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;

        if (powerUpLines != null)
            Destroy(powerUpLines);

        if (powerUpFade.color.a != 0f)
            powerUpFade.color = new Color(powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0f);

        // The timer is cleared so that Ending, once it advances, starts counting from zero.
        timeCounter = 0;
        StopBallParticles();
        ballPowerUpParticleSystem.Stop();
    }

    /// <summary>
    /// Freezes a player whose collider touches the effect while Running. The Frozen check keeps
    /// FreezeThePlayer from being called again for a player who is already frozen. Crossbar3 never
    /// freezes anyone.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (powerUpName != "Crossbar3")
        {
            if (collider.gameObject.name == "Player CPU" && GameManager.Instance.cpuPlayerAI.playerState != AI.PlayerStates.Frozen && powerUpState == PowerUpState.Running)
            {
                GameManager.Instance.cpuPlayerAI.playerState = AI.PlayerStates.Frozen;
                GameManager.Instance.cpuPlayerAI.FreezeThePlayer();
            }
            else if (collider.gameObject.name == "Player User" && GameManager.Instance.playerUserController.playerState != PlayerController.PlayerStates.Frozen && powerUpState == PowerUpState.Running)
            {
                GameManager.Instance.playerUserController.playerState = PlayerController.PlayerStates.Frozen;
                GameManager.Instance.playerUserController.FreezeThePlayer();
            }
        }
    }

    /// <summary>
    /// Same test as OnTriggerEnter2D. It catches a player who entered during Starting, when the
    /// Running check failed, and is still inside once Running begins.
    /// </summary>
    void OnTriggerStay2D(Collider2D collider)
    {
        if (powerUpName != "Crossbar3")
        {
            if (collider.gameObject.name == "Player CPU" && GameManager.Instance.cpuPlayerAI.playerState != AI.PlayerStates.Frozen && powerUpState == PowerUpState.Running)
            {
                GameManager.Instance.cpuPlayerAI.playerState = AI.PlayerStates.Frozen;
                GameManager.Instance.cpuPlayerAI.FreezeThePlayer();
            }
            else if (collider.gameObject.name == "Player User" && GameManager.Instance.playerUserController.playerState != PlayerController.PlayerStates.Frozen && powerUpState == PowerUpState.Running)
            {
                GameManager.Instance.playerUserController.playerState = PlayerController.PlayerStates.Frozen;
                GameManager.Instance.playerUserController.FreezeThePlayer();
            }
        }
    }

    public void ExecuteTheMultiball()
    {
        // Waits until the counter passes timeWhenTheBurstStarts. After that, each
        // ballsVelocityArray entry is launched once, in order.
        if (multiballTimeCounter > timeWhenTheBurstStarts)
        {
            if (launchedBalls < ballsVelocityArray.Length)
            {
                // The first ball launches at once; each later ball waits timeBetweenBalls.
                if (launchedBalls > 0 && burstElapsedTime < timeBetweenBalls)
                    burstElapsedTime += Time.deltaTime;
                else
                {
                    burstElapsedTime = 0.0f;
                    int signColumn;
                    // Mirrors the horizontal speed for the Right side. An entry of (10, 4)
                    // launches at (-10, 4) when the player is on the Right.
                    if (playerPosition == GameManager.SidePositions.Left)
                        signColumn = 1;
                    else
                        signColumn = -1;

                    // Each launched copy is tagged and flagged as fake, and given a limited
                    // lifetime in the game.
                    GameObject newBall = GameObject.Instantiate(ball);
                    newBall.tag = "FakeBall";
                    newBall.SetActive(true);
                    newBall.GetComponent<BallController>().theBallIsFake = true;
                    newBall.GetComponent<BallController>().maxTimeTheFakeBallIsInTheGame = fakeBallsLifetime;
                    newBall.GetComponent<Rigidbody2D>().velocity = new Vector2(ballsVelocityArray[launchedBalls].x * signColumn, ballsVelocityArray[launchedBalls].y);
                    launchedBalls++;
                }
            }
            else
                withMultiball = false;
        }
        else
            multiballTimeCounter += Time.deltaTime;
    }
}
