/*
 * Handles a click on one asset choice in the player editor. It moves the shared selector highlight
 * onto this button and places it at a fixed offset for the body part being edited. It then records
 * the chosen sprite path in the inherited selection fields and raises the asset-selected event.
 * For heads and skins, a name fragment in the path also sets the selector controller's head type
 * or skin colour. The click sound plays only when the selector arrives from another button.
 */
using UnityEngine;

public class EditorAssetInput : PlayerEditorFather 
{
	[HideInInspector]
	public BodyPartSelectorController selectorController;
	[HideInInspector]
	public string mainSpritePath;
	
	private GameObject selector;
	
	void Start()
	{
		// Reads the selector in Start, so selectorController must be assigned before then.
		selector = selectorController.selector;
	}
	
	void OnClick()
	{
		// The sound check must come before reparenting, since afterwards the parent is always this
		// button.
		if(selector.transform.parent != gameObject.transform )
			SoundManager.Instance.playSfx ("FX_Menu_Button");
		
		// Reparenting makes each localPosition below relative to this button.
		selector.transform.parent = gameObject.transform; 
		
		selector.GetComponent<UISprite>().enabled = false;
		selector.GetComponent<UISprite>().enabled = true;
		
		
		
		switch(buttonSelected)
		{
			case EditorButton.Head:
				selector.transform.localPosition = new Vector3(3,-45,0);
				
				// Fragments are tested in order and the first match wins. A path matching none
				// leaves the previous head type in place.
				if(mainSpritePath.Contains("_HeadA"))
					selectorController.headType = HeadType.Long;
				else if(mainSpritePath.Contains("_HeadM"))
					selectorController.headType = HeadType.Chin;
				else if(mainSpritePath.Contains("_HeadN"))
					selectorController.headType = HeadType.Normal;
				else if(mainSpritePath.Contains("_HeadR"))
					selectorController.headType = HeadType.Round;
				else if(mainSpritePath.Contains("_HeadT"))
					selectorController.headType = HeadType.Triangular;
				
				
				headSelected = mainSpritePath;
				TriggerOnAssetSelected(BodyPart.Head, mainSpritePath);
				break;
			
			case EditorButton.Hair:
				selector.transform.localPosition = new Vector3(8,36,0);
				
				hairSelected = mainSpritePath;
				// Paths containing "_Rap_" set isSavenHair, and every other hair clears it.
				if(hairSelected.Contains("_Rap_"))
				{
					isSavenHair = true;
				}
				else
				{
					isSavenHair = false;
				  
				}
				TriggerOnAssetSelected(BodyPart.Hair, mainSpritePath);
				break;
			
			case EditorButton.Eyes:
				selector.transform.localPosition = new Vector3(17,35,0);
				
				eyesSelected = mainSpritePath;
				TriggerOnAssetSelected(BodyPart.Eyes, mainSpritePath);
				break;
			
			case EditorButton.Nose:
				selector.transform.localPosition = new Vector3(24,-4,0);
				
				noseSelected = mainSpritePath;
				TriggerOnAssetSelected(BodyPart.Nose, mainSpritePath);
				break;
			
			case EditorButton.Mouth:
				selector.transform.localPosition = new Vector3(18,-49,0);
				
				mouthSelected = mainSpritePath;
				TriggerOnAssetSelected(BodyPart.Mouth, mainSpritePath);
				break;
			
			case EditorButton.Beard:
				selector.transform.localPosition = new Vector3(22,-144,0);
				
				beardSelected = mainSpritePath;
				TriggerOnAssetSelected(BodyPart.Beard, mainSpritePath);
				
				break;
			
			case EditorButton.Skin:
				selector.transform.localPosition = new Vector3(3,-45,0);
				
				// For example, a path containing "M_Head" gives Brown. If no fragment matches, the
				// previous colour stays and is still copied into skinColorSelected.
				if(mainSpritePath.Contains("B_Head"))
					selectorController.skinColor = SkinColor.White;
				else if(mainSpritePath.Contains("M_Head"))
					selectorController.skinColor = SkinColor.Brown;
				else if(mainSpritePath.Contains("N_Head"))
					selectorController.skinColor = SkinColor.Black;
				else if(mainSpritePath.Contains("R_Head"))
					selectorController.skinColor = SkinColor.Red;
				
				skinColorSelected = selectorController.skinColor;
				TriggerOnAssetSelected(BodyPart.Skin, mainSpritePath);
				break;
		}
	}
}
