/*
 * Drives the player avatar in the character editor by putting face, hair, beard, skin and clothing
 * sprites on tagged SpriteRenderers under this GameObject and saving each choice to
 * EncryptedPlayerPrefs. Start draws the whole avatar from the current selection fields, then
 * listens for the OnAssetSelected event and for menu changes, and redraws everything whenever the
 * editor menu is entered. Each selection updates one selection field, loads the matching sprite,
 * saves the path, and then asks Blackboard to write the editor player to JSON. Head and skin
 * changes spread to other parts: a new head moves the beard to the selector's head type, and the
 * hair too when hair is saved, while a new skin rewrites the head's skin code, the limb sprites
 * and the eye variant.
 */
using UnityEngine;

/// <summary>
/// The selection fields (headSelected, hairSelected and the rest), isSavenHair, skinColorSelected
/// and OnAssetSelected are inherited rather than declared here, and the methods below read and
/// rewrite them in place.
/// </summary>
public class EditorPlayerLoader : PlayerEditorFather
{
	/// <summary>
	/// Supplies the current head type, skin colour and skin folder prefix. InitialPlayerLoader
	/// reaches GetSkinPath through SkinChange during Start, so this must be assigned before Start
	/// runs.
	/// </summary>
	public BodyPartSelectorController selectorController;

	// Use this for initialization
	void Start ()
    {
		// The avatar is drawn from the stored fields before any handler is attached, so the first
		// frame already matches the saved selection.
		InitialPlayerLoader();

		OnAssetSelected += HandleOnAssetSelected;

		// Entering the editor menu again triggers a full redraw through HandleOnMenuChanged.
		MenuManager.Instance.OnMenuChanged += HandleOnMenuChanged;
	}

	void OnDestroy ()
    {
		// Both subscriptions are removed so a destroyed loader is not called back by the event or
		// the menu manager.
		OnAssetSelected -= HandleOnAssetSelected;

		// Unity's implicit bool on the singleton skips the unsubscribe when the menu manager is
		// already gone, for example during scene teardown.
		if (MenuManager.Instance)
			MenuManager.Instance.OnMenuChanged -= HandleOnMenuChanged;
	}

