/*
 * Subscribes UpdateTournamentTable, which only writes a log line, to each tournament simulation in
 * Start, and removes it again in OnDestroy.
 */
using System;
using UnityEngine;

public class TournamentTablePanel : MonoBehaviour
{
	void Start ()
	{
		CompetitionManager.Instance.OnTournamentSimulated += new System.Action (UpdateTournamentTable);
	}

	private void UpdateTournamentTable ()
	{
		Debug.Log (" *** UpdateTournamentTable() implementation here");
	}

	private void OnDestroy ()
	{
		CompetitionManager.Instance.OnTournamentSimulated -= new System.Action (UpdateTournamentTable);
	}
}
