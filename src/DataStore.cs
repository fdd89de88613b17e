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
	/// Gives default (null for classes) when nothing is stored under name.
	/// </summary>
	public T Retrieve(string name)
	{
		return RetrieveDirecltyFormTextFile(DataUtils.Retrieve(name));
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
