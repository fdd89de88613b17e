using UnityEngine;

/// <summary>
/// Power-up effect whose object is looked up by name ("MultiKick") to keep its player from being
/// teleported.
/// </summary>
public class PowerUpTypeC : PowerUpFX
{
}
