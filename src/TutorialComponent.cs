using UnityEngine;

/// <summary>
/// Script on the tutorial prefab. Its close button calls CloseTutorial, which tells the listener
/// (SingletonTutorial destroys the whole tutorial) and hides this part at once.
/// </summary>
public class TutorialComponent : MonoBehaviour {

	public delegate void TutorialComponentDelegate();
	public TutorialComponentDelegate componentAbstract;

	public void CloseTutorial () {
		if (componentAbstract != null) {
			componentAbstract();
		}

		gameObject.SetActive(false);
	}
}
