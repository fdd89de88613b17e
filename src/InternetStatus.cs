/// <summary>
/// Result of the last SingletonInternetManager connection check.
/// </summary>
public enum InternetStatus {
	Offline,
	Online,
}
