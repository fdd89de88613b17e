using System;
using UnityEngine;

public class TournamentPreviousLeaguePanel : MonoBehaviour
{
	void Start ()
	{
		CompetitionManager.Instance.OnTournamentSimulated += new System.Action (UpdateTournamentPreviousLeagueTable);
	}
	
	private void UpdateTournamentPreviousLeagueTable ()
	{
		Debug.Log (" *** UpdateTournamentPreviousLeagueTable() implementation here");
	}

	private void OnDestroy ()
	{
		// A new delegate for the same method on this instance compares equal, so this removes the
		// handler added in Start.
		CompetitionManager.Instance.OnTournamentSimulated -= new System.Action (UpdateTournamentPreviousLeagueTable);
	}
}
