using System;

/// <summary>
/// Connection state and trusted date. There is no network here: a check always finds the device
/// offline, and the date comes from the device clock.
/// </summary>
public class SingletonInternetManager : Singleton<SingletonInternetManager>
{
	public delegate void InternetOnlineDelegate();
	public delegate void InternetOrSystemTimeFetchedDelegate(DateTime timeFetched);

	public event InternetOnlineDelegate InternetOnline;
	public event InternetOrSystemTimeFetchedDelegate InternetOrSystemTimeFetched;

	public InternetStatus internetStatus = InternetStatus.Offline;

	/// <summary>
	/// InternetOnline is raised only when the check finds a connection, so never here; the check
	/// still hands on the device clock's date (InternetOrSystemTimeFetched), which the daily reward awaits.
	/// </summary>
	public void CheckInternetConnectionAsync()
	{
		internetStatus = InternetStatus.Offline;
		GetNistOrSystemDateAsync();
	}

	/// <summary>
	/// No time server can be reached, so the device clock is used at once.
	/// </summary>
	public void GetNistOrSystemDateAsync()
	{
		if (InternetOrSystemTimeFetched != null)
			InternetOrSystemTimeFetched(DateTime.Now);
	}
}