    void HandleOnAssetSelected(BodyPart bodyPart, string path)
    {
        // There is no default branch, so a BodyPart value not listed here changes nothing but
        // still reaches the JSON save at the end.
        switch (bodyPart)
        {
            case BodyPart.Head:
                
                headSelected = path;
                // The head path is loaded exactly as given, with no skin-code rewrite; that
                // rewrite happens only on a skin change or in InitialPlayerLoader.
                LoadAssetToPlayer(bodyTag.Head.ToString(), headSelected);

                 // A beard path containing "No_Beard" means the beard renderer is emptied instead
                 // of loading a sprite.
                 if (beardSelected.Contains("No_Beard"))
                 {
                     LoadNothingToPlayer(bodyTag.Beard.ToString());
                 }
                 else
                 {
                     // BeardDependingOnHeadChange also rewrites beardSelected. For example, a
                     // beard path with "_HN" becomes "_HR" when the selector's head type is Round.
                     LoadAssetToPlayer(bodyTag.Beard.ToString(), BeardDependingOnHeadChange());
                 }

                // Hair follows the head shape only when isSavenHair is set; otherwise the hair
                // sprite and its saved path stay as they were.
                if (isSavenHair)
                {
                    LoadAssetToPlayer(bodyTag.Hair.ToString(), SavenHairDependingOnHeadChange());
                    // This runs after SavenHairDependingOnHeadChange has written the rewritten
                    // path back into hairSelected, so the saved value matches the displayed hair.
                    EncryptedPlayerPrefs.SetString(pathsKeys.Hair_path.ToString(), hairSelected);
                }

                EncryptedPlayerPrefs.SetString(pathsKeys.Head_path.ToString(), headSelected);
                // beardSelected is saved after the rewrite above; in the "No_Beard" case it is
                // saved unchanged.
                EncryptedPlayerPrefs.SetString(pathsKeys.Beard_path.ToString(), beardSelected);
                break;

            case BodyPart.Hair:

                hairSelected = path;
                // "No_Hair" works like "No_Beard": the hair renderer is cleared instead of loaded.
                if (hairSelected.Contains("No_Hair"))
                    LoadNothingToPlayer(bodyTag.Hair.ToString());
                else
                    LoadAssetToPlayer(bodyTag.Hair.ToString(), hairSelected);

                EncryptedPlayerPrefs.SetString(pathsKeys.Hair_path.ToString(), hairSelected);
                break;
            
            case BodyPart.Eyes:

                eyesSelected = path;
                // Eyes and mouth go to the Eye_Normal and Mouth_Normal tagged renderers.
                LoadAssetToPlayer(bodyTag.Eye_Normal.ToString(), eyesSelected);

                EncryptedPlayerPrefs.SetString(pathsKeys.Eyes_path.ToString(), eyesSelected);
                break;

            case BodyPart.Nose:

                noseSelected = path;
                LoadAssetToPlayer(bodyTag.Nose.ToString(), noseSelected);

                EncryptedPlayerPrefs.SetString(pathsKeys.Nose_path.ToString(), noseSelected);
                break;
            
            case BodyPart.Mouth:

                mouthSelected = path;
                LoadAssetToPlayer(bodyTag.Mouth_Normal.ToString(), mouthSelected);

                EncryptedPlayerPrefs.SetString(pathsKeys.Mouth_path.ToString(), mouthSelected);
                break;

            case BodyPart.Beard:

                beardSelected = path;

                if (beardSelected.Contains("No_Beard"))
                {
                    LoadNothingToPlayer(bodyTag.Beard.ToString());
                }
                else
                {
                    LoadAssetToPlayer(bodyTag.Beard.ToString(), beardSelected);
                }

                EncryptedPlayerPrefs.SetString(pathsKeys.Beard_path.ToString(), beardSelected);
                break;

            case BodyPart.Skin:

                // The incoming path is treated as a head path whose skin code ("B_Head", "M_Head",
                // "N_Head" or "R_Head") picks the new skin. HeadSkinChange then rewrites
                // headSelected to match.
                SkinChange(path);
                path = headSelected;
                // The headSelected rewritten by SkinChange is stored, so the saved head keeps the
                // shape part of the displayed head.
                EncryptedPlayerPrefs.SetString(pathsKeys.Head_path.ToString(), path);
                // This stores the same skinColorSelected value that BodySkinChange has already
                // written.
                EncryptedPlayerPrefs.SetString(pathsKeys.Skin_path.ToString(), skinColorSelected.ToString());
                // Eyes are saved here because EyesSkinChange may have swapped the eye variant
                // between "Normal_N" and "Normal_B".
                EncryptedPlayerPrefs.SetString(pathsKeys.Eyes_path.ToString(), eyesSelected);
                break;
        }

        // The JSON save runs after every selection, including the ones that only change the
        // display.
        Blackboard.Instance.SaveEditorPlayerToJson();
    }

    void HandleOnMenuChanged(string obj)
    {
        // Only an exact, case-sensitive match on this menu name triggers the redraw.
        if (obj == "Editor Menu")
            InitialPlayerLoader();
    }

    /// <summary>
    /// Redraws every part from the current fields in a fixed order: head, hair, eyes, nose, mouth,
    /// beard, then skin-dependent parts, then clothes. Hair and beard respect their "No_" markers,
    /// as in the selection handler.
    /// </summary>
    void InitialPlayerLoader()
    {
        LoadAssetToPlayer(bodyTag.Head.ToString(), headSelected);

        if (hairSelected.Contains("No_Hair"))
        {
            LoadNothingToPlayer(bodyTag.Hair.ToString());
        }
        else
        {
            LoadAssetToPlayer(bodyTag.Hair.ToString(), hairSelected);
        }

        LoadAssetToPlayer(bodyTag.Eye_Normal.ToString(), eyesSelected);
        LoadAssetToPlayer(bodyTag.Nose.ToString(), noseSelected);
        LoadAssetToPlayer(bodyTag.Mouth_Normal.ToString(), mouthSelected);

        if (beardSelected.Contains("No_Beard"))
        {
            LoadNothingToPlayer(bodyTag.Beard.ToString());
        }
        else
        {
            LoadAssetToPlayer(bodyTag.Beard.ToString(), beardSelected);
        }

        // Passing headSelected as the new head means HeadSkinChange finds the same skin code on
        // both sides and keeps the head path as it is, only reloading it. The call still rebuilds
        // the limbs from the selector's skin and adjusts the eyes.
        SkinChange(headSelected);

        // Clothes come last and do not depend on any face or skin field.
        LoadClothesToPlayer();
    }

