/*
 * Sets the pre-match rating slider from the index the emblem selectors stored: a grandparent named
 * "Left Emblem" shows the user's team rating, and any other shows the CPU's.
 */
using UnityEngine;

public class EmblemLoaderInPreMatch : EmblemFather 
{
	
	public GameObject rating;
	
	#region Functions
	#region MonoBehaviour Functions
	void Start()
	{
		SetTeamRating();
	}
	#endregion
	
	#region Private Methods
	private void SetTeamRating()
	{
		if( this.gameObject.transform.parent.parent.name == "Left Emblem" )
		{
			rating.GetComponent<UISlider>().value = teamRatings[Singleton<Blackboard>.Instance.userEmblemIndexForPreMatch];
		}
		else
		{
			rating.GetComponent<UISlider>().value = teamRatings[Singleton<Blackboard>.Instance.cpuEmblemIndexForPreMatch];
		}
	}
	#endregion
	#endregion
}
