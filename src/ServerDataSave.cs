/// <summary>
/// Remote game configuration held by LoadServerData: A/B test group, switches, limits and URLs.
/// </summary>
public class ServerDataSave
{
	public bool atlasQualityDinamicChange;
	public int atlasQualityResolutionCutInPixels;
	public string BRIBERIXAdvertisementAndroid;
	public int BRIBERIXAdvertisementVersion;
	public string facebookAndroidLikeApp;
	public string facebookLikeApp;
	public string facebookLikeURL;
	public string googlePlayStoreRateURL;
	public int improveYourSkillsMessage;
	public bool scheduleLocalAlerts;
	public string testModePushed;
	public int videosPerDay;
}
