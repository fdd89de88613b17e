/// <summary>
/// In-app products. ShopPanel builds the pack values from their names (Gems1..5, Coins1..5).
/// </summary>
public enum IAP {
	None,
	Gems1,
	Gems2,
	Gems3,
	Gems4,
	Gems5,
	Coins1,
	Coins2,
	Coins3,
	Coins4,
	Coins5,
	NoAds,
	DoubleCoin,
}
