using UnityEngine;

/// <summary>
/// Tournament menu panel; MenuManager only keeps a reference to it.
/// </summary>
public class TournamentPanel : MonoBehaviour {
}
