/*
 * Fills the league table rows with the current standings and highlights the player's team. It
 * redraws on start and whenever the competition manager reports a simulated league, and it
 * unsubscribes on destroy. Each row is found by name under the menu manager's grid, and a missing
 * row triggers the manager's table loader. Label colours are cached the first time they are seen,
 * so a reused row gets its original colours back before the player's row is painted white on blue.
 * The player's final index goes to analytics.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClasificationPanel : MonoBehaviour
{
    /// <summary>
    /// Holds each label's first-seen colour, keyed by widget, so highlight colours can be undone on
    /// later redraws.
    /// </summary>
    private Dictionary<UIWidget, Color> defaultTextColors = new Dictionary<UIWidget, Color>();
    void Start()
    {
        CompetitionManager.Instance.OnLeagueSimulated += UpdateLeagueTable;
		UpdateLeagueTable();
	}

    public void UpdateLeagueTable()
    {
        // Nothing is drawn until a league exists and returns a classification.
        if (CompetitionManager.Instance.CurrentLeague == null) return;

        List<Team> clasification = CompetitionManager.Instance.CurrentLeague.GetClasification();

        if (clasification == null) return;
        int playerPosition = -1;

        for (int i = 0; i < clasification.Count; i++)
        {
            // Rows are named by one-based position ("Team 1", "Team 2", …). If one is missing, the
            // manager loads the table rows and the row is fetched again.
            if ( MenuManager.Instance.leagueTableScrollViewGrid.transform.FindChild("Team " + (i + 1)) == null )
            {
                MenuManager.Instance.LoadLeagueTableInfo();
            }
            
            Transform teamInfoPanel = MenuManager.Instance.leagueTableScrollViewGrid.transform.FindChild("Team " + (i + 1));

            teamInfoPanel.FindChild("Name").GetComponent<UILabel>().text = clasification[i].Name;

            teamInfoPanel.FindChild("Position").GetComponent<UILabel>().text = (i + 1).ToString();

            // Points come from the league's Clasification map keyed by team name, while goals and
            // results come from per-team data keyed by team ID.
            teamInfoPanel.FindChild("Points").GetComponent<UILabel>().text = CompetitionManager.Instance.CurrentLeague.Clasification[clasification[i].Name].ToString();

            // Every row shows the league's current stage as its played count.
            teamInfoPanel.FindChild("Played").GetComponent<UILabel>().text = CompetitionManager.Instance.CurrentLeague.CurrentStage.ToString();

            teamInfoPanel.FindChild("Favor").GetComponent<UILabel>().text = CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague[clasification[i].ID]["Favor"].ToString();

            teamInfoPanel.FindChild("Against").GetComponent<UILabel>().text = CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague[clasification[i].ID]["Against"].ToString();

            teamInfoPanel.FindChild("Lost").GetComponent<UILabel>().text = CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague[clasification[i].ID]["Lost"].ToString();

            teamInfoPanel.FindChild("Draw").GetComponent<UILabel>().text = CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague[clasification[i].ID]["Draw"].ToString();

            teamInfoPanel.FindChild("Won").GetComponent<UILabel>().text = CompetitionManager.Instance.CurrentLeague.teamDataInTheCurrentLeague[clasification[i].ID]["Won"].ToString();

            // Even indices (positions 1, 3, 5…) get light grey and odd ones white, striping the
            // table.
            if ( i % 2 == 0 )
            {
                teamInfoPanel.FindChild("SpriteBackground").GetComponent<UITexture>().color = new Color(243f / 255f, 243f / 255f, 243f / 255f);
            }
            else
            {
                teamInfoPanel.FindChild("SpriteBackground").GetComponent<UITexture>().color = Color.white;
            }

            // Colours must be restored before highlighting. Otherwise a row that held the player's
            // team on an earlier redraw would keep its white text.
            RestoreTextColors(teamInfoPanel);

            if ( CompetitionManager.Instance.CurrentLeague.PlayerTeam.Name == clasification[i].Name )
            {
                teamInfoPanel.FindChild("SpriteBackground").GetComponent<UITexture>().color = new Color( 2f / 255f, 75f / 255f, 149f / 255f );
                teamInfoPanel.FindChild("Name").GetComponent<UIWidget>().color = Color.white;
                teamInfoPanel.FindChild("Position").GetComponent<UIWidget>().color = Color.white;
                teamInfoPanel.FindChild("Points").GetComponent<UIWidget>().color = Color.white;
                teamInfoPanel.FindChild("Played").GetComponent<UIWidget>().color = Color.white;
                teamInfoPanel.FindChild("Favor").GetComponent<UIWidget>().color = Color.white;
                teamInfoPanel.FindChild("Against").GetComponent<UIWidget>().color = Color.white;
                teamInfoPanel.FindChild("Lost").GetComponent<UIWidget>().color = Color.white;
                teamInfoPanel.FindChild("Draw").GetComponent<UIWidget>().color = Color.white;
                teamInfoPanel.FindChild("Won").GetComponent<UIWidget>().color = Color.white;
            }

            // Index is zero-based and stays -1 if the player's team is not in the classification.
            if (CompetitionManager.Instance.CurrentLeague.PlayerTeam.Name == clasification[i].Name)
                playerPosition = i;
        }
        // First place sends 0, and -1 is sent when the player's team was not found.
        Singleton<SingletonAnalyticsManager>.Instance.RankingLeague(playerPosition);

        Debug.LogWarning("Current Team Index: " + playerPosition);
    }

    private void RestoreTextColors(Transform row)
    {
        string[] names = { "Name", "Position", "Points", "Played", "Favor", "Against", "Lost", "Draw", "Won" };
        foreach (string n in names)
        {
            UIWidget widget = row.FindChild(n).GetComponent<UIWidget>();
            // The first call records the widget's current colour, and later calls write that
            // colour back.
            if (!defaultTextColors.ContainsKey(widget))
                defaultTextColors[widget] = widget.color;
            else
                widget.color = defaultTextColors[widget];
        }
    }

    void OnDestroy()
    {
        CompetitionManager.Instance.OnLeagueSimulated -= UpdateLeagueTable;
    }
}
