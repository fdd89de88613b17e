using System.Collections.Generic;

/// <summary>
/// The "more apps" feed: one entry per app with the keys position, icon, urlStore, bundleId and name.
/// </summary>
public class MoreAppsData
{
	public List<Dictionary<string, string>> apps = new List<Dictionary<string, string>>();
}
