using UnityEngine;

public class GamepadSettingVisibility : MonoBehaviour {
	// Use this for initialization
	void Awake () {

#if !UNITY_IPHONE && !UNITY_ANDROID && (UNITY_WEBPLAYER || UNITY_STANDALONE_WIN)
		gameObject.SetActive(true);	
#else
		gameObject.SetActive(false);	
#endif
	}
}
