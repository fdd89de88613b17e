/*
 * Shows "current match / maximum" for team challenge matches only, hiding itself in other modes.
 * Awake writes an "XXX / max" template, and a later call swaps XXX for matches played plus one.
 */
using UnityEngine;

public class ChallengeMatchesWonLabelUpdater : MonoBehaviour 
{
	public UILabel label;	
	
	void Awake()
	{
		label.text = "XXX / " + Blackboard.Instance.challengeMaxMatchesToWin;
		
		if(Blackboard.Instance.gameMode == Blackboard.GameMode.TeamChallenge)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(false);
	}
	
	void Start()
	{
		label.text = label.text.Replace("XXX", (Blackboard.Instance.challengeMatchesPlayed+1).ToString());
	}
	
	void OnEnable()
	{
		// OnEnable runs before Start, so after the first swap the placeholder is gone and later
		// calls leave the text unchanged.
		label.text = label.text.Replace("XXX", (Blackboard.Instance.challengeMatchesPlayed+1).ToString());
	}
}
