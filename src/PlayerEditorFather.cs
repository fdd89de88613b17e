using UnityEngine;

/// <summary>
/// Base of the player editor scripts. Holds the editor's shared state: the sprite path chosen for
/// each body part, the skin colour and the category being edited, and the OnAssetSelected event
/// an asset button raises for the loader. Enum names double as sprite tags, sprite path parts and
/// prefs keys, so they must not be renamed.
/// </summary>
public class PlayerEditorFather : MonoBehaviour {

	public enum SkinColor {
		White,
		Brown,
		Black,
		BlackEbony,
		BrownMedium,
		Red,
	}

	public enum HeadType {
		Long,
		Chin,
		Normal,
		Round,
		Triangular,
	}

	public enum BodyPart {
		Head,
		Hair,
		Eyes,
		Nose,
		Mouth,
		Beard,
		Skin,
	}

	public enum EditorButton {
		None,
		Head,
		Hair,
		Eyes,
		Nose,
		Mouth,
		Beard,
		Skin,
	}

	/// <summary>
	/// Tags of the figure's body sprites.
	/// </summary>
	public enum bodyTag {
		Head,
		Hair,
		Beard,
		Eye_Normal,
		Eye_Angry,
		Eye_Happy,
		Nose,
		Mouth_Normal,
		Mouth_Angry,
		Mouth_Happy,
		Mouth_Mouth,
		Arm_Left,
		Arm_Right,
		Hand_Left,
		Hand_Right,
		Leg_Left,
		Leg_Right,
	}

	/// <summary>
	/// Tags of the figure's kit sprites, also the suffix of the kit texture names.
	/// </summary>
	public enum ClothesTag {
		Body,
		Shorts_Left,
		Shorts_Right,
		Shoulder_Left,
		Shoulder_Right,
		Foot,
		Foot_Left,
	}

	/// <summary>
	/// Prefs keys of the saved selections.
	/// </summary>
	public enum pathsKeys {
		Head_path,
		Hair_path,
		Eyes_path,
		Nose_path,
		Mouth_path,
		Beard_path,
		Skin_path,
	}

	public delegate void AssetSelectedDelegate(BodyPart bodyPart, string path);
	public static event AssetSelectedDelegate OnAssetSelected;

	public static string headSelected;
	public static string hairSelected;
	public static string eyesSelected;
	public static string noseSelected;
	public static string mouthSelected;
	public static string beardSelected;

	public static string leftArmSelected;
	public static string rightArmSelected;
	public static string leftHandSelected;
	public static string rightHandSelected;
	public static string leftLegSelected;
	public static string rightLegSelected;

	public static SkinColor skinColorSelected;
	/// <summary>
	/// True when the hair is one of the per-head-shape ("_Rap_") hairs, which follow head changes.
	/// </summary>
	public static bool isSavenHair;
	public static EditorButton buttonSelected;

	public static void TriggerOnAssetSelected (BodyPart bodyPart, string path) {
		if (OnAssetSelected != null) {
			OnAssetSelected(bodyPart, path);
		}
	}
}
