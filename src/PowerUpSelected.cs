/*
 * Shows the player's selected power-up as a texture and records its MenuManager entry on the
 * Blackboard. It refreshes on enable and whenever MenuManager raises OnSelectedPowerUp. Opponent
 * instances skip the update.
 */
using UnityEngine;

public class PowerUpSelected : MonoBehaviour {

	public bool IsOpponent; 

	void Start () {			
	}


	void OnEnable() {
		TheUserDidSelectANewPowerUp();
		if(MenuManager.Instance)
			MenuManager.Instance.OnSelectedPowerUp += TheUserDidSelectANewPowerUp;
			

	
	}
	
	void OnDisable() {
		if (MenuManager.Instance) {
			MenuManager.Instance.OnSelectedPowerUp -= TheUserDidSelectANewPowerUp;			
		}	
	}

	public void TheUserDidSelectANewPowerUp () {

		if (IsOpponent) {
			return;
		}
		
		if(MenuManager.Instance != null && MenuManager.Instance.powerupsList != null ){
			for (int i = 0; i < MenuManager.Instance.powerupsList.Count; i++) {
				// Ids are compared as text, so the selected id is padded to two digits: 7 becomes
				// "07", and 13 stays "13".
				if (MenuManager.Instance.powerupsList[i]["id"] == Singleton<Blackboard>.Instance.selectedPowerup.ToString("D2")) {
					string powerUpName = "PowerUps_Menu/" + MenuManager.Instance.powerupsList[i]["privateName"]+"_Stroked";
					GetComponent<UITexture>().mainTexture = (Texture)Resources.Load(powerUpName, typeof(Texture));
					Singleton<Blackboard>.Instance.userPowerUpEntry = MenuManager.Instance.powerupsList[i];
					break;
				}
			}
		}
	}
}
