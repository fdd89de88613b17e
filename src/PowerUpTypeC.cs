using UnityEngine;

/// <summary>
/// Multi kick power-up, run as PowerUpTypeD runs its kicks: Starting holds the ball and fades the
/// lines in, Running fades them out, and Ending fires the ball once, then marks the owner's power-up
/// Ended and destroys itself. Its object is looked up by name ("MultiKick") to keep its player from
/// being teleported.
/// </summary>
public class PowerUpTypeC : PowerUpFX
{
    private void FixedUpdate()
    {
        if (powerUpState == PowerUpState.Starting)
            PlayThePreviousEffects();
        else if (powerUpState == PowerUpState.Running)
            StopThePreviousEffects();
        else if (powerUpState == PowerUpState.Ending)
            PowerUpIsEnding();

        NextState();
    }

    public override void NextState()
    {
        if (GameManager.Instance.gameState == GameManager.Game.Over || GameManager.Instance.matchState == GameManager.Match.Goal)
        {
            CancelThePowerUpFX();
            return;
        }

        if (powerUpState == PowerUpState.Starting)
        {
            if (timeCounter < timeStarting)
                timeCounter += Time.deltaTime;
            else
            {
                Singleton<SoundManager>.Instance.playSfx("FX_Power_" + powerUpName);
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
                if (transform.parent.tag == "Player")
                    GameManager.Instance.userPowerUpState = GameManager.PowerUpStates.Ended;
                else if (transform.parent.tag == "Enemy")
                    GameManager.Instance.cpuPowerUpState = GameManager.PowerUpStates.Ended;

                Destroy(gameObject);
            }
        }
    }

    public override void PowerUpIsEnding()
    {
        if (!powerUpExecuted)
        {
            ExecuteThePowerUp(playerPosition);
            powerUpExecuted = true;
        }
    }

    public override void PlayThePreviousEffects()
    {
        ballRigidbody.velocity = Vector2.zero;

        if (ballPowerUpParticleSystem.isStopped)
            ballPowerUpParticleSystem.Play();

        if (!powerUpLines.activeSelf)
        {
            powerUpLines.SetActive(true);
            powerUpLines.GetComponent<Renderer>().material.color = new Color(powerUpLines.GetComponent<Renderer>().material.color.r, powerUpLines.GetComponent<Renderer>().material.color.g, powerUpLines.GetComponent<Renderer>().material.color.b, 0f);
        }
        else if (powerUpLines.GetComponent<Renderer>().material.color.a < 1f)
            powerUpLines.GetComponent<Renderer>().material.color = new Color(powerUpLines.GetComponent<Renderer>().material.color.r, powerUpLines.GetComponent<Renderer>().material.color.g, powerUpLines.GetComponent<Renderer>().material.color.b, powerUpLines.GetComponent<Renderer>().material.color.a + 0.05f);

        if (powerUpFade.color.a != 0.5f)
            powerUpFade.color = new Color(powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0.5f);

        if (!powerUpIsActive)
            powerUpIsActive = true;
    }

    public override void StopThePreviousEffects()
    {
        if (ballPowerUpParticleSystem.isPlaying)
            ballPowerUpParticleSystem.Stop();

        if (powerUpLines != null && powerUpLines.GetComponent<Renderer>().material.color.a > 0f)
            powerUpLines.GetComponent<Renderer>().material.color = new Color(powerUpLines.GetComponent<Renderer>().material.color.r, powerUpLines.GetComponent<Renderer>().material.color.g, powerUpLines.GetComponent<Renderer>().material.color.b, powerUpLines.GetComponent<Renderer>().material.color.a - 0.1f);
        else
            Destroy(powerUpLines);

        if (powerUpFade.color.a != 0f)
            powerUpFade.color = new Color(powerUpFade.color.r, powerUpFade.color.g, powerUpFade.color.b, 0f);
    }

    public override void ConfigureThePowerUp(GameObject parent, GameManager.SidePositions position, string name, GameObject powerUpPrefab, Vector3 powerUpPosition)
    {
        playerAnimator = parent.GetComponentInChildren<Animator>();
        playerAnimator.StopPlayback();

        ResetTriggers();
        playerAnimator.SetTrigger("SuperScissorKick");

        powerUpName = name;
        SetPowerUpPosition(position);

        // The shot leaves when the player lets the ball go, two seconds after the start.
        timeStarting = 1.0f;
        timeRunning = 1.0f;

        gameObject.transform.parent = parent.transform;
        gameObject.transform.position = powerUpPosition;
    }

    public override void SetPowerUpPosition(GameManager.SidePositions position)
    {
        playerPosition = position;
        if (playerPosition == GameManager.SidePositions.Right)
            transform.Rotate(Vector3.up, 140.0f);
    }

    public override void StartThePowerUp()
    {
        Singleton<SoundManager>.Instance.playSfx("FX_Power_Load_PowerUp", 0.8f, false);
        Singleton<SoundManager>.Instance.playSfx("FX_Power_Voice_" + powerUpName);

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        powerUpState = PowerUpState.Starting;
    }

    public override void ExecuteThePowerUp(GameManager.SidePositions position)
    {
        Vector2[] velocities = { new Vector2(17.5f, -1.5f), new Vector2(17.5f, -3f), new Vector2(17.5f, -7.5f) };
        Vector2 ballVelocity = velocities[Random.Range(0, 3)];

        if (playerPosition == GameManager.SidePositions.Right)
            ballRigidbody.velocity = ballVelocity - Vector2.right * ballVelocity.x * 2;
        else if (playerPosition == GameManager.SidePositions.Left)
            ballRigidbody.velocity = ballVelocity;
    }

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

        timeCounter = 0;
        ballPowerUpParticleSystem.Stop();
    }
}
