using UnityEngine;

public class GameCenterEnabler : MonoBehaviour {
	
	public const string GOOGLE_PLAYGAMES_BUTTON = "PlayGames-Button-3d";
	
	#region Monobehaviour

	void Awake ()
	{
#if UNITY_ANDROID && RFM_NGUI
		gameObject.SetActive(true);
		
		LoadGameCenter();
#else
		gameObject.SetActive(false);
#endif
	}
	
	#endregion
	
	void LoadGameCenter()
	{	
		SetGooglePlayGamesButton();
		gameObject.SetActive(true);
	}
	
	void SetGooglePlayGamesButton()
	{
		GameObject googlePlayBtn = gameObject;
		if(googlePlayBtn != null)
		{
			googlePlayBtn.GetComponent<UIButton>().normalSprite = 
					googlePlayBtn.GetComponent<UIButton>().hoverSprite =
					googlePlayBtn.GetComponent<UIButton>().pressedSprite =
					googlePlayBtn.GetComponent<UIButton>().disabledSprite = GOOGLE_PLAYGAMES_BUTTON;
		}
	}
}
