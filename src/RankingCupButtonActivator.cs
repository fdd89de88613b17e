using UnityEngine;

public class RankingCupButtonActivator : MonoBehaviour
{
	public GameObject RankingCupButton;
	
	private void OnEnable()
	{
		ActivateRankingButtonIfProcceds();
	}
	
	public void ActivateRankingButtonIfProcceds()
	{
		// Shown only in tournament mode once the first group has moved past stage 0; a cup of 8 has
		// no groups.
		if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.Tournament &&
			CompetitionManager.Instance.CurrentTournament != null && 
			CompetitionManager.Instance.CurrentTournament.Groups.Count > 0 &&
			CompetitionManager.Instance.CurrentTournament.Groups[0].CurrentStage > 0)
		{
			RankingCupButton.SetActive(true);
		} 
		else
		{
			RankingCupButton.SetActive(false);	
		}
	}
}
