/// <summary>
/// Where a rewarded video was asked for; each screen only handles answers for its own zone.
/// </summary>
public enum VideoRequestZone {
	None,
	Match,
	Skills,
	Shop,
	DailyReward,
}
