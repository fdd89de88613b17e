using UnityEngine;

/// <summary>
/// "Loader Scene": opens the scene Blackboard.sceneToLoad names.
/// </summary>
public class LoaderSceneManager : MonoBehaviour {

	void Start() {
		Application.LoadLevel(Singleton<Blackboard>.Instance.sceneToLoad == Blackboard.Scene.PreGame ? "Pre Match Loader Scene" : "Menu Scene");
	}
}
