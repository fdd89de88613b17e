using UnityEngine;
using JsonFx.Json;
using LitJson;

/// <summary>
/// Power up in app gift.
/// Implementation of Gift Item Class
/// Sets power up locked status as unlocked
/// </summary>
public class PowerUpInappGift : InappGift
{
	/// <summary>
	/// Represents the gift sprite UI
	/// </summary>
	public UISprite PowerUpSprite;
	/// <summary>
	/// Represents the power up name UI
	/// </summary>
	public UILabel PowerUpName;
	/// <summary>
	/// Represents the power up gift power up enumeration
	/// </summary>
	public PowerUpsEnumeration PowerUp;
	
	/// <summary>
	/// Power ups enumeration.
	/// It must match with the id's recorded in the MenuManager power ups structure
	/// Defines available gift power ups
	/// </summary>
	public enum PowerUpsEnumeration {
		yellow_missile=13,
		dragon_ball=7,
		white_storm =32,
		diabolic_poison = 33,
		stellar_cold = 29,
		southern_charm = 20,
		ocean_typhon = 19,
		invincible_lions = 11,
		assasin_whirl = 15,
		orange_machine = 30,
		volcanic_rainfall = 5,
		solar_fire =31,
		infernal_thunder =3,
		devil_bird = 1,
		ice_blizzard = 10,
		falling_star =18,
		mystic_haze =22,
		radioactive_storm =14,
		lethal_toxine =26,
		deep_blue = 23

	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		// Unlike GiftItNow, a missing id is not checked here, so index -1 makes the list lookup
		// throw.
		int powerUpIndexInMenuManager = GetPowerUpIndexInMenuManager();
		PowerUpSprite.spriteName= MenuManager.Instance.powerupsList[powerUpIndexInMenuManager]["privateName"]+"_Stroked";
		PowerUpName.text = MenuManager.Instance.powerupsList[powerUpIndexInMenuManager]["publicName"];
		PowerUpSprite.GetAtlasSprite();
	}
	
	/// <summary>
	/// Gifts it.
	/// </summary>
	public override void GiftItNow(){
		int powerUpIndexInMenuManager = GetPowerUpIndexInMenuManager();
		// GetPowerUpIndexInMenuManager returns -1 when no entry has this id, and then nothing is
		// unlocked.
		if (powerUpIndexInMenuManager >= 0){
			UnityEngine.Debug.Log("Unlocking Power up "+MenuManager.Instance.powerupsList[powerUpIndexInMenuManager]["publicName"]+" as a free gift");
			// Both the string flag in powerupsList and the bool in powerupStatus are cleared so
			// the two views agree.
			MenuManager.Instance.powerupsList[powerUpIndexInMenuManager]["locked"] = "false";
			MenuManager.Instance.powerupStatus[powerUpIndexInMenuManager]= false;
			// Only powerupStatus is written to LockedPowerUps.json; the string flag is not saved
			// by this call.
			string jsonString = JsonMapper.ToJson(MenuManager.Instance.powerupStatus);
			UnityEngine.Debug.Log ("Saving PowerUps Json...");
			FileUtils.Save( jsonString, "LockedPowerUps", "json" );
		}
	}
	
	/// <summary>
	/// Gets the index of the power up in menu manager.
	/// </summary>
	/// <returns>The power up in menu manager.</returns>
	private int GetPowerUpIndexInMenuManager(){
		for ( int index = 0; index < MenuManager.Instance.powerupsList.Count; index++ ){
			// Ids are stored as strings, so "07" and "7" both parse to 7 and match dragon_ball.
			if ( int.Parse(MenuManager.Instance.powerupsList[index]["id"]) == ( int)PowerUp) return index;
		}
		return -1;
	}
	
}