    /// <summary>
    /// Head, then body, then eyes. None of the three depends on another's output: the head uses its
    /// argument, the body uses the selector's skin path, and the eyes use the selector's skin
    /// colour.
    /// </summary>
    void SkinChange(string headPath)
    {
        HeadSkinChange(headPath);
        BodySkinChange();
        EyesSkinChange();
    }

    /// <summary>
    /// Moves headSelected to the skin code found in the new path while keeping the rest of the
    /// current head path. For example, current "…N_Head…" with new "…B_Head…" gives "…B_Head…"
    /// through Replace. When both carry the same code, the new path replaces headSelected outright.
    /// </summary>
    void HeadSkinChange(string path)
    {
        // The codes are checked in B, M, N, R order with else-if, so only the first code found in
        // path counts. If path carries none of them, headSelected is left unchanged but is still
        // reloaded below.
        if (path.Contains("B_Head"))
        {
            if (headSelected.Contains("B_Head"))
            {
                headSelected = path;
            }
            else if (headSelected.Contains("M_Head"))
            {
                headSelected = headSelected.Replace("M_Head", "B_Head");
            }
            else if (headSelected.Contains("N_Head"))
            {
                headSelected = headSelected.Replace("N_Head", "B_Head");
            }
            else if (headSelected.Contains("R_Head"))
            {
                headSelected = headSelected.Replace("R_Head", "B_Head");
            }
        }
        else if (path.Contains("M_Head"))
        {
            if (headSelected.Contains("B_Head"))
            {
                headSelected = headSelected.Replace("B_Head", "M_Head");
            }
            else if (headSelected.Contains("M_Head"))
            {
                headSelected = path;
            }
            else if (headSelected.Contains("N_Head"))
            {
                headSelected = headSelected.Replace("N_Head", "M_Head");
            }
            else if (headSelected.Contains("R_Head"))
            {
                headSelected = headSelected.Replace("R_Head", "M_Head");
            }
        }
        else if (path.Contains("N_Head"))
        {
            if (headSelected.Contains("B_Head"))
            {
                headSelected = headSelected.Replace("B_Head", "N_Head");
            }
            else if (headSelected.Contains("M_Head"))
            {
                headSelected = headSelected.Replace("M_Head", "N_Head");
            }
            else if (headSelected.Contains("N_Head"))
            {
                headSelected = path;
            }
            else if (headSelected.Contains("R_Head"))
            {
                headSelected = headSelected.Replace("R_Head", "N_Head");
            }
        }
        else if (path.Contains("R_Head"))
        {
            if (headSelected.Contains("B_Head"))
            {
                headSelected = headSelected.Replace("B_Head", "R_Head");
            }
            else if (headSelected.Contains("M_Head"))
            {
                headSelected = headSelected.Replace("M_Head", "R_Head");
            }
            else if (headSelected.Contains("N_Head"))
            {
                headSelected = headSelected.Replace("N_Head", "R_Head");
            }
            else if (headSelected.Contains("R_Head"))
            {
                headSelected = path;
            }
        }

        // The head is reloaded in every case, even when nothing matched and headSelected did not
        // change.
        LoadAssetToPlayer(bodyTag.Head.ToString(), headSelected);
    }

