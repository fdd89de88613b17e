/*
 * Keeps the editor player's name. Awake shows the saved name, defaulting to "PLAYER". NameChanged
 * uppercases the input, substituting "PLAYER" when empty, then saves it to encrypted prefs, the
 * blackboard and the editor player JSON.
 */
using UnityEngine;

public class EditorNameController : MonoBehaviour 
{
	private UILabel label;
	private UIInput input;
	
	void Awake()
	{
		label = gameObject.GetComponentInChildren<UILabel>();
		input = gameObject.GetComponentInChildren<UIInput>();
		
		label.text = EncryptedPlayerPrefs.GetString("EditorPlayerName", "PLAYER");

	}
	
	void Start()
	{
	}
	
	public void NameChanged()
	{
		if(string.IsNullOrEmpty(input.value))
		{
			input.value = "PLAYER";
		}

		input.value = input.value.ToUpper();

		EncryptedPlayerPrefs.SetString("EditorPlayerName", input.value);
		Blackboard.Instance.editorPlayerName = input.value;
		Blackboard.Instance.SaveEditorPlayerToJson();
	}
}
