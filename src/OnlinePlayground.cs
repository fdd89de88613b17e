using UnityEngine;

public class OnlinePlayground : MonoBehaviour 
{
	public OnlinePlayground()
    {}
	
	void Awake ()
    {}

	// Use this for initialization
	void Start ()
    {
		// The loop only skips entries and has no effect.
		GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");
		foreach (GameObject user in players)
		{
			if(user.name == this.name)
			{
				continue; // This is mine, then does nothing
			}
		}
		// Subscribing through Instance can create the MultiplayerManager when none exists.
		MultiplayerManager.Instance.OnCubeMoveLeft += MoveTheCubeToTheLeft;
		MultiplayerManager.Instance.OnCubeMoveRight += MoveTheCubeToTheRight;
	}
	
	public void MoveTheCubeToTheRight ()
    {
		gameObject.transform.position += Vector3.right;
	}

	public void MoveTheCubeToTheLeft ()
    {
		gameObject.transform.position += Vector3.left;
	}

	// Update is called once per frame
	void Update ()
    {
	
	}

	void OnDestroy ()
	{
		Destroy();
	}

	/// <summary>
	/// A private method named Destroy is not a Unity callback, so OnDestroy calls it.
	/// </summary>
	private void Destroy()
	{
		// IMPORTANT : guess what ? The event subscription will not be destroyed automatically
		// so we have to do it on destroy or you gonna have memory leaks.
		
		MultiplayerManager.Instance.OnCubeMoveLeft -= MoveTheCubeToTheLeft;
		MultiplayerManager.Instance.OnCubeMoveRight -= MoveTheCubeToTheRight;
	}
}
