using System;

/// <summary>
/// Cross-promotion feed for the more-apps buttons. No feed can be fetched here, so the data stays
/// empty, moreAppsDataLoaded stays false and onLoadedMoreApps is never raised.
/// </summary>
public class SingletonAlleRoMoreAppsManager : Singleton<SingletonAlleRoMoreAppsManager>
{
	public event Action onLoadedMoreApps;
	public MoreAppsData moreAppsData = new MoreAppsData();
	public bool moreAppsDataLoaded;
	public bool moreAppsUpdated;
}
