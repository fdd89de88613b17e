using System;

/// <summary>
/// Holds the remote game configuration, kept as the social gaming one is: the stored copy through
/// DataStore, else the default shipped in Resources. Nothing can be fetched from the server here (no
/// network), so that copy stays; onPricesReceived is never raised.
/// </summary>
public class LoadServerData : Singleton<LoadServerData>
{
	/// <summary>
	/// Key under which the config is kept in the local store and shipped in Resources.
	/// </summary>
	public const string SAVE_NAME = "ServerDataSave";
	public event Action onPricesReceived;
	public ServerDataSave serverDataSave;

	void Awake()
	{
		serverDataSave = new DataStore<ServerDataSave>().Retrieve(SAVE_NAME);
	}
}
