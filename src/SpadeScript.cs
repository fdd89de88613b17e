using UnityEngine;

/// <summary>
/// Swipe helper of the tutorial. trailGo holds the swipe animations the first-launch tutorial
/// hides.
/// </summary>
public class SpadeScript : MonoBehaviour {

	public static SpadeScript Instance;

	public GameObject trailGo;

	void Awake () {
		Instance = this;
	}
}
