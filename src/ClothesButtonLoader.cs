/*
 * Drives one kit button, picked by option, for either the user or the CPU. It loads the team's kit
 * sprites into the button and enlarges the button whose option matches the kit saved in encrypted
 * prefs. Refreshes happen on enable, when opponent emblems finish loading (CPU buttons only), and
 * 0.1 s after an emblem is selected. Selecting an emblem also records that team as the CPU team.
 * Team name and number are re-read from the blackboard before each sprite load. In team challenge
 * mode, a user button hides itself when no player team index is set.
 */
using UnityEngine;

public class ClothesButtonLoader : MonoBehaviour 
{
    #region plublic variables
    
    /// <summary>
    /// 0 uses the base Cloth folder, 1 the "2a Equipacion" folder, 2 the "3a Equipacion" folder,
    /// and any other value falls back to the base folder.
    /// </summary>
    public int option;
    public bool isCpu;
    public GameObject locked;
    public string playersTeam;
    public int number;
    public PlayerObject selectedPlayer;

    #endregion

    #region private vaiables

    PlayerLoader playerLoader;
    bool previousPlayerWasGoalkeeper;
    #endregion
    
    #region subscriptions

    void Start()
    {
        // Emblem selection stays subscribed for the object's whole life, while the emblem-loaded
        // event is tied to enable and disable.
        EmblemFather.OnEmblemSelected += HandleOnEmblemSelected;

        // playerLoader is only found when a sibling named PlayerStandarMenu exists, and stays null
        // otherwise.
        if(transform.parent.FindChild("PlayerStandarMenu")!= null)
            playerLoader = transform.parent.FindChild("PlayerStandarMenu").GetComponent <PlayerLoader>();
    }
    void OnEnable()
    {
		// A button that hides itself skips subscribing and loading.
		if ( !PlayerHasButtons() ) return;
        EmblemLoader.OnEmblemLoaded += HandleOnOponentEmblemsLoaded;
        // The button named "Clothes1 Button" skips the sprite reload on enable but still gets its
        // scale reset and highlight check.
        if (gameObject.name != "Clothes1 Button")
            ShirtLoader(false);
        // Every refresh resets the scale to 0.6, so buttons whose tween is then disabled stay at
        // that size.
        gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        OptionInitializer();
    }
    void OnDisable()
    {
        CancelInvoke("OptionInitializer");
        EmblemLoader.OnEmblemLoaded -= HandleOnOponentEmblemsLoaded;
    }
    void OnDestroy()
    {
        EmblemFather.OnEmblemSelected -= HandleOnEmblemSelected;
        EmblemLoader.OnEmblemLoaded -= HandleOnOponentEmblemsLoaded;
    }

    void HandleOnOponentEmblemsLoaded ()
    {
        // Only CPU buttons react, reloading team and number before the sprites.
        if(isCpu)
        {
            IDLoader();
            ShirtLoader(false);
            gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            OptionInitializer();
        }
    }
    void HandleOnEmblemSelected(string tag, int index)
    {
		if ( !PlayerHasButtons() ) return;
        // Any emblem selection is stored as the CPU team, for user and CPU buttons alike.
        Blackboard.Instance.cpuPlayerSelectedTeam = tag;
        Invoke("DelayedInit", 0.1f);
    }

    void DelayedInit()
    {
        ShirtLoader(false);
        gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        OptionInitializer();
    }

    #endregion

    #region methods

