using UnityEngine;

/// <summary>
/// Multi kick power-up: runs as its sibling PowerUpTypeD runs its kicks (the ball held while
/// Starting, the lines faded out while Running, the ball fired once when Ending, then the owner's
/// power-up marked Ended and the effect destroyed). Its object is looked up
/// by name ("MultiKick") to keep its player from being teleported.
/// </summary>
public class PowerUpTypeC : PowerUpTypeD
{
    public override void ConfigureThePowerUp(GameObject parent, GameManager.SidePositions position, string name, GameObject powerUpPrefab, Vector3 powerUpPosition)
    {
        base.ConfigureThePowerUp(parent, position, name, powerUpPrefab, powerUpPosition);
        // The shot leaves when the player lets the ball go, a second into Running, as PowerUpTypeD's kicks do.
        timeStarting = 1.0f;
        timeRunning = 1.0f;
    }
}
