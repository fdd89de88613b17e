using UnityEngine;
using System;

public class MultiplayerManager 
	: MonoBehaviour
{    
    // Singleton pattern
    private static MultiplayerManager instance;     
    /// <summary>
    /// Lazy singleton: it uses an existing instance in the scene, or creates one that survives
    /// scene loads. If there are duplicates it logs an error and returns the first one found.
    /// </summary>
    public static MultiplayerManager Instance {
        get {
            if (instance == null)
            {
                instance = (MultiplayerManager) FindObjectOfType(typeof(MultiplayerManager));
				
				if (FindObjectsOfType(typeof(MultiplayerManager)).Length > 1)
                {
					Debug.LogError("[MultiplayerManager Singleton] Something went really wrong " +
						" - there should never be more than 1 singleton!" +
						" Reopenning the scene might fix it.");
					return instance;
				}
				
				if (instance == null)
                {
					GameObject singleton = new GameObject();
					instance = singleton.AddComponent<MultiplayerManager>();
					singleton.name = "(MultiplayerManager) " + typeof(MultiplayerManager).ToString();
					DontDestroyOnLoad(singleton);
					
					Debug.Log("[MultiplayerManager Singleton] An instance of " + typeof(MultiplayerManager) + 
						" is needed in the scene, so '" + singleton +
						"' was created with DontDestroyOnLoad.");
				} else {
					Debug.Log("[MultiplayerManager Singleton] Using instance already created: " +
						instance.gameObject.name);
				}
			}
			
			return instance;
		}
    }

    //Event to move a cube to the left
    public event Action OnCubeMoveLeft;
    
    //Event to move a cube to the right
    public event Action OnCubeMoveRight;

    //Event when matchmaker failed
    public event Action<string> OnMatchmakerFailedEvent;

    //Event when cancelled matchmaker
    public event Action OnMatchmakerCancelled;

    //Event when a string message is received
    public static event Action<string> OnReceivedStringData;

    //Event when a byte[] message is received
    public static event Action<byte[]> OnReceivedRawData;

    //Boolean to check if a user is currently connected to the multiplayer channel
    public bool isConnected = false;

    //Current player ID
    public string playerID;  

    //Array of currently connected players
    public string[] playersConnected;
    public string[] opponents;
    public string[] players;

    //Initialize the MultiplayerManager - iOS
    public void Initialize () {}
    
    //Actions on request of invite - iOS
    public void InviteRequestReceived()
    {
        ShowMatchMaker();
    }
    
    //Delete all variables - iOS
    public void Clear() {}
    
    //Shows the matchmaker screen - iOS
    public void ShowMatchMaker() {}

    //Called when the players closes or cancels the invite screen to get more players
    public void FriendRequestControllerDismissed()
    {
        Debug.Log("Friend request controller dismissed.");
    }

    //Called when failed to connect to another player
    public void PlayerConnectionFailed(string msg)
    {
        Debug.Log("Player connection failed with message: " + msg);
    }

    //Called when failed to add players to the match
    public void AddPlayersToMatchFailed(string msg)
    {
        Debug.Log("Add players to match failed: " + msg);
    }
    
    //Sends a string message to all players connected
	public void SendRawData(string msg)
    {
		// Returns early when not connected; nothing is sent either way.
		if(!isConnected)
        {
			Debug.Log("Sorry, user is not connected");
			return;
		}
	}
    
    //Sends a string message to all players connected
	public void SendStringData(string msg)
    {
		if (!isConnected)
        {
			Debug.Log("Sorry, user is not connected");
			return;
		}
	}

    //Called when raw data is received by multiplayer
    public static void receivedRawBytes(byte[] bytes)
    {			
		string stringMsg = System.Text.Encoding.UTF8.GetString(bytes);
		Debug.Log("receivedRawBytes: " + stringMsg);
		// Events may have no subscribers, so they are checked for null before raising.
		if(OnReceivedRawData != null)
		{
			OnReceivedRawData(bytes);
		}
		
		if(OnReceivedStringData != null)
		{
			OnReceivedStringData(stringMsg);
		}
	}

    //Called when string data is received by multiplayer
    public void receivedData(string data)
    {    
        Debug.Log("receivedData: " + data);
        if (OnReceivedStringData != null)
        {
            OnReceivedStringData(data);
        }
    }
    
    //Method called after new player is connected - iOS
    public void playerConnected(string playerId)
    {
        Debug.Log("Player connected with ID: " + playerId);
        playerID = playerId;
        isConnected = true;
    }
    
    //Method called after new player disconnects - iOS
	public void playerDisconnected(string playerId)
    {
		Debug.Log("Player disconnected with ID: " + playerId);
        isConnected = false;
        playerID = string.Empty;
	}
    
    //Method called after match is found from matchmaker - iOS
    public void matchmakerFoundMatch(int playerCount)
    {
        // Throws if playersConnected is null or empty.
        Debug.Log("Handshaking with connected players: " + playersConnected[0]);
        
        // Scene name must match a scene in the build list.
        Application.LoadLevel("Scene Online Playground");
    }

    //Method called when matchmaker fails
    public void matchmakerFailedEvent(string match)
    {
        Debug.Log("Match failed: " + match);
        
        //Call the event when the match fails (to open pop up or show error)
        if(OnMatchmakerFailedEvent != null)
        {
            OnMatchmakerFailedEvent(match);
        }
    }

    //Method called when user cancelled matchmaker
    public void matchmakerCancelled()
    {
        Debug.Log ("Matchmaking cancelled");

        //Call the event when the matchmaking is cancelled
        if (OnMatchmakerCancelled != null) 
        {
            OnMatchmakerCancelled();
        }
    }

    //Callback when one cube position is right
    public void Right(string name)
    {
        if (OnCubeMoveRight != null)
        {
            OnCubeMoveRight();
        }
    }

    //Callback when one cube position is left
    public void Left(string name)
    {
        if (OnCubeMoveLeft != null)
        {
            OnCubeMoveLeft();
        }
    }

    //Destroys the MultiplayerManager object
    private void Destroy()
    {
        Clear();
    }
}
