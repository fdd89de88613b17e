using UnityEngine;

/// <summary>
/// Teleport head power-up: runs as the multi kick does (PowerUpTypeC), but heads the ball, and the shot puts the ball
/// in the Teleport state, which teleports the player it reaches; a ball that reached nobody is Normal
/// again when the effect ends. Its object is looked up by name ("MediumHeadTele") to keep its player
/// from being teleported.
/// </summary>
public class PowerUpTypeE : PowerUpTypeC
{
    public override void ConfigureThePowerUp(GameObject parent, GameManager.SidePositions position, string name, GameObject powerUpPrefab, Vector3 powerUpPosition)
    {
        base.ConfigureThePowerUp(parent, position, name, powerUpPrefab, powerUpPosition);
        playerAnimator.ResetTrigger("SuperScissorKick");
        playerAnimator.SetTrigger("SuperHeadshot");
    }

    public override void ExecuteThePowerUp(GameManager.SidePositions position)
    {
        base.ExecuteThePowerUp(position);
        ballController.ballState = BallController.BallState.Teleport;
    }

    public override void NextState()
    {
        if (powerUpState == PowerUpState.Ending && timeCounter >= timeEnding && ballController.ballState == BallController.BallState.Teleport)
            ballController.ballState = BallController.BallState.Normal;
        base.NextState();
    }
}
