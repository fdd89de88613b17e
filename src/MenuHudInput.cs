using UnityEngine;

/// <summary>
/// Marks a menu button with the league or tournament slot it opens.
/// </summary>
public class MenuHudInput : MonoBehaviour {

	public enum MenuHudButtonTypes {
		None,
		League1,
		League2,
		League3,
		League4,
		League5,
		League6,
		League7,
		League8,
		League9,
		Tournament1,
		Tournament2,
		Tournament3,
		Tournament4,
		Tournament5,
		Tournament6,
		Tournament7,
		Tournament8,
		Tournament9,
	}

	public MenuHudButtonTypes buttonType;
}