    /// <summary>
    /// Builds Resources paths from the team name. Goalkeeper kits come from Cloth/Portero, and
    /// others from the folder chosen by option. For example, team "ABC" with option 1 gives
    /// "Tex/Team/ABC/Cloth/2a Equipacion/ABC_Body".
    /// </summary>
    public void ShirtLoader(bool isGoalkeeper)
    {
        UI2DSprite mainPlayerBody = gameObject.GetComponent<UI2DSprite>();

        UI2DSprite rightShoulder = transform.FindChild("Right Shoulder").GetComponent<UI2DSprite>();

        UI2DSprite leftShoulder = transform.FindChild("Left Shoulder").GetComponent<UI2DSprite>();

        // Stops when any of the three sprite components is absent, before any sprite is loaded.
        if (!mainPlayerBody || !rightShoulder || !leftShoulder)
            return;
        // Player Number assign
        IDLoader();
 
        string bodyPath;
        string rightPath;
        string leftPath;

        if (isGoalkeeper)
        {
            bodyPath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + playersTeam + "_Body";
            rightPath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + playersTeam + "_Shoulder_Right";
            leftPath = "Tex/Team/" + playersTeam + "/Cloth/Portero/" + playersTeam + "_Shoulder_Left";
        }
        else
        {
            switch (option)
            {
                case 0:
                    bodyPath = "Tex/Team/" + playersTeam + "/Cloth/" + playersTeam + "_Body";
                    rightPath = "Tex/Team/" + playersTeam + "/Cloth/" + playersTeam + "_Shoulder_Right";
                    leftPath = "Tex/Team/" + playersTeam + "/Cloth/" + playersTeam + "_Shoulder_Left";
                    break;

                case 1:
                    bodyPath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + playersTeam + "_Body";
                    rightPath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + playersTeam + "_Shoulder_Right";
                    leftPath = "Tex/Team/" + playersTeam + "/Cloth/2a Equipacion/" + playersTeam + "_Shoulder_Left";
                    break;

                case 2:
                    bodyPath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + playersTeam + "_Body";
                    rightPath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + playersTeam + "_Shoulder_Right";
                    leftPath = "Tex/Team/" + playersTeam + "/Cloth/3a Equipacion/" + playersTeam + "_Shoulder_Left";
                    break;
                default:
                    bodyPath = "Tex/Team/" + playersTeam + "/Cloth/" + playersTeam + "_Body";
                    rightPath = "Tex/Team/" + playersTeam + "/Cloth/" + playersTeam + "_Shoulder_Right";
                    leftPath = "Tex/Team/" + playersTeam + "/Cloth/" + playersTeam + "_Shoulder_Left";
                    break;
            }
        }

        // Resources.Load returns null for a missing path, which leaves that sprite empty.
        Sprite s = (Sprite)Resources.Load(bodyPath, typeof(Sprite));
        Sprite right_shoulder = (Sprite)Resources.Load(rightPath, typeof(Sprite));
        Sprite left_shoulder = (Sprite)Resources.Load(leftPath, typeof(Sprite));

        mainPlayerBody.sprite2D = s;
        rightShoulder.sprite2D = right_shoulder;
        leftShoulder.sprite2D = left_shoulder;

        UIButton button = GetComponent<UIButton>();
        // The body sprite is used for all four button states, so hovering, pressing or disabling
        // does not change the kit image.
        button.normalSprite2D = s;
        button.hoverSprite2D = s;
        button.pressedSprite2D = s;
        button.disabledSprite2D = s;

        // Releases sprites from the previous kit once nothing references them.
        Resources.UnloadUnusedAssets();
    }

    void IDLoader()
    {
        if(isCpu)
        {
            playersTeam = Blackboard.Instance.cpuPlayerSelectedTeam;
            number = Blackboard.Instance.cpuPlayerSelectedID;
        }
        else
        {
            playersTeam = Blackboard.Instance.userPlayerSelectedTeam;
            number = Blackboard.Instance.userPlayerSelectedID;
        }
    }
    
    bool PlayerHasButtons()
	{
		// Only a user button in team challenge mode with playerTeamIndex -1 is hidden, and every
		// CPU button returns true.
		if( !isCpu && Blackboard.Instance.playerTeamIndex == -1 && Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge )
		{
			gameObject.SetActive( false );
			return false;
		}
		return true;
	}
    void OptionInitializer()
    {
        // Saved kit choices are keyed per team. For example, team "ABC" reads "ABC_EQ_User" and
        // "ABC_EQ_CPU", defaulting to 0.
        int playerOption = EncryptedPlayerPrefs.GetInt(Blackboard.Instance.userPlayerSelectedTeam + "_EQ_User", 0);
        int cpuOption = EncryptedPlayerPrefs.GetInt(Blackboard.Instance.cpuPlayerSelectedTeam + "_EQ_CPU", 0);

        if (Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge)
		{
			// In team challenge mode, a user button with a set team index uses the editor player's
			// saved kit instead.
			if(!isCpu && Blackboard.Instance.playerTeamIndex != -1)
                playerOption = EncryptedPlayerPrefs.GetInt("Editor_Player_EQ", 0);
		}

        if (!isCpu)
        {
             //if the equipement button equals the user selected equipment, scale it up
            if (option == playerOption)
            {
                var tween = gameObject.GetComponent<TweenScale>();
                tween.enabled = true;
                tween.PlayForward();

            }
            else
            {
                gameObject.GetComponent<TweenScale>().enabled = false;
            }
        }
        else
        {
            //if the equipement button equals the cpu selected equipment, scale it up
            if (option == cpuOption)
            {
                var tween = gameObject.GetComponent<TweenScale>();
                tween.enabled = true;
                tween.PlayForward();
            }
            else
            {
                gameObject.GetComponent<TweenScale>().enabled = false;
            }
        }
    }
    #endregion
}
