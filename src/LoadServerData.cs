using System;

/// <summary>
/// Holds the remote game configuration. Nothing can be fetched here (no network), so
/// serverDataSave keeps an empty configuration: no server switches, URLs or video allowance,
/// which the readers that check for a missing one treat alike; onPricesReceived is never raised.
/// </summary>
public class LoadServerData : Singleton<LoadServerData>
{
	public event Action onPricesReceived;
	public ServerDataSave serverDataSave = new ServerDataSave();
}
