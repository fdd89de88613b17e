/*
 * Holds inspector references to three settings objects; its OnEnable does nothing with them.
 */
using UnityEngine;

public class EveryplayButtonEnabler : MonoBehaviour {
	
	public	GameObject	everyplaySettingsButton;
	public	GameObject languageSettingsButton;
	public	GameObject everyplaySettingsInfoLabel;

	#region MonoBehaviour Functions
	void OnEnable () {
	}
	#endregion
}
