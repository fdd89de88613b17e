using System;

/// <summary>
/// Holds the remote game configuration. Nothing can be fetched here (no network), so
/// serverDataSave stays null, the "not loaded yet" case, and onPricesReceived is never raised.
/// </summary>
public class LoadServerData : Singleton<LoadServerData>
{
	public event Action onPricesReceived;
	public ServerDataSave serverDataSave;
}
