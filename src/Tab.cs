/// <summary>
/// Tabs of the shop panel.
/// </summary>
public enum Tab {
	None,
	Coins,
	Gems,
	Free,
}
