using JsonFx.Json;

/// <summary>
/// Saves one object of type T as JSON text through DataUtils, under persistentDataPath/name.json.
/// </summary>
public class DataStore<T>
{
	public void Store(T objectToStore, string name)
	{
		DataUtils.Store(JsonWriter.Serialize(objectToStore), name);
	}

	/// <summary>
	/// Reads the local copy, else the default shipped in Resources under the same name; gives default
	/// (null for classes) when there is neither.
	/// </summary>
	public T Retrieve(string name)
	{
		string json = DataUtils.Retrieve(name);
		UnityEngine.TextAsset shipped = json == null ? UnityEngine.Resources.Load<UnityEngine.TextAsset>(name) : null;
		return RetrieveDirecltyFormTextFile(shipped != null ? shipped.text : json);
	}

	/// <summary>
	/// Parses JSON text, e.g. a downloaded file. Empty or unreadable text gives default.
	/// </summary>
	public T RetrieveDirecltyFormTextFile(string json)
	{
		try
		{
			return JsonReader.Deserialize<T>(json);
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("DataStore - unreadable " + typeof(T) + ": " + e.Message);
			return default(T);
		}
	}
}
