/// <summary>
/// Outcome of a rewarded video request.
/// </summary>
public enum SingletonVideoAdsState {
	Watched,
	NotLoaded,
	CancelledByUser,
	Error,
	ReachedLimitsPerDay,
}
