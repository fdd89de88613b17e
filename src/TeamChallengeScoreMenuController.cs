/*
 * Fills the team-challenge score screen once, in Start: both matches' player and CPU scores, the
 * two team emblems loaded from Resources by tag, and the two team names. All values come from the
 * blackboard, so they must be set before this object starts.
 */
using UnityEngine;

public class TeamChallengeScoreMenuController : MonoBehaviour {

	#region Scene references & variables

	[Space(10)]
	public UILabel scorePlayerLabel1;
	public UILabel scoreCpuLabel1;

	[Space(10)]
	public UILabel scorePlayerLabel2;
	public UILabel scoreCpuLabel2;

	[Space(10)]
	public UITexture playerEmblem;
	public UILabel playerTeamLabel;

	[Space(10)]
	public UITexture cpuEmblem;
	public UILabel cpuTeamLabel;

	#endregion

	#region Unity Callbacks

	private void Start          ()                          
	{
		SetScores();
		SetEmblems();
		SetTeamNames();
	}
	
	#endregion

	#region Lifecycle Methods
	
    private void SetScores      ()                          
	{
		scorePlayerLabel1.text = Singleton<Blackboard>.Instance.challengeMatch1PlayerScore.ToString();
		scoreCpuLabel1.text = Singleton<Blackboard>.Instance.challengeMatch1CpuScore.ToString();

		scorePlayerLabel2.text = Singleton<Blackboard>.Instance.challengeMatch2PlayerScore.ToString();
		scoreCpuLabel2.text = Singleton<Blackboard>.Instance.challengeMatch2CpuScore.ToString();

		// A player score of -1 marks an unplayed match, and both labels of that match then show
		// "-" instead of the numbers just written.
		if(Singleton<Blackboard>.Instance.challengeMatch1PlayerScore == -1)
        {
            scorePlayerLabel1.text = "-";
            scoreCpuLabel1.text = "-";
        }
        if(Singleton<Blackboard>.Instance.challengeMatch2PlayerScore == -1)
        {
            scorePlayerLabel2.text = "-";
            scoreCpuLabel2.text = "-";
        }
	}

	private void SetEmblems     ()                          
	{
		var path = "Teams/" + Singleton<Blackboard>.Instance.playerTag + "_Emblem";
        playerEmblem.mainTexture = (Texture)Resources.Load(path, typeof(Texture));

        path = "Teams/" + Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam + "_Emblem";
        cpuEmblem.mainTexture = (Texture)Resources.Load(path, typeof(Texture));
	}

	private void SetTeamNames   ()                          
	{
        //Team for the editor player image
        if (Singleton<Blackboard>.Instance.playerTeamIndex == -1)
        {
            playerTeamLabel.text = "AlleRo";        
        }
        else
        {
            playerTeamLabel.text = EmblemFather.teamNames[Singleton<Blackboard>.Instance.playerTeamIndex];
        }

        //Team for oponent name
        for (int i = 0; i < Singleton<Blackboard>.Instance.teamsDictionary.Length; i++)
        {
            string teamName;
            if (Singleton<Blackboard>.Instance.teamsDictionary[i].TryGetValue(Singleton<Blackboard>.Instance.cpuPlayerSelectedTeam, out teamName))
            {
                cpuTeamLabel.text = teamName;
            }
        }
	}

	#endregion
}
