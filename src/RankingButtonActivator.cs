/*
 * Shows the league ranking button whenever this object is enabled, but only in league mode with a
 * current league holding team data; otherwise hides it.
 */
using UnityEngine;

public class RankingButtonActivator : MonoBehaviour
{
	public GameObject RankingLeagueButton;

	private void OnEnable()
	{
		ActivateRankingButtonIfProcceds();
	}
	
	public void ActivateRankingButtonIfProcceds()
	{
		if (Singleton<Blackboard>.Instance.gameMode == Blackboard.GameMode.League &&
			CompetitionManager.Instance.CurrentLeague != null && 
			CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague.Count != 0)
		{
			RankingLeagueButton.SetActive(true);
		} 
		else
		{
			RankingLeagueButton.SetActive(false);	
		}
	}
}
