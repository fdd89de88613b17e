/*
 * Each frame, keeps one object inside a rectangle marked by four boundary objects, moving it back
 * inside by a per-axis offset when it crosses one and logging a warning. Only boundary positions
 * are read, so empty placeholders work; each reset sets z to zero.
 */
using UnityEngine;

public class PlayerLimitsChecker : MonoBehaviour {

	public GameObject PlayerToBeChecked;
	[Header("Defining limits (use placeholder best)")]
	[Space(5)]
	public GameObject Left;
	public GameObject Top;
	public GameObject Right;
	public GameObject Bottom;
	[Space(5)]
	[Header("Specify an offset per axis (for reset)")]
	public float X_Offset;
	public float Y_Offset;

	// Use this for initialization
	void Start () {
	// Only logs here; Update then skips its checks while the player stays unset.
	if (PlayerToBeChecked == null)
		{
			Debug.LogError ("PlayerLimitsChecker - The player is not set in inspector");
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	if (PlayerToBeChecked != null)
		{
			// Each check reads the position left by earlier checks, so a corner exit is fixed on
			// both axes in one frame.
			if (PlayerToBeChecked.transform.position.y < Bottom.transform.position.y) 
				{
					PlayerToBeChecked.transform.position = new Vector3(PlayerToBeChecked.transform.position.x,Bottom.transform.position.y + Y_Offset,0);
					Debug.LogWarning ("PlayerLimitsChecker - Player: " + PlayerToBeChecked.name + " went off the field limits in Y axis.");
				}
			if (PlayerToBeChecked.transform.position.y > Top.transform.position.y)
				{
					PlayerToBeChecked.transform.position = new Vector3(PlayerToBeChecked.transform.position.x,Top.transform.position.y - Y_Offset,0);
					Debug.LogWarning ("PlayerLimitsChecker - Player: " + PlayerToBeChecked.name + " went off the field limits in Y axis.");
				}
			if (PlayerToBeChecked.transform.position.x < Left.transform.position.x)
				{
					PlayerToBeChecked.transform.position = new Vector3(Left.transform.position.x + X_Offset,PlayerToBeChecked.transform.position.y,0);
					Debug.LogWarning ("PlayerLimitsChecker - Player: " + PlayerToBeChecked.name + " went off the field limits in X axis.");
				}
			if (PlayerToBeChecked.transform.position.x > Right.transform.position.x)
				{
					PlayerToBeChecked.transform.position = new Vector3(Right.transform.position.x - X_Offset,PlayerToBeChecked.transform.position.y,0);
					Debug.LogWarning ("PlayerLimitsChecker - Player: " + PlayerToBeChecked.name + " went off the field limits in X axis.");
				}
		}
	}
}
