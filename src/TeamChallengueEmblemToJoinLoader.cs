/*
 * Redraws both sides whenever an emblem selection is raised through the static EmblemFather event:
 * the player's emblem, name and rating from the blackboard, and the chosen opponent's from the tag
 * and index passed in. Start subscribes and OnDestroy unsubscribes, so the static event holds no
 * handler of a destroyed object.
 */
using UnityEngine;

public class TeamChallengueEmblemToJoinLoader : EmblemFather {

	#region Scene reference & variables

    public UITexture playerTexture;
    public UILabel playerLabel;
    public UISlider playerSlider;
    public UITexture oponentTexture;
    public UILabel oponentLabel;
    public UISlider oponentSlider;

	#endregion

	#region Unity Callbacks

	private void Start              ()                          
	{
		EmblemFather.OnEmblemSelected += HandleOnEmblemSelected;
	}
	
	private void OnDestroy          ()                          
	{
		EmblemFather.OnEmblemSelected -= HandleOnEmblemSelected;
	}

	#endregion

	#region Callback Methods

	private void HandleOnEmblemSelected(string tag, int index)   
	{
		LoadPlayerEmblem();
		LoadOponentEmblem(tag, index);        
	}
	
	#endregion

	#region Lifecycle Methods

	private void LoadPlayerEmblem   ()                          
	{
		var tag = Singleton<Blackboard>.Instance.playerTag;
		var path = "Teams/" + tag + "_Emblem";
        playerTexture.mainTexture = (Texture)Resources.Load(path, typeof(Texture));

        int index = Singleton<Blackboard>.Instance.playerTeamIndex;
        // -1 means no listed team, so the fixed name is shown and the rating slider is hidden.
        if (index == -1)
        {
            playerLabel.text = "AlleRo";
            this.playerSlider.gameObject.SetActive(false);
        }
        else
        {
            playerLabel.text = EmblemFather.teamNames[index];
            playerSlider.value = EmblemFather.teamRatings[index];
        }
	}

	private void LoadOponentEmblem  (string tag, int index)                
	{
		var path = "Teams/" + tag + "_Emblem";
		oponentTexture.mainTexture = (Texture)Resources.Load(path, typeof(Texture));
		// The index must lie within both teamNames and teamRatings.
		oponentLabel.text = EmblemFather.teamNames[index];
		oponentSlider.value = EmblemFather.teamRatings[index];
	}
	
	#endregion
}
