using UnityEngine;

/// <summary>
/// Power-up effect whose object is looked up by name ("MediumHeadTele") to keep its player from
/// being teleported.
/// </summary>
public class PowerUpTypeE : PowerUpFX
{
}
