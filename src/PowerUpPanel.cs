/*
 * Subscribes RefreshPowerupInfo to MenuManager's team-selection event on Awake, runs it once at
 * Start, and unsubscribes on destroy.
 */
using UnityEngine;

public class PowerUpPanel : MonoBehaviour 
{

public GameObject selectedPowerup;

void Awake () {			
	MenuManager.Instance.OnSelectedTeam += RefreshPowerupInfo;
}

void Start(){
	RefreshPowerupInfo();
}

public void RefreshPowerupInfo(){
}

void OnDestroy(){
	if( MenuManager.Instance != null )
		MenuManager.Instance.OnSelectedTeam -= RefreshPowerupInfo;
}
 }
