using UnityEngine;

/// <summary>
/// Online HUD that draws nothing.
/// </summary>
public class OnlineGUIManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

	void OnGUI()
	{
	}
}
