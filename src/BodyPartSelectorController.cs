/*
 * Runs the body-part picker of the character editor. Each category button clears the scroll grid,
 * creates one BodyAsset prefab for each texture path in that category, and moves a highlight
 * selector onto the asset whose texture matches the choice saved for that part. Awake must call
 * its loaders in a fixed order: saved selections fall back to the first entry of each hard-coded
 * path list, and the skin color and head shape are then worked out from the chosen head path.
 * Head, hair and beard lists are filtered by substrings in those paths, such as the skin prefix,
 * the head-shape tag and the _B0 and _R0 markers. The assets list holds every grid item and is
 * emptied before each rebuild, while the selections live in inherited fields that are read again
 * from encrypted player prefs whenever the editor menu is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Takes buttonSelected, the *Selected path fields, isSavenHair and the pathsKeys and bodyTag names
/// from PlayerEditorFather. This class only fills in and reads those members. The grid it builds
/// shows exactly one category at a time.
/// </summary>
public class BodyPartSelectorController : PlayerEditorFather {
	/// <summary>
	/// These are the seven category buttons. ButtonsInitializer collects their UIButton components,
	/// and each *ButtonPressed handler disables the pressed button and enables the other six. Each
	/// object must carry a UIButton, or the enabling loop fails on a null entry.
	/// </summary>
	[Space(10)] public GameObject HairButton;
	public GameObject HeadButton;
	public GameObject EyesButton;
	public GameObject NoseButton;
	public GameObject MouthButton;
	public GameObject BeardButton;
	public GameObject SkinButton;

	/// <summary>
	/// This is the visible scroll area. Awake derives the grid cell size from this panel's width,
	/// so resizing the panel changes the size of every asset cell and collider.
	/// </summary>
	[Space(10)] public UIPanel displayerPanel;
	public UIScrollView displayerScrollView;
	/// <summary>
	/// Every instantiated asset becomes a child of this grid. AssetsInstantiator computes each
	/// child's position from cellWidth and cellHeight and sets repositionNow so the grid lays them
	/// out again.
	/// </summary>
	public UIGrid displayerGrid;

	/// <summary>
	/// CenterOn uses this component to scroll the grid until the asset that holds the selector sits
	/// in the middle of the panel.
	/// </summary>
	public UICenterOnChild displayerCenterOnChild;

	/// <summary>
	/// This is the highlight object. SelectorInitializer parents it under the matching asset, and
	/// AssetsCleaner takes it back under this controller and hides it before the assets are
	/// destroyed.
	/// </summary>
	public GameObject selector;
	public int selectorSize = 316;  //Change this depending of the resolution, this is for 1080p
	
	/// <summary>
	/// Holds every BodyAsset instance now in the grid, in the order of the path list passed to
	/// AssetsInstantiator. Its index decides the cell column (index mod 2) and row (index div 2).
	/// AssetsCleaner destroys every entry and clears the list.
	/// </summary>
	private List<GameObject> assets;
	/// <summary>
	/// Filled once by ButtonsInitializer in the order hair, head, eyes, nose, mouth, beard, skin.
	/// Only ButtonsAreEnabledExcept reads it.
	/// </summary>
	private List<UIButton> buttons;

	/// <summary>
	/// Hard-coded catalogues of Resources paths, built in Awake by PathsLoader. The entry at index
	/// 0 of each list is the default used when no selection has been saved.
	/// </summary>
	private List<string> allHeadsPaths;
	private List<string> hairsPaths;
	/// <summary>
	/// Hair paths tied to a head shape by their trailing _HA, _HM, _HN, _HR or _HT tag.
	/// SavenHairForHeadType only ever shows them filtered to the current headType.
	/// </summary>
	private List<string> savenHairPaths;
	/// <summary>
	/// The eye catalogues come in two parallel sets of six whose names differ only in the final _B
	/// or _N. EyesButtonPressed picks one set from the skin color.
	/// </summary>
	private List<string> whiteEyesPaths;
	private List<string> blackEyesPaths;
	private List<string> nosesPaths;
	private List<string> mouthsPaths;
	private List<string> beardsPaths;

	/// <summary>
	/// Set first from the saved skin while the limb paths are built, then replaced in Awake by the
	/// color read from the head path prefix. It decides the eye set, the head list, the skin
	/// highlight and GetSkinPath's folder.
	/// </summary>
	[HideInInspector] public SkinColor skinColor;
	/// <summary>
	/// Read from the shape tag in the saved head path. It filters the Saven hairs, the beards and
	/// the four heads on the skin tab.
	/// </summary>
	[HideInInspector] public HeadType headType;
	/// <summary>
	/// Stays true until the first HeadButtonPressed runs. That first call comes from Start, so no
	/// click sound plays when the editor opens.
	/// </summary>
	private bool isFirstTime;

	/// <summary>
	/// The call order matters. Lists must exist before the saved selections are read, because the
	/// defaults index them, and the selections must exist before skin color and head type are read
	/// from headSelected.
	/// </summary>
	void Awake () {
		// Created before any button press because AssetsCleaner iterates it on the first rebuild.
		assets = new List<GameObject>();
		ButtonsInitializer();
		// Must run before BodyPartsPathsLoader, which reads hairsPaths[0], whiteEyesPaths[0],
		// nosesPaths[0], mouthsPaths[0] and beardsPaths[0] as fallbacks. A null list would throw
		// there.
		PathsLoader();
		BodyPartsPathsLoader();
		// Starting from None keeps the early return in HeadButtonPressed from skipping the first
		// build triggered by Start.
		buttonSelected = EditorButton.None;
		// Replaces the saved skin written by BodyPartsPathsLoader with the color implied by the
		// head path. For example, a saved head "Tex/BodyParts/Heads/M_HeadT_B2_R1_RO" gives Brown
		// here and Triangular on the next line.
		skinColor = SkinColorLoader();
		headType = HeadTypeLoader();
		// Half the panel width gives two columns of square cells. A panel 600 units wide gives
		// cells of 300 by 300.
		displayerGrid.cellWidth = displayerPanel.width / 2f;
		displayerGrid.cellHeight = displayerGrid.cellWidth;
		// Marks the saved hair as a Saven one when its path holds "_Rap_", the substring shared by
		// every savenHairPaths entry. With nothing saved the fallback is the first hair path,
		// No_Hair, so the flag is false.
		if (EncryptedPlayerPrefs.GetString(pathsKeys.Hair_path.ToString(), hairsPaths[0]).Contains("_Rap_"))
			isSavenHair = true;
		else
			isSavenHair = false;
		// Reset here so that only the automatic build from Start skips the click sound.
		isFirstTime = true;
	}

	/// <summary>
	/// Start runs after every Awake in the scene, so the catalogues and selections are ready when
	/// HeadButtonPressed builds the first grid with the head category.
	/// </summary>
	private void Start () {
		HeadButtonPressed();
		// Subscribes so that showing the editor menu again reloads the saved selections. OnDestroy
		// removes this handler.
		MenuManager.Instance.OnMenuChanged += HandleOnMenuChanged;
		
		//Activate Information Message if its the first time opening editor
		if (EncryptedPlayerPrefs.GetInt("FirstTimeEditor", 1) == 1) {
			// Built the same way as in ShowEditorInformationMessage. It is queued only while the
			// stored flag still holds its default of 1.
			Message tutorial = new Message();
			tutorial.Type = Message.MessageType.Information;
			tutorial.param1 = Localization.Localize("EDITOR_DESCRIPTION");
			SingletonMessagesCenter.Instance.EnqueueAndShowNow(tutorial);
			// Any value other than 1 stops the message on later starts, because the check compares
			// with 1 only.
			EncryptedPlayerPrefs.SetInt("FirstTimeEditor", -1);
		}

	}

	/// <summary>
	/// Unsubscribes so the singleton keeps no handler pointing at this destroyed component.
	/// </summary>
	private void OnDestroy() {
		// Unity's bool conversion of an Object is false both when the object is null and when it
		// is already destroyed. This covers the singleton going away first, for example while a
		// scene unloads.
		if(MenuManager.Instance)
			MenuManager.Instance.OnMenuChanged -= HandleOnMenuChanged;
	}

	/// <summary>
	/// Reacts only to the exact string "Editor Menu". It rereads every saved selection, which also
	/// sets skinColor to the saved skin. headType and the assets already on screen are left
	/// unchanged.
	/// </summary>
	private void HandleOnMenuChanged(string obj) {
		if (obj == "Editor Menu") {
			BodyPartsPathsLoader();
		}
	}

	/// <summary>
	/// GetComponent returns null when a button object has no UIButton. The null would then be
	/// stored and dereferenced later in ButtonsAreEnabledExcept.
	/// </summary>
	private void ButtonsInitializer () {
		buttons = new List<UIButton>();
		buttons.Add(HairButton.GetComponent<UIButton>());
		buttons.Add(HeadButton.GetComponent<UIButton>());
		buttons.Add(EyesButton.GetComponent<UIButton>());
		buttons.Add(NoseButton.GetComponent<UIButton>());
		buttons.Add(MouthButton.GetComponent<UIButton>());
		buttons.Add(BeardButton.GetComponent<UIButton>());
		buttons.Add(SkinButton.GetComponent<UIButton>());
	}

	/// <summary>
	/// Fills all eight catalogues. Awake calls it once, before any selection is read.
	/// </summary>
	private void PathsLoader () {
		AllHeadsPathsLoader();
		HairsPathsLoader();
		SavenHairsPathsLoader();
		WhiteEyesPathsLoader();
		BlackEyesPathsLoader();
		NosesPathsLoader();
		MouthsPathsLoader();
		BeardsPathsLoader();
	}

	/// <summary>
	/// Reads every saved part path from encrypted player prefs, falling back to the first catalogue
	/// entry, and builds the six limb paths from the saved skin. Awake calls it, and so does
	/// HandleOnMenuChanged whenever the editor menu is shown.
	/// </summary>
	private void BodyPartsPathsLoader () {
		// Only the head list is guarded. The other lists indexed below must already have been
		// built by PathsLoader.
		if (allHeadsPaths == null)
			AllHeadsPathsLoader();
		// Each key falls back to index 0 of its catalogue. The head falls back to
		// "Tex/BodyParts/Heads/B_HeadA_B0_R0", the hair to ".../No_Hair" and the beard to
		// ".../No_Beard".
		headSelected = EncryptedPlayerPrefs.GetString(pathsKeys.Head_path.ToString(), allHeadsPaths[0]);
		hairSelected = EncryptedPlayerPrefs.GetString(pathsKeys.Hair_path.ToString(), hairsPaths[0]);
		// The eye fallback always comes from the white set, whatever skin is saved.
		eyesSelected = EncryptedPlayerPrefs.GetString(pathsKeys.Eyes_path.ToString(), whiteEyesPaths[0]);
		noseSelected = EncryptedPlayerPrefs.GetString(pathsKeys.Nose_path.ToString(), nosesPaths[0]);
		mouthSelected = EncryptedPlayerPrefs.GetString(pathsKeys.Mouth_path.ToString(), mouthsPaths[0]);
		beardSelected = EncryptedPlayerPrefs.GetString(pathsKeys.Beard_path.ToString(), beardsPaths[0]);
		// The skin is stored as an enum name and falls back to "White". SkinColorStringToEnum
		// turns it back and recognizes only four names.
		skinColorSelected = SkinColorStringToEnum(EncryptedPlayerPrefs.GetString(pathsKeys.Skin_path.ToString(), "White"));

		// GetSkinPath reads the field skinColor, so it takes the saved skin before the limb paths
		// are built.
		skinColor = skinColorSelected;
		// For White this yields "Tex/BodyParts/Skins/B/". Each limb path below appends the text of
		// a bodyTag member to that folder.
		string skinPath = GetSkinPath();
		leftLegSelected = skinPath + bodyTag.Leg_Left;
		rightLegSelected = skinPath + bodyTag.Leg_Right;
		leftArmSelected = skinPath + bodyTag.Arm_Left;
		rightArmSelected = skinPath + bodyTag.Arm_Right;
		leftHandSelected = skinPath + bodyTag.Hand_Left;
		rightHandSelected = skinPath + bodyTag.Hand_Right;
	}

	/// <summary>
	/// Reads the skin from the prefix in headSelected, testing the prefixes in a fixed order and
	/// returning White when none match. For example ".../R_HeadN_B0_R0" gives Red. No prefix leads
	/// to BlackEbony or BrownMedium, so this method never returns those two.
	/// </summary>
	private SkinColor SkinColorLoader () {
		if (headSelected.Contains("B_Head"))
			return SkinColor.White;
		if (headSelected.Contains("M_Head"))
			return SkinColor.Brown;
		if (headSelected.Contains("N_Head"))
			return SkinColor.Black;
		if (headSelected.Contains("R_Head"))
			return SkinColor.Red;
		// else
		return SkinColor.White;
	}

	/// <summary>
	/// Reads the head shape from the tag after "Head" in headSelected, and falls back to Long. For
	/// example ".../N_HeadR_B1_R0" holds "_HeadR" and gives Round.
	/// </summary>
	private HeadType HeadTypeLoader () {
		if (headSelected.Contains("_HeadA"))
			return HeadType.Long;
		if (headSelected.Contains("_HeadM"))
			return HeadType.Chin;
		if (headSelected.Contains("_HeadN"))
			return HeadType.Normal;
		if (headSelected.Contains("_HeadR"))
			return HeadType.Round;
		if (headSelected.Contains("_HeadT"))
			return HeadType.Triangular;
		// else
		return HeadType.Long;
	}

	/// <summary>
	/// Finds the grid asset that stands for the current selection of the active category, attaches
	/// the selector to it, and starts a coroutine that centers the grid on it. It must run after
	/// AssetsInstantiator has filled assets for that category.
	/// </summary>
	private void SelectorInitializer () {
		//Activates selector
		if (!selector.activeSelf)
			selector.SetActive(true);

		//Gets asset instantiated corresponding the actual path selected.
		switch (buttonSelected) {
			case EditorButton.Head:
				foreach (var go in assets) {
					string texName = go.GetComponentInChildren<UITexture>().mainTexture.name;
					// A Texture loaded through Resources is named after its file, so a saved path
					// "Tex/BodyParts/Heads/B_HeadA_B0_R0" contains the name "B_HeadA_B0_R0". The
					// first asset in list order whose name is a substring of the path wins, and
					// break stops the search there.
					if (headSelected.Contains(texName)) {
						selector.transform.parent = go.transform;
						// Each category places the selector at its own fixed offset from the
						// matching asset's origin. These offsets do not depend on cell size.
						selector.transform.localPosition = new Vector3(3, -45, 0);
						StartCoroutine(CenterOn(go));
						break;
					}
				}
				// When no asset matches, the selector stays under this controller, active, with
				// its old local position, and nothing is centered.
				break;
			case EditorButton.Hair:
				foreach (var go in assets) {
					string texName = go.GetComponentInChildren<UITexture>().mainTexture.name;
					// The hair grid mixes the general hair list and the Saven hairs, so the match
					// runs over both kinds.
					if (hairSelected.Contains(texName)) {
						selector.transform.parent = go.transform;
						selector.transform.localPosition = new Vector3(8, 36, 0);
						StartCoroutine(CenterOn(go));
						break;
					}
				}
				break;
			case EditorButton.Eyes:
				foreach (var go in assets) {
					string texName = go.GetComponentInChildren<UITexture>().mainTexture.name;
					if (eyesSelected.Contains(texName)) {
						selector.transform.parent = go.transform;
						selector.transform.localPosition = new Vector3(17, 35, 0);
						StartCoroutine(CenterOn(go));
						break;
					}
				}
				break;
			case EditorButton.Nose:
				foreach (var go in assets) {
					string texName = go.GetComponentInChildren<UITexture>().mainTexture.name;
					if (noseSelected.Contains(texName)) {
						selector.transform.parent = go.transform;
						selector.transform.localPosition = new Vector3(24, -4, 0);
						StartCoroutine(CenterOn(go));
						break;
					}
				}
				break;
			case EditorButton.Mouth:
				foreach (var go in assets) {
					string texName = go.GetComponentInChildren<UITexture>().mainTexture.name;
					if (mouthSelected.Contains(texName)) {
						selector.transform.parent = go.transform;
						selector.transform.localPosition = new Vector3(18, -49, 0);
						StartCoroutine(CenterOn(go));
						break;
					}
				}
				break;
			case EditorButton.Beard:
				foreach (var go in assets) {
					string texName = go.GetComponentInChildren<UITexture>().mainTexture.name;
					if (beardSelected.Contains(texName)) {
						selector.transform.parent = go.transform;
						selector.transform.localPosition = new Vector3(22, -144, 0);
						StartCoroutine(CenterOn(go));
						break;
					}
				}
				break;
			// The skin tab holds one head per skin prefix, so the match compares the texture name
			// with the current skinColor's prefix instead of a saved path. There is no break, so
			// every asset is visited, and the position line after the inner switch runs on each
			// pass.
			case EditorButton.Skin:
				foreach (var go in assets) {
					string texName = go.GetComponentInChildren<UITexture>().mainTexture.name;
					switch (skinColor) {
						case SkinColor.White:
							if (texName.Contains("B_Head")) {
								selector.transform.parent = go.transform;
								StartCoroutine(CenterOn(go));
							}
							break;
						case SkinColor.Brown:
							if (texName.Contains("M_Head")) {
								selector.transform.parent = go.transform;
								StartCoroutine(CenterOn(go));
							}
							break;
						case SkinColor.Black:
							if (texName.Contains("N_Head")) {
								selector.transform.parent = go.transform;
								StartCoroutine(CenterOn(go));
							}
							break;
						// BlackEbony and BrownMedium have no heads of their own on this tab. They
						// highlight the N_Head and M_Head assets, the same ones as Black and
						// Brown.
						case SkinColor.BlackEbony:
							if (texName.Contains("N_Head")) {
								selector.transform.parent = go.transform;
								StartCoroutine(CenterOn(go));
							}
							break;
						case SkinColor.BrownMedium:
							if (texName.Contains("M_Head")) {
								selector.transform.parent = go.transform;
								StartCoroutine(CenterOn(go));
							}
							break;
						case SkinColor.Red:
							if (texName.Contains("R_Head")) {
								selector.transform.parent = go.transform;
								StartCoroutine(CenterOn(go));
							}
							break;

					}
					// Runs on every loop pass whether or not the asset matched, so the selector
					// ends at this offset under whatever parent it was given last.
					selector.transform.localPosition = new Vector3(3, -45, 0);
				}
				break;
		}
		//Doubles Update the sprite on the selector for His to be seen
		selector.GetComponent<UISprite>().enabled = false;
		selector.GetComponent<UISprite>().enabled = true;
	}

	/// <summary>
	/// Returns every head path for one skin whose beard and hair markers fit the two flags, in
	/// catalogue order. A path counts as beardless when it contains "_B0" and as hairless when it
	/// contains "_R0". For example, White with no beard and no hair yields the five paths
	/// B_HeadA_B0_R0, B_HeadM_B0_R0, B_HeadN_B0_R0, B_HeadR_B0_R0 and B_HeadT_B0_R0.
	/// </summary>
	private List<string> HeadPathsByRequest (SkinColor skin, bool hasBeard, bool hasHair) {
		List<string> matchingPaths = new List<string>();
		string headNaming = string.Empty;
		string headBeard = "_B0";
		string headHairStyle = "_R0";
		// The two extra skins reuse the head art of their base color: BlackEbony searches N_Head
		// and BrownMedium searches M_Head. Any other value falls back to B_Head.
		switch (skin) {
			case SkinColor.White:
				headNaming = "B_Head";
				break;
			case SkinColor.Brown:
				headNaming = "M_Head";
				break;
			case SkinColor.Black:
				headNaming = "N_Head";
				break;
			case SkinColor.BlackEbony:
				headNaming = "N_Head";
				break;
			case SkinColor.BrownMedium:
				headNaming = "M_Head";
				break;
			case SkinColor.Red:
				headNaming = "R_Head";
				break;
			default:
				headNaming = "B_Head";
				break;
		}
		// The catalogue is rebuilt here if it is missing, so the filter never runs over a null
		// list.
		if (allHeadsPaths == null)
			AllHeadsPathsLoader();

		// Each branch flips the two Contains tests to match one combination of the flags. A path
		// with "_B1" to "_B3" fails the "_B0" test and so counts as bearded.
		if (hasBeard && hasHair) {
			foreach (var item in allHeadsPaths) {
				if (item.Contains(headNaming) && !item.Contains(headBeard) && !item.Contains(headHairStyle))
					matchingPaths.Add(item);
			}
		}
		else if (hasBeard && !hasHair) {
			foreach (var item in allHeadsPaths) {
				if (item.Contains(headNaming) && !item.Contains(headBeard) && item.Contains(headHairStyle))
					matchingPaths.Add(item);
			}
		}
		else if (!hasBeard && !hasHair) {
			foreach (var item in allHeadsPaths) {
				if (item.Contains(headNaming) && item.Contains(headBeard) && item.Contains(headHairStyle))
					matchingPaths.Add(item);
			}
		}
		else if (!hasBeard && hasHair) {
			foreach (var item in allHeadsPaths) {
				if (item.Contains(headNaming) && item.Contains(headBeard) && !item.Contains(headHairStyle))
					matchingPaths.Add(item);
			}
		}
		return matchingPaths;
	}

	/// <summary>
	/// Like HeadPathsByRequest, but it also requires the shape tag and returns only the first
	/// matching path in catalogue order. For example, Red with no beard, no hair and Long gives
	/// "Tex/BodyParts/Heads/R_HeadA_B0_R0". When no path matches it returns null, so callers must
	/// expect null.
	/// </summary>
	public string HeadPathByRequest (SkinColor skin, bool hasBeard, bool hasHair, HeadType head) {
		string headNaming = string.Empty;
		string headBeard = "_B0";
		string headHairStyle = "_R0";
		string headSructure = string.Empty;

		switch (skin) {
			case SkinColor.White:
				headNaming = "B_Head";
				break;
			case SkinColor.Brown:
				headNaming = "M_Head";
				break;
			case SkinColor.Black:
				headNaming = "N_Head";
				break;
			case SkinColor.BlackEbony:
				headNaming = "N_Head";
				break;
			case SkinColor.BrownMedium:
				headNaming = "M_Head";
				break;
			case SkinColor.Red:
				headNaming = "R_Head";
				break;
			default:
				headNaming = "B_Head";
				break;
		}
		// Maps the shape to the tag that follows the skin prefix, such as "_HeadA" for Long.
		// Unknown values fall back to "_HeadA".
		switch (head) {
			case HeadType.Long:
				headSructure = "_HeadA";
				break;
			case HeadType.Chin:
				headSructure = "_HeadM";
				break;
			case HeadType.Normal:
				headSructure = "_HeadN";
				break;
			case HeadType.Round:
				headSructure = "_HeadR";
				break;
			case HeadType.Triangular:
				headSructure = "_HeadT";
				break;
			default:
				headSructure = "_HeadA";
				break;
		}
		if (allHeadsPaths == null)
			AllHeadsPathsLoader();
		// The catalogue order decides which path comes back when several share skin, shape and
		// markers. Bald bearded heads, for instance, have several _B1 to _B3 variants, and the
		// earliest listed one wins.
		if (hasBeard && hasHair) {
			foreach (var item in allHeadsPaths) {
				if (item.Contains(headNaming) && !item.Contains(headBeard) && !item.Contains(headHairStyle) && item.Contains(headSructure))
					return item;
			}
		}
		else if (hasBeard && !hasHair) {
			foreach (var item in allHeadsPaths) {
				if (item.Contains(headNaming) && !item.Contains(headBeard) && item.Contains(headHairStyle) && item.Contains(headSructure))
					return item;
			}
		}
		else if (!hasBeard && !hasHair) {
			foreach (var item in allHeadsPaths) {
				if (item.Contains(headNaming) && item.Contains(headBeard) && item.Contains(headHairStyle) && item.Contains(headSructure))
					return item;
			}
		}
		else if (!hasBeard && hasHair) {
			foreach (var item in allHeadsPaths) {
				if (item.Contains(headNaming) && item.Contains(headBeard) && !item.Contains(headHairStyle) && item.Contains(headSructure))
					return item;
			}
		}
		else {
			Debug.LogError("Failed to select a Head, returning a default one");
			return "B_HeadA_B0_R0";
		}
		return null;
	}

	/// <summary>
	/// Keeps the Saven hairs whose suffix names the given shape. Each shape tag appears on six of
	/// the thirty entries, so Chin returns the six "_HM" paths. An unlisted shape falls back to
	/// "_HN".
	/// </summary>
	private List<string> SavenHairForHeadType (HeadType head) {
		List<string> matchingPaths = new List<string>();

		switch (head) {
			case HeadType.Long:
				foreach (var item in savenHairPaths) {
					if (item.Contains("_HA"))
						matchingPaths.Add(item);
				}
				break;
			case HeadType.Chin:
				foreach (var item in savenHairPaths) {
					if (item.Contains("_HM"))
						matchingPaths.Add(item);
				}
				break;
			case HeadType.Normal:
				foreach (var item in savenHairPaths) {
					if (item.Contains("_HN"))
						matchingPaths.Add(item);
				}
				break;
			case HeadType.Round:
				foreach (var item in savenHairPaths) {
					if (item.Contains("_HR"))
						matchingPaths.Add(item);
				}
				break;
			case HeadType.Triangular:
				foreach (var item in savenHairPaths) {
					if (item.Contains("_HT"))
						matchingPaths.Add(item);
				}
				break;
			default:
				foreach (var item in savenHairPaths) {
					if (item.Contains("_HN"))
						matchingPaths.Add(item);
				}
				break;
		}
		return matchingPaths;
	}

	/// <summary>
	/// Returns the skin folder for the field skinColor, not for skinColorSelected. Brown gives
	/// "Tex/BodyParts/Skins/M/". Every path ends with a slash, so callers append a file name
	/// directly.
	/// </summary>
	public string GetSkinPath () {
		string rootTex = "Tex/BodyParts/Skins/";
		switch (skinColor) {
			case SkinColor.White:
				return rootTex + "B/";
			case SkinColor.Brown:
				return rootTex + "M/";
			case SkinColor.Black:
				return rootTex + "N/";
			case SkinColor.BlackEbony:
				return rootTex + "NE/";
			case SkinColor.BrownMedium:
				return rootTex + "MM/";
			case SkinColor.Red:
				return rootTex + "R/";
			default:
				return rootTex + "B/";
		}
	}

	/// <summary>
	/// Builds the skin tab: one bald, beardless head for each of four skins, all of the current
	/// headType. With Long the list is B_HeadA_B0_R0, R_HeadA_B0_R0, M_HeadA_B0_R0 and
	/// N_HeadA_B0_R0. With two columns, White and Red fill the first row and Brown and Black the
	/// second.
	/// </summary>
	private List<string> AllSkinTypeHeadsPaths () {
		List<string> pathList = new List<string>();
		pathList.Add(HeadPathByRequest(SkinColor.White, false, false, headType));
		pathList.Add(HeadPathByRequest(SkinColor.Red, false, false, headType));
		pathList.Add(HeadPathByRequest(SkinColor.Brown, false, false, headType));
		pathList.Add(HeadPathByRequest(SkinColor.Black, false, false, headType));
		return pathList;
	}

	/// <summary>
	/// Keeps the beards whose suffix names the current headType, which gives twelve paths for each
	/// shape. No_Beard carries no shape tag and is never picked here, so BeardButtonPressed adds it
	/// itself. The switch has no default, so a head type outside the five cases yields an empty
	/// list.
	/// </summary>
	private List<string> BeardsDependingOnHeadTypePaths () {
		List<string> pathList = new List<string>();
		foreach (var item in beardsPaths) {
			switch (headType) {
				case HeadType.Long:
					if (item.Contains("_HA")) {
						pathList.Add(item);
					}
					break;
				case HeadType.Chin:
					if (item.Contains("_HM")) {
						pathList.Add(item);
					}
					break;
				case HeadType.Normal:
					if (item.Contains("_HN")) {
						pathList.Add(item);
					}
					break;
				case HeadType.Round:
					if (item.Contains("_HR")) {
						pathList.Add(item);
					}
					break;
				case HeadType.Triangular:
					if (item.Contains("_HT")) {
						pathList.Add(item);
					}
					break;
			}
		}
		return pathList;
	}

	#region Paths Loaders

	/// <summary>
	/// Each head path is built from a skin prefix (B, M, N or R), "_Head" with a shape letter (A,
	/// M, N, R or T), a "_B" digit and a "_R" marker, sometimes followed by a style suffix. The
	/// filters above use only these substrings, so a new entry must follow the pattern to be found.
	/// </summary>
	private void AllHeadsPathsLoader () {
		// An existing list is emptied and then replaced by a new one, so each call leaves one
		// freshly built catalogue.
		if (allHeadsPaths != null)
			allHeadsPaths.Clear();
		allHeadsPaths = new List<string>();
		// The entries are grouped by skin, then by shape. The first entry is the fallback head in
		// BodyPartsPathsLoader, and the order decides both the grid order and which path
		// HeadPathByRequest returns first.
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadA_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadM_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadN_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadR_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/B_HeadT_B3_R1_RO");
		// The M_ block is the one SkinColorLoader maps to Brown, and Brown and BrownMedium
		// requests search it.
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadA_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadM_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadN_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadR_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/M_HeadT_B3_R1_RO");
		// The N_ block is the one SkinColorLoader maps to Black, and Black and BlackEbony requests
		// search it.
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadA_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadM_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadN_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadR_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B0_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B0_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B1_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B1_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R0_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R1_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R1_R");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/N_HeadT_B3_R1_RO");
		// The R_ block is the one SkinColorLoader maps to Red. It has fewer variants for each
		// shape than the other skins, so filtered lists for Red are shorter.
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R0_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadA_B3_RN_C");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B1_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R0_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadM_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B0_R1_M");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadN_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadR_B3_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadTB1_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B0_R0");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B0_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B0_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B0_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B0_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B0_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B1_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B1_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B1_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B1_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B1_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B2_R1_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R0_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R0_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R0_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R0_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R0_RO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R1_CC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R1_CO");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R1_MM");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R1_RC");
		allHeadsPaths.Add("Tex/BodyParts/Heads/R_HeadT_B3_R1_RO");
	}

	/// <summary>
	/// Lists fifty-one hair paths, starting with No_Hair. That first entry is the fallback hair,
	/// and HairButtonPressed shrinks its asset by texture name.
	/// </summary>
	private void HairsPathsLoader () {
		hairsPaths = new List<string>();
		hairsPaths.Add("Tex/BodyParts/Hairs/No_Hair");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Bang_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Bang_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Bang_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Bang_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Bang_RO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Crest_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Crest_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Crest_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Crest_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Crest_RO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_CurlyLow_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_CurlyLow_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_CurlyLow_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_CurlyLow_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_CurlyLow_RO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Curly_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Curly_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Curly_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Curly_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Curly_RO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Long_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Long_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Long_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Long_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Long_RO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Low_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Low_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Low_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Low_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Low_RO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Pijo_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Pijo_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Pijo_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Pijo_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Pijo_RO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Rasta_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Rasta_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Rasta_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Rasta_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Rasta_RO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Slicked_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Slicked_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Slicked_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Slicked_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Slicked_RO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Tip_C");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Tip_CO");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Tip_M");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Tip_R");
		hairsPaths.Add("Tex/BodyParts/Hairs/Hair_Tip_RO");
	}

	/// <summary>
	/// Thirty Saven hair paths, six for each shape tag. Every one contains "_Rap_", which Awake
	/// uses to set isSavenHair.
	/// </summary>
	private void SavenHairsPathsLoader () {
		savenHairPaths = new List<string>();
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_1_HA");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_1_HM");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_1_HN");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_1_HR");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_1_HT");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_CO_HA");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_CO_HM");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_CO_HN");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_CO_HR");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_CO_HT");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_C_HA");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_C_HM");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_C_HN");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_C_HR");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_C_HT");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_M_HA");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_M_HM");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_M_HN");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_M_HR");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_M_HT");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_RO_HA");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_RO_HM");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_RO_HN");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_RO_HR");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_RO_HT");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_R_HA");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_R_HM");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_R_HN");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_R_HR");
		savenHairPaths.Add("Tex/BodyParts/Hairs/Hair_Rap_R_HT");
	}

	/// <summary>
	/// This set is offered for White and Red skins and for any unlisted skin value. Its first entry
	/// is the eye fallback for all skins.
	/// </summary>
	private void WhiteEyesPathsLoader () {
		whiteEyesPaths = new List<string>();
		whiteEyesPaths.Add("Tex/BodyParts/Eyes/Eye_C_Normal_B");
		whiteEyesPaths.Add("Tex/BodyParts/Eyes/Eye_G_Normal_B");
		whiteEyesPaths.Add("Tex/BodyParts/Eyes/Eye_N_Normal_B");
		whiteEyesPaths.Add("Tex/BodyParts/Eyes/Eye_P_Normal_B");
		whiteEyesPaths.Add("Tex/BodyParts/Eyes/Eye_A_Normal_B");
		whiteEyesPaths.Add("Tex/BodyParts/Eyes/Eye_O_Normal_B");
	}

	/// <summary>
	/// This set is offered for Brown, Black, BlackEbony and BrownMedium skins.
	/// </summary>
	private void BlackEyesPathsLoader () {
		blackEyesPaths = new List<string>();
		blackEyesPaths.Add("Tex/BodyParts/Eyes/Eye_C_Normal_N");
		blackEyesPaths.Add("Tex/BodyParts/Eyes/Eye_G_Normal_N");
		blackEyesPaths.Add("Tex/BodyParts/Eyes/Eye_N_Normal_N");
		blackEyesPaths.Add("Tex/BodyParts/Eyes/Eye_P_Normal_N");
		blackEyesPaths.Add("Tex/BodyParts/Eyes/Eye_A_Normal_N");
		blackEyesPaths.Add("Tex/BodyParts/Eyes/Eye_O_Normal_N");
	}

	/// <summary>
	/// The nose list has no skin or shape filtering, and its first entry, Nose_A, is the fallback.
	/// </summary>
	private void NosesPathsLoader () {
		nosesPaths = new List<string>();
		nosesPaths.Add("Tex/BodyParts/Noses/Nose_A");
		nosesPaths.Add("Tex/BodyParts/Noses/Nose_M");
		nosesPaths.Add("Tex/BodyParts/Noses/Nose_N");
		nosesPaths.Add("Tex/BodyParts/Noses/Nose_P");
		nosesPaths.Add("Tex/BodyParts/Noses/Nose_R");
		nosesPaths.Add("Tex/BodyParts/Noses/Nose_C");
	}

	/// <summary>
	/// The mouth list has no skin or shape filtering, and its first entry is the fallback mouth.
	/// </summary>
	private void MouthsPathsLoader () {
		mouthsPaths = new List<string>();
		mouthsPaths.Add("Tex/BodyParts/Mouths/Mouth_F_Normal");
		mouthsPaths.Add("Tex/BodyParts/Mouths/Mouth_G_Normal");
		mouthsPaths.Add("Tex/BodyParts/Mouths/Mouth_H_Normal");
		mouthsPaths.Add("Tex/BodyParts/Mouths/Mouth_N_Normal");
		mouthsPaths.Add("Tex/BodyParts/Mouths/Mouth_D_Normal");
		mouthsPaths.Add("Tex/BodyParts/Mouths/Mouth_P_Normal");
	}

	/// <summary>
	/// No_Beard is kept at index 0. BodyPartsPathsLoader uses it as the fallback and
	/// BeardButtonPressed puts it first in the grid. Every other entry ends in a shape tag.
	/// </summary>
	private void BeardsPathsLoader () {
		beardsPaths = new List<string>();
		beardsPaths.Add("Tex/BodyParts/Beards/No_Beard");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_1_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_1_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_1_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_1_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_1_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_CO_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_CO_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_CO_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_CO_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_CO_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_C_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_C_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_C_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_C_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_C_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_M_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_M_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_M_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_M_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_M_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_RO_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_RO_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_RO_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_RO_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_RO_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_R_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_R_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_R_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_R_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Goatee_R_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_1_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_1_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_1_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_1_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_1_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_CO_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_CO_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_CO_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_CO_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_CO_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_C_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_C_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_C_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_C_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_C_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_M_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_M_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_M_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_M_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_M_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_RO_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_RO_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_RO_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_RO_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_RO_HT");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_R_HA");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_R_HM");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_R_HN");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_R_HR");
		beardsPaths.Add("Tex/BodyParts/Beards/Beard_Normal_R_HT");
	}

	#endregion

	#region Editor Buttons Actions

	//This set of functions instantiate new assets depending on the hit button value
	public void HeadButtonPressed () {
		// Pressing the tab that is already shown does nothing, so the grid is not rebuilt and the
		// scroll position is kept. Awake's None value lets the first call through.
		if (buttonSelected == EditorButton.Head)
			return;
		buttonSelected = EditorButton.Head;
		// Only the automatic call from Start finds isFirstTime set. That call clears the flag, so
		// every later press plays the click.
		if (!isFirstTime)
			SoundManager.Instance.playSfx("FX_Menu_Button");
		else
			isFirstTime = false;
		
		ButtonsAreEnabledExcept(HeadButton);
		AssetsCleaner();
		// Only bald, beardless heads of the current skin are offered, which is five assets for
		// each skin in the shown catalogue.
		AssetsInstantiator(HeadPathsByRequest(skinColor, false, false));
		foreach (var go in assets) {
			BoxCollider box = go.GetComponent<BoxCollider>();
			// Moves each collider's center down to -45 on y, the same height used for the head
			// highlight offset.
			box.center = new Vector3(box.center.x, -45f, box.center.z);
			go.tag = "Scrollable Element";
		}
		// The scroll view is reset before and after SelectorInitializer, so the grid starts at its
		// origin both before and after the selector is placed. CenterOn resets it once more before
		// centering.
		displayerGrid.repositionNow = true;
		displayerScrollView.ResetPosition();
		SelectorInitializer();
		displayerScrollView.ResetPosition();
	}

	/// <summary>
	/// Shows the fifty-one general hairs followed by the six Saven hairs for the current head
	/// shape, fifty-seven assets in total.
	/// </summary>
	public void HairButtonPressed () {
		if (buttonSelected == EditorButton.Hair)
			return;
		buttonSelected = EditorButton.Hair;
		SoundManager.Instance.playSfx("FX_Menu_Button");
		ButtonsAreEnabledExcept(HairButton);
		AssetsCleaner();
		
		List<string> asssetPaths = new List<string>();
		asssetPaths.AddRange(hairsPaths);
		// Only the Saven hairs tagged for the current headType are appended, so switching head
		// shape changes which six appear.
		asssetPaths.AddRange(SavenHairForHeadType(headType));
		
		AssetsInstantiator(asssetPaths);
		foreach (var go in assets) {
			BoxCollider box = go.GetComponent<BoxCollider>();
			box.center = new Vector3(box.center.x, 34, box.center.z);
			UITexture tex = go.GetComponentInChildren<UITexture>();

			//Resize No_Hair asset
			if(tex.mainTexture.name == "No_Hair") {
				// Texture names are file names, so this matches only the No_Hair entry. Its art is
				// drawn at half scale and shifted within its cell.
				tex.gameObject.transform.localPosition = new Vector3(5, 10, 0);
				tex.gameObject.transform.localScale = new Vector3(.5f, .5f, 1);
			}
			go.tag = "Scrollable Element";
		}
		
		SelectorInitializer();
	}

	/// <summary>
	/// Chooses one of the two six-entry eye sets from skinColor. The saved eye path can come from
	/// either set, and the selector finds it only if it is in the set shown.
	/// </summary>
	public void EyesButtonPressed () {
		if (buttonSelected == EditorButton.Eyes)
			return;
		buttonSelected = EditorButton.Eyes;
		SoundManager.Instance.playSfx("FX_Menu_Button");
		ButtonsAreEnabledExcept(EyesButton);
		AssetsCleaner();
		switch (skinColor) {
			case SkinColor.White:
				AssetsInstantiator(whiteEyesPaths);
				break;
			case SkinColor.Brown:
				AssetsInstantiator(blackEyesPaths);
				break;
			case SkinColor.Black:
				AssetsInstantiator(blackEyesPaths);
				break;
			case SkinColor.BlackEbony:
				AssetsInstantiator(blackEyesPaths);
				break;
			case SkinColor.BrownMedium:
				AssetsInstantiator(blackEyesPaths);
				break;
			case SkinColor.Red:
				AssetsInstantiator(whiteEyesPaths);
				break;
			default:
				AssetsInstantiator(whiteEyesPaths);
				break;
		}
		foreach (var go in assets) {
			BoxCollider box = go.GetComponent<BoxCollider>();
			// The collider center goes to 34 on y, like the hair tab, which lines the hit area up
			// with where these textures sit in the prefab.
			box.center = new Vector3(box.center.x, 34f, box.center.z);
			go.tag = "Scrollable Element";
		}
		displayerGrid.repositionNow = true;
		SelectorInitializer();
	}

	/// <summary>
	/// Shows all six noses with no filtering.
	/// </summary>
	public void NoseButtonPressed () {
		if (buttonSelected == EditorButton.Nose)
			return;
		buttonSelected = EditorButton.Nose;
		SoundManager.Instance.playSfx("FX_Menu_Button");
		ButtonsAreEnabledExcept(NoseButton);
		AssetsCleaner();
		AssetsInstantiator(nosesPaths);
		foreach (var go in assets) {
			BoxCollider box = go.GetComponent<BoxCollider>();
			box.center = new Vector3(box.center.x, -45f, box.center.z);
			go.tag = "Scrollable Element";
		}
		displayerGrid.repositionNow = true;
		SelectorInitializer();
	}

	/// <summary>
	/// Shows all six mouths. Its collider offset is -47, unlike the -45 used on the head, nose and
	/// skin tabs.
	/// </summary>
	public void MouthButtonPressed () {
		if (buttonSelected == EditorButton.Mouth)
			return;
		buttonSelected = EditorButton.Mouth;
		SoundManager.Instance.playSfx("FX_Menu_Button");
		ButtonsAreEnabledExcept(MouthButton);
		AssetsCleaner();
		AssetsInstantiator(mouthsPaths);
		foreach (var go in assets) {
			BoxCollider box = go.GetComponent<BoxCollider>();
			box.center = new Vector3(box.center.x, -47f, box.center.z);
			go.tag = "Scrollable Element";
		}
		displayerGrid.repositionNow = true;
		SelectorInitializer();
	}

	/// <summary>
	/// Shows No_Beard followed by the twelve beards for the current head shape, thirteen assets in
	/// total.
	/// </summary>
	public void BeardButtonPressed () {
		if (buttonSelected == EditorButton.Beard)
			return;
		buttonSelected = EditorButton.Beard;
		SoundManager.Instance.playSfx("FX_Menu_Button");
		ButtonsAreEnabledExcept(BeardButton);
		AssetsCleaner();
		List<string> beardsPathsForArrangement = new List<string>();
		// Index 0 is the No_Beard path, so the option with no beard always sits in the first cell.
		beardsPathsForArrangement.Add(beardsPaths[0]);
		beardsPathsForArrangement.AddRange(BeardsDependingOnHeadTypePaths());
		AssetsInstantiator(beardsPathsForArrangement);

		foreach (var go in assets) {
			BoxCollider box = go.GetComponent<BoxCollider>();
			// Beard colliders sit far lower, at -145, matching the beard's placement in its
			// texture and the selector offset of -144.
			box.center = new Vector3(box.center.x, -145f, box.center.z);
			go.tag = "Scrollable Element";

			//Resize No_Beard asset
			UITexture tex = go.GetComponentInChildren<UITexture>();
			// As on the hair tab, only the No_Beard asset is shrunk to half scale and moved within
			// its cell.
			if(tex.mainTexture.name == "No_Beard") {
				tex.gameObject.transform.localPosition = new Vector3(16, -110, 0);
				tex.gameObject.transform.localScale = new Vector3(.5f, .5f, 1);
			}
		}
		displayerGrid.repositionNow = true;
		SelectorInitializer();
	}

	/// <summary>
	/// Skin is the only button that does not update head
	/// </summary>
	public void SkinButtonPressed () {
		if (buttonSelected == EditorButton.Skin)
			return;
		buttonSelected = EditorButton.Skin;
		SoundManager.Instance.playSfx("FX_Menu_Button");
		// This tab plays the tween sound as well as the click, like the back and team challenge
		// buttons.
		SoundManager.Instance.playSfx("FX_Menu_Tween");
		ButtonsAreEnabledExcept(SkinButton);
		AssetsCleaner();
		// The four heads depend only on headType, so the skin tab always shows every skin in the
		// same order.
		AssetsInstantiator(AllSkinTypeHeadsPaths());
		foreach (var go in assets) {
			BoxCollider box = go.GetComponent<BoxCollider>();
			box.center = new Vector3(box.center.x, -45f, box.center.z);
			go.tag = "Scrollable Element";
		}
		displayerGrid.repositionNow = true;
		SelectorInitializer();
	}

	public void BackButtonPressed () {
		SoundManager.Instance.playSfx("FX_Menu_Button");
		SoundManager.Instance.playSfx("FX_Menu_Tween");
		// Plays the click and tween sounds first, then asks the menu HUD to show the Back target.
		MenuManager.Instance.menuHud.ShowMenu(MenuTypes.Back);
	}
	
	public void TeamChallengePressed () {
		// The static flag is set before the team challenge menu is shown.
		EmblemFather.createEmblems = true;
		SoundManager.Instance.playSfx("FX_Menu_Button");
		SoundManager.Instance.playSfx("FX_Menu_Tween");
		MenuManager.Instance.menuHud.ShowMenu(MenuTypes.TeamChallenge);
	}

	/// <summary>
	/// Shows the same editor description as the first-time message in Start, on demand, without
	/// reading or writing the FirstTimeEditor flag.
	/// </summary>
	public void ShowEditorInformationMessage () {
		Message tutorial = new Message();
		tutorial.Type = Message.MessageType.Information;
		tutorial.param1 = Localization.Localize("EDITOR_DESCRIPTION");
		SingletonMessagesCenter.Instance.EnqueueAndShowNow(tutorial);
	}

	#endregion

	#region Common functions

	/// <summary>
	/// Creates one grid asset per path. Each asset gets a reference back to this controller and its
	/// own path, a texture loaded from the path, a cell-sized collider, a two-column position,
	/// centering on click and the grid's layer. The loop index sets both the list order and the
	/// cell.
	/// </summary>
	private void AssetsInstantiator (List<string> paths) {
		for (int i = 0; i < paths.Count; i++) {
			// The prefab is loaded by its Resources path on every pass, and Instantiate on the
			// next line makes the clone that goes into the grid.
			GameObject asset = Resources.Load("Prefabs/BodyAsset") as GameObject;
			asset = (GameObject) Instantiate(asset);
			assets.Add(asset);
			EditorAssetInput input = asset.GetComponent<EditorAssetInput>();
			input.selectorController = this;
			// The asset keeps the full Resources path, not just the texture name, so it carries
			// the exact value that the *Selected fields hold.
			input.mainSpritePath = paths[i];
			UITexture tex = asset.GetComponentInChildren<UITexture>();
			// Resources.Load returns null for a path with no texture, which leaves mainTexture
			// null. The size lines below would then throw on mainTexture.width.
			tex.mainTexture = Resources.Load(paths[i], typeof(Texture)) as Texture;
			tex.depth = 2;
			// Compares the widget's current width, not the texture's. A widget at least 128 wide
			// is sized to twice the texture, otherwise to three times: a 64 by 64 texture in a
			// 100-wide widget becomes 192 by 192.
			if (tex.width >= 128) {
				tex.width = tex.mainTexture.width * 2;
				tex.height = tex.mainTexture.height * 2;
			} else {
				tex.width = tex.mainTexture.width * 3;
				tex.height = tex.mainTexture.height * 3;
			}
			BoxCollider box = asset.GetComponent<BoxCollider>();
			// The hit area covers the whole cell with zero depth, so a tap anywhere in the cell
			// lands on its asset.
			box.size = new Vector3(displayerGrid.cellWidth, displayerGrid.cellHeight, 0);
			Transform trans = asset.transform;
			trans.parent = displayerGrid.transform;
			// Column is i mod 2 and row is i div 2. With 300-unit cells, i = 3 gives x = 300 +
			// 37.5 = 337.5 and y = -300 - 150 = -450, the right-hand cell of the second row.
			trans.localPosition = new Vector3(displayerGrid.cellWidth * (i % 2) + displayerGrid.cellWidth / 8, -displayerGrid.cellHeight * (i / 2) - displayerGrid.cellHeight / 2, 0);
			trans.localRotation = Quaternion.identity;
			trans.localScale = Vector3.one;
			// UICenterOnClick is added at runtime to each asset, so tapping an asset scrolls it to
			// the center as well.
			trans.gameObject.AddComponent<UICenterOnClick>();
			// Puts the asset on the grid's layer, since Unity cameras pick what to render by
			// layer.
			trans.gameObject.layer = displayerGrid.gameObject.layer;

			// The flag is set on each pass, and the grid reads it on its own update, after all
			// assets are in place.
			displayerGrid.repositionNow = true;
		}
		// Frees resources no longer referenced once the textures for this category are assigned.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Empties the grid before a new category is built. Every *ButtonPressed handler calls it
	/// before AssetsInstantiator.
	/// </summary>
	private void AssetsCleaner () {
		//Take out the selecctor from the Assets
		selector.transform.parent = gameObject.transform;
		selector.SetActive(false);

		//Destroys assets
		foreach (GameObject go in assets) {
			// Unity's Destroy takes effect at the end of the frame, so the old assets stay in the
			// hierarchy until then. The list is cleared at once.
			Destroy(go);
		}
		assets.Clear();
		// Runs after the old assets are queued for destruction, to free textures that only they
		// used.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Enables every category button, then disables the one passed in, so the current tab is the
	/// only disabled one. The button passed in need not be in the list, because it is disabled
	/// separately.
	/// </summary>
	private void ButtonsAreEnabledExcept (GameObject button) {
		UIButton argButton = button.GetComponent<UIButton>();
		foreach (var b in buttons) {
			b.isEnabled = true;
		}
		argButton.isEnabled = false;
	}

	/// <summary>
	/// Compares exactly, case included, against the names of four enum members. Any other string,
	/// such as "BlackEbony", logs an error and gives White.
	/// </summary>
	private SkinColor SkinColorStringToEnum (string color) {
		if (color == SkinColor.White.ToString())
			return SkinColor.White;
		if (color == SkinColor.Red.ToString())
			return SkinColor.Red;
		if (color == SkinColor.Brown.ToString())
			return SkinColor.Brown;
		if (color == SkinColor.Black.ToString())
			return SkinColor.Black;
		// else
		Debug.LogError("Failed use of SkinColorStringToEnum, color has to match SkinColor.Any.ToString()");
		return SkinColor.White;
	}
	
	/// <summary>
	/// Runs as a coroutine. It lays out the grid and resets the scroll view, waits one frame, and
	/// then centers on the given asset, so the centering uses the positions after the new layout.
	/// </summary>
	private IEnumerator CenterOn (GameObject objectToCenter) {
		displayerGrid.Reposition();
		displayerScrollView.ResetPosition();
		// Yielding 0 resumes the coroutine on the next frame.
		yield return 0;
		displayerCenterOnChild.CenterOn(objectToCenter.transform);
	}

	#endregion
}