    void BodySkinChange()
    {
        // The selector's skin path is used as a folder prefix, and each limb path is that prefix
        // followed by the tag's enum name (for example, the prefix then "Arm_Left").
        string path = selectorController.GetSkinPath();
        // The skin colour is saved here as well as in the Skin case, so a redraw through
        // InitialPlayerLoader also stores it.
        EncryptedPlayerPrefs.SetString(pathsKeys.Skin_path.ToString(), skinColorSelected.ToString());

        // Concatenating an enum with a string uses the enum's name, so each limb's asset file must
        // be named exactly after its bodyTag member.
        leftArmSelected = path + bodyTag.Arm_Left;
        rightArmSelected = path + bodyTag.Arm_Right;
        leftHandSelected = path + bodyTag.Hand_Left;
        rightHandSelected = path + bodyTag.Hand_Right;        
        leftLegSelected = path + bodyTag.Leg_Left;
        rightLegSelected = path + bodyTag.Leg_Right;

        LoadAssetToPlayer(bodyTag.Arm_Left.ToString(), leftArmSelected);
        LoadAssetToPlayer(bodyTag.Arm_Right.ToString(), rightArmSelected);
        LoadAssetToPlayer(bodyTag.Hand_Left.ToString(), leftHandSelected);
        LoadAssetToPlayer(bodyTag.Hand_Right.ToString(), rightHandSelected);
        LoadAssetToPlayer(bodyTag.Leg_Left.ToString(), leftLegSelected);
        LoadAssetToPlayer(bodyTag.Leg_Right.ToString(), rightLegSelected);
    }

    void EyesSkinChange()
    {
        // White and Red move the eyes to the "Normal_B" variant, and every other listed colour
        // moves them to "Normal_N". An eye path already on the target variant, or a colour not
        // listed, is left as it is.
        switch (selectorController.skinColor)
        {
            case SkinColor.White:
                if (eyesSelected.Contains("Normal_N"))
                    eyesSelected = eyesSelected.Replace("Normal_N", "Normal_B");
                break;

            case SkinColor.Brown:
                if (eyesSelected.Contains("Normal_B"))
                    eyesSelected = eyesSelected.Replace("Normal_B", "Normal_N");
                break;

            case SkinColor.Black:
                if (eyesSelected.Contains("Normal_B"))
                    eyesSelected = eyesSelected.Replace("Normal_B", "Normal_N");
                break;

            case SkinColor.BlackEbony:
                if (eyesSelected.Contains("Normal_B"))
                    eyesSelected = eyesSelected.Replace("Normal_B", "Normal_N");
                break;

            case SkinColor.BrownMedium:
                if (eyesSelected.Contains("Normal_B"))
                    eyesSelected = eyesSelected.Replace("Normal_B", "Normal_N");
                break;

            case SkinColor.Red:
                if (eyesSelected.Contains("Normal_N"))
                    eyesSelected = eyesSelected.Replace("Normal_N", "Normal_B");
                break;
        }

        // The eyes are reloaded even when no swap happened.
        LoadAssetToPlayer(bodyTag.Eye_Normal.ToString(), eyesSelected);
    }

