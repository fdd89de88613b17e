/// <summary>
/// Currency a pack gives; the name is shown to the player.
/// </summary>
public enum Currency {
	Coins,
	Gems,
}