    /// <summary>
    /// Rewrites the head-shape code in the hair path to match the selector's head type: Long gives
    /// "_HA", Chin "_HM", Normal "_HN", Round "_HR" and Triangular "_HT". It stores the result in
    /// hairSelected and returns it.
    /// </summary>
    string SavenHairDependingOnHeadChange()
    {
        // When hair isn't saved, this logs an error and returns the current hair path untouched,
        // without rewriting anything.
        if (!isSavenHair)
        {
            Debug.LogError("Method: SavenHairDependingOnHeadChange shouldn't be called if hair isn't saved");
            return hairSelected;
        }

        string path = hairSelected;

        // In each case the target code is left out of the else-if chain. A path already on the
        // target is unchanged, and only the first other code found is replaced (every occurrence
        // of it). Example: head type Chin with "…_HT…" gives "…_HM…".
        switch (selectorController.headType)
        {
            case HeadType.Long:
                if (path.Contains("_HM"))
                {
                    path = path.Replace("_HM", "_HA");
                }
                else if (path.Contains("_HN"))
                {
                    path = path.Replace("_HN", "_HA");
                }
                else if (path.Contains("_HR"))
                {
                    path = path.Replace("_HR", "_HA");
                }
                else if (path.Contains("_HT"))
                {
                    path = path.Replace("_HT", "_HA");
                }                
                break;

            case HeadType.Chin:
                if (path.Contains("_HA"))
                {
                    path = path.Replace("_HA", "_HM");
                }
                else if (path.Contains("_HN"))
                {
                    path = path.Replace("_HN", "_HM");
                }
                else if (path.Contains("_HR"))
                {
                    path = path.Replace("_HR", "_HM");
                }
                else if (path.Contains("_HT"))
                {
                    path = path.Replace("_HT", "_HM");
                }                
                break;

            case HeadType.Normal:
                if (path.Contains("_HA"))
                {
                    path = path.Replace("_HA", "_HN");
                }
                else if (path.Contains("_HM"))
                {
                    path = path.Replace("_HM", "_HN");
                }
                else if (path.Contains("_HR"))
                {
                    path = path.Replace("_HR", "_HN");
                }
                else if (path.Contains("_HT"))
                {
                    path = path.Replace("_HT", "_HN");
                }                
                break;

            case HeadType.Round:
                if (path.Contains("_HA"))
                {
                    path = path.Replace("_HA", "_HR");
                }
                else if (path.Contains("_HM"))
                {
                    path = path.Replace("_HM", "_HR");
                }
                else if (path.Contains("_HN"))
                {
                    path = path.Replace("_HN", "_HR");
                }
                else if (path.Contains("_HT"))
                {
                    path = path.Replace("_HT", "_HR");
                }                
                break;

            case HeadType.Triangular:
                if (path.Contains("_HA"))
                {
                    path = path.Replace("_HA", "_HT");
                }
                else if (path.Contains("_HM"))
                {
                    path = path.Replace("_HM", "_HT");
                }
                else if (path.Contains("_HN"))
                {
                    path = path.Replace("_HN", "_HT");
                }
                else if (path.Contains("_HR"))
                {
                    path = path.Replace("_HR", "_HT");
                }                
                break;
        }

        // The write-back is what lets the caller save hairSelected afterwards and get the
        // rewritten path.
        hairSelected = path;

        return path;
    }

    /// <summary>
    /// Applies the same head-type code mapping as the hair version to beardSelected, but with no
    /// guard, so it always rewrites and stores the beard path. The Head case calls it only when the
    /// beard is not "No_Beard".
    /// </summary>
    string BeardDependingOnHeadChange()
    {
        string path = beardSelected;

        switch (selectorController.headType)
        {
            case HeadType.Long:
                if (path.Contains("_HM"))
                {
                    path = path.Replace("_HM", "_HA");
                }
                else if (path.Contains("_HN"))
                {
                    path = path.Replace("_HN", "_HA");
                }
                else if (path.Contains("_HR"))
                {
                    path = path.Replace("_HR", "_HA");
                }
                else if (path.Contains("_HT"))
                {
                    path = path.Replace("_HT", "_HA");
                }
                break;

            case HeadType.Chin:
                if (path.Contains("_HA"))
                {
                    path = path.Replace("_HA", "_HM");
                }
                else if (path.Contains("_HN"))
                {
                    path = path.Replace("_HN", "_HM");
                }
                else if (path.Contains("_HR"))
                {
                    path = path.Replace("_HR", "_HM");
                }
                else if (path.Contains("_HT"))
                {
                    path = path.Replace("_HT", "_HM");
                }                
                break;

            case HeadType.Normal:
                if (path.Contains("_HA"))
                {
                    path = path.Replace("_HA", "_HN");
                }
                else if (path.Contains("_HM"))
                {
                    path = path.Replace("_HM", "_HN");
                }
                else if (path.Contains("_HR"))
                {
                    path = path.Replace("_HR", "_HN");
                }
                else if (path.Contains("_HT"))
                {
                    path = path.Replace("_HT", "_HN");
                }                
                break;

            case HeadType.Round:
                if (path.Contains("_HA"))
                {
                    path = path.Replace("_HA", "_HR");
                }
                else if (path.Contains("_HM"))
                {
                    path = path.Replace("_HM", "_HR");
                }
                else if (path.Contains("_HN"))
                {
                    path = path.Replace("_HN", "_HR");
                }
                else if (path.Contains("_HT"))
                {
                    path = path.Replace("_HT", "_HR");
                }                
                break;

            case HeadType.Triangular:
                if (path.Contains("_HA"))
                {
                    path = path.Replace("_HA", "_HT");
                }
                else if (path.Contains("_HM"))
                {
                    path = path.Replace("_HM", "_HT");
                }
                else if (path.Contains("_HN"))
                {
                    path = path.Replace("_HN", "_HT");
                }
                else if (path.Contains("_HR"))
                {
                    path = path.Replace("_HR", "_HT");
                }                
                break;
        }

        beardSelected = path;

        return path;
    }

    void LoadClothesToPlayer()
    {
        // A TeamChallenge player with no team (index -1) gets a fixed neutral kit, whatever the
        // saved kit choice or team tag.
        if (Blackboard.Instance.playerTeamIndex == -1 && Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge)
        {
            LoadAssetToPlayer(ClothesTag.Body.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Body");
            LoadAssetToPlayer(ClothesTag.Shorts_Left.ToString(), "Tex/Team/Val/Cloth/Val_Shorts_Left");
            LoadAssetToPlayer(ClothesTag.Shorts_Right.ToString(), "Tex/Team/Val/Cloth/Val_Shorts_Right");
            LoadAssetToPlayer(ClothesTag.Shoulder_Left.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Shoulder_Left");
            LoadAssetToPlayer(ClothesTag.Shoulder_Right.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Shoulder_Right");
            LoadAssetToPlayer(ClothesTag.Foot_Left.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Foot");
            LoadAssetToPlayer(ClothesTag.Foot.ToString(), "Tex/BodyParts/NEUTRAL/BRIBERIX_Foot");
        }
        else
        {
            // The kit index defaults to 0 when nothing is saved. Values 1 and 2 choose the second
            // and third kit subfolders, and any other value falls back to the first kit.
            int currentEquipement = EncryptedPlayerPrefs.GetInt("Editor_Player_EQ", 0);
            string path;
            // The team tag is used both as the folder name and as the file prefix, so the folders
            // and files must share that exact spelling.
            string currentTeam = EncryptedPlayerPrefs.GetString("Player_Tag");

            switch (currentEquipement)
            {
                case 0:
                    // Paths follow "Tex/Team/<team>/Cloth/<team>_<tag name>". For example, team
                    // "Val" gives "Tex/Team/Val/Cloth/Val_Body" for the body.
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Body;
                    LoadAssetToPlayer(ClothesTag.Body.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Shorts_Left;
                    LoadAssetToPlayer(ClothesTag.Shorts_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Shorts_Right;
                    LoadAssetToPlayer(ClothesTag.Shorts_Right.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Shoulder_Left;
                    LoadAssetToPlayer(ClothesTag.Shoulder_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Shoulder_Right;
                    LoadAssetToPlayer(ClothesTag.Shoulder_Right.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Foot;
                    // Both foot slots get the single Foot texture, so left and right feet share
                    // one sprite.
                    LoadAssetToPlayer(ClothesTag.Foot_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Foot;
                    LoadAssetToPlayer(ClothesTag.Foot.ToString(), path);
                    break;

                case 1:
                    // The second kit adds a "2a Equipacion/" subfolder between "Cloth/" and the
                    // file name. The third kit below does the same with "3a Equipacion/".
                    path = "Tex/Team/" + currentTeam + "/Cloth/2a Equipacion/" + currentTeam + "_" + ClothesTag.Body;
                    LoadAssetToPlayer(ClothesTag.Body.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/2a Equipacion/" + currentTeam + "_" + ClothesTag.Shorts_Left;
                    LoadAssetToPlayer(ClothesTag.Shorts_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/2a Equipacion/" + currentTeam + "_" + ClothesTag.Shorts_Right;
                    LoadAssetToPlayer(ClothesTag.Shorts_Right.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/2a Equipacion/" + currentTeam + "_" + ClothesTag.Shoulder_Left;
                    LoadAssetToPlayer(ClothesTag.Shoulder_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/2a Equipacion/" + currentTeam + "_" + ClothesTag.Shoulder_Right;
                    LoadAssetToPlayer(ClothesTag.Shoulder_Right.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/2a Equipacion/" + currentTeam + "_" + ClothesTag.Foot;
                    LoadAssetToPlayer(ClothesTag.Foot_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/2a Equipacion/" + currentTeam + "_" + ClothesTag.Foot;
                    LoadAssetToPlayer(ClothesTag.Foot.ToString(), path);
                    break;

                case 2:
                    path = "Tex/Team/" + currentTeam + "/Cloth/3a Equipacion/" + currentTeam + "_" + ClothesTag.Body;
                    LoadAssetToPlayer(ClothesTag.Body.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/3a Equipacion/" + currentTeam + "_" + ClothesTag.Shorts_Left;
                    LoadAssetToPlayer(ClothesTag.Shorts_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/3a Equipacion/" + currentTeam + "_" + ClothesTag.Shorts_Right;
                    LoadAssetToPlayer(ClothesTag.Shorts_Right.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/3a Equipacion/" + currentTeam + "_" + ClothesTag.Shoulder_Left;
                    LoadAssetToPlayer(ClothesTag.Shoulder_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/3a Equipacion/" + currentTeam + "_" + ClothesTag.Shoulder_Right;
                    LoadAssetToPlayer(ClothesTag.Shoulder_Right.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/3a Equipacion/" + currentTeam + "_" + ClothesTag.Foot;
                    LoadAssetToPlayer(ClothesTag.Foot_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/3a Equipacion/" + currentTeam + "_" + ClothesTag.Foot;
                    LoadAssetToPlayer(ClothesTag.Foot.ToString(), path);
                    break;

                // Any index other than 1 or 2 builds the same first-kit paths as case 0.
                default:
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Body;
                    LoadAssetToPlayer(ClothesTag.Body.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Shorts_Left;
                    LoadAssetToPlayer(ClothesTag.Shorts_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Shorts_Right;
                    LoadAssetToPlayer(ClothesTag.Shorts_Right.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Shoulder_Left;
                    LoadAssetToPlayer(ClothesTag.Shoulder_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Shoulder_Right;
                    LoadAssetToPlayer(ClothesTag.Shoulder_Right.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Foot;
                    LoadAssetToPlayer(ClothesTag.Foot_Left.ToString(), path);
                    path = "Tex/Team/" + currentTeam + "/Cloth/" + currentTeam + "_" + ClothesTag.Foot;
                    LoadAssetToPlayer(ClothesTag.Foot.ToString(), path);
                    break;
            }
        }
    }

    /// <summary>
    /// Puts the sprite at assetPath on the first child renderer whose GameObject tag equals the
    /// tag, and leaves others with the same tag untouched.
    /// </summary>
    void LoadAssetToPlayer(string tag, string assetPath)
    {
        // Passing true includes inactive children, so hidden parts are updated too. The hierarchy
        // is searched again on every call.
        SpriteRenderer[] sprites = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].transform.tag == tag)
            {
                // Resources.Load returns null for a missing asset, so a wrong path leaves the
                // renderer showing nothing rather than throwing.
                Sprite spriteAsset = (Sprite)Resources.Load(assetPath, typeof(Sprite));
                sprites[i].sprite = null;

                Resources.UnloadAsset(sprites[i].sprite);
                sprites[i].sprite = spriteAsset;

                // The method returns after the first match, so at most one renderer changes per
                // call.
                return;
            }
        }
    }

	/// <summary>
	/// Clears the sprite on every child renderer with the matching tag, including inactive ones.
	/// Unlike LoadAssetToPlayer, it does not stop at the first match.
	/// </summary>
	void LoadNothingToPlayer(string tag)
	{
		SpriteRenderer[] sprites = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		for (int j = 0; j < sprites.Length; j++)
		{
			if (sprites[j].transform.tag == tag)
			{
				sprites[j].sprite = null;

                Resources.UnloadAsset(sprites[j].sprite);
			}
		}
	}
}
