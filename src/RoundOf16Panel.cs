/*
 * Fills a panel of eight bracket slots with the current tournament's round-of-16 matches, showing
 * each side's emblem, name and score. On Start it subscribes to the competition manager's
 * tournament-simulated event, caches the eight slot transforms, then draws once so an
 * already-running round appears without waiting for an event. Each later event redraws every slot
 * from the tournament's current match list, but only while the phase is RoundOf16. OnDestroy
 * removes the subscription that Start added.
 */
using UnityEngine;

/// <summary>
/// Expects child objects named "Match 1" to "Match 8", each holding "Team 1" and "Team 2" children
/// (with "Emblem", "Name" and "Score" under each) plus a "SpriteBackground" child.
/// </summary>
public class RoundOf16Panel : MonoBehaviour {
    /// <summary>
    /// Slot transforms cached in Start; slot N shows entry N-1 of CurrentMatchesInRound, so match1
    /// pairs with index 0 and match8 with index 7.
    /// </summary>
    private Transform match1;
    private Transform match2;
    private Transform match3;
    private Transform match4;
    private Transform match5;
    private Transform match6;
    private Transform match7;
    private Transform match8;

	/// <summary>
	/// Subscribes before the lookups below, but the handler is only called after they finish, so
	/// the cached slots are set before any drawing happens.
	/// </summary>
	void Start () {
        CompetitionManager.Instance.OnTournamentSimulated += OnTournamentSimulated;

        Transform aux = transform;

        // FindChild returns null when no child has that exact name, and the handler would then
        // throw a NullReferenceException on its first use of that slot.
        match1 = aux.FindChild("Match 1");
        match2 = aux.FindChild("Match 2");
        match3 = aux.FindChild("Match 3");
        match4 = aux.FindChild("Match 4");
        match5 = aux.FindChild("Match 5");
        match6 = aux.FindChild("Match 6");
        match7 = aux.FindChild("Match 7");
        match8 = aux.FindChild("Match 8");

        // Draws straight away so a tournament already in the round of 16 shows up on the panel's
        // first frame; the guard in the handler makes this a no-op otherwise.
        OnTournamentSimulated();
	}

    /// <summary>
    /// Redraws all eight slots from scratch on each call by re-reading the singleton, so it works
    /// both as the event handler and as the first draw from Start.
    /// </summary>
    public void OnTournamentSimulated()
    {
        // Leaves the panel untouched when there is no tournament or its phase is anything other
        // than RoundOf16, so labels from an earlier draw stay on screen.
        if (CompetitionManager.Instance.CurrentTournament == null || (CompetitionManager.Instance.CurrentTournament != null && CompetitionManager.Instance.CurrentTournament.CurrentPhase != Phase.RoundOf16))
            return;

        // Builds the resource path from the home side's ID; an ID of 12 gives "Teams/12_emblem".
        // Resources.Load returns null when no asset sits at that path, which leaves the emblem
        // texture empty rather than throwing. Every access from here on indexes 0 to 7, so the
        // round's match list needs at least eight entries.
        match1.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.ID + "_emblem", typeof(Texture));
        // Concatenating onto "" turns the value into a string, and a null Name becomes an empty
        // label instead of an exception.
        match1.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.Name;
        
        // A score of -1 is drawn as "-" instead of a number; any other value is written as its
        // digits, so 0 shows "0" and 3 shows "3".
        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreLocal == -1)
            match1.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match1.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreLocal;

        // The away side goes in "Team 2", and its emblem path is built from Visitor.ID the same
        // way as the home emblem.
        match1.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.ID + "_emblem", typeof(Texture));
        match1.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.Name;

        // Same rule as the home score: -1 shows "-", and any other value is printed as is.
        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreVisitor == -1)
            match1.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match1.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreVisitor;
       
        // Reads the names back from the labels just written and compares them with the player's
        // team name, so the check runs on names, not IDs. If PlayerTeam.Name were "Lions", a slot
        // with "Lions" on either side keeps its background, and every other slot loses it.
        if(match1.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name &&
            match1.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name)
        {
            // This class only ever deactivates the background and never turns it back on, so a
            // slot hidden during one draw stays hidden in all later draws.
            match1.FindChild("SpriteBackground").gameObject.SetActive(false);
        }

        // Slot two repeats the steps of slot one, reading match index 1: emblems, names and scores
        // for both sides, then hiding the background unless the player's team is in it.
        match2.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Local.ID + "_emblem", typeof(Texture));
        match2.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Local.Name;
        
        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreLocal == -1)
            match2.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match2.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreLocal;

        match2.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Visitor.ID + "_emblem", typeof(Texture));
        match2.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Visitor.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreVisitor == -1)
            match2.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match2.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreVisitor;

        // The player test compares label text, which matches a team name only when both are
        // exactly equal, letter case included.
        if (match2.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name &&
            match2.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name)
        {
            match2.FindChild("SpriteBackground").gameObject.SetActive(false);
        }

        // Slot three uses match index 2 and follows the same steps; a change to the layout or the
        // score rule has to be made in all eight blocks.
        match3.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Local.ID + "_emblem", typeof(Texture));
        match3.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Local.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].ScoreLocal == -1)
            match3.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match3.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].ScoreLocal;

        match3.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Visitor.ID + "_emblem", typeof(Texture));
        match3.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Visitor.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].ScoreVisitor == -1)
            match3.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match3.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].ScoreVisitor;

        // Two different teams that share the player's team name would both keep their backgrounds,
        // because the test looks only at names.
        if (match3.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name &&
            match3.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name)
        {
            match3.FindChild("SpriteBackground").gameObject.SetActive(false);
        }

        // Slot four uses match index 3 and follows the same steps.
        match4.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Local.ID + "_emblem", typeof(Texture));
        match4.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Local.Name;

        // The -1 score check decides between "-" and the number, so unplayed and played matches
        // can appear in the same draw.
        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].ScoreLocal == -1)
            match4.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match4.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].ScoreLocal;

        match4.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Visitor.ID + "_emblem", typeof(Texture));
        match4.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Visitor.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].ScoreVisitor == -1)
            match4.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match4.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].ScoreVisitor;

        if (match4.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name &&
            match4.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name)
        {
            match4.FindChild("SpriteBackground").gameObject.SetActive(false);
        }

        // Slot five uses match index 4 and starts the second half of the list; these four blocks
        // run as the first four, differing only in the slot and index.
        match5.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[4].Local.ID + "_emblem", typeof(Texture));
        match5.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[4].Local.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[4].ScoreLocal == -1)
            match5.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match5.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[4].ScoreLocal;

        match5.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[4].Visitor.ID + "_emblem", typeof(Texture));
        match5.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[4].Visitor.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[4].ScoreVisitor == -1)
            match5.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match5.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[4].ScoreVisitor;


        // If neither side of match index 4 carries the player's team name, this slot's background
        // is hidden.
        if (match5.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name &&
           match5.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name)
        {
            match5.FindChild("SpriteBackground").gameObject.SetActive(false);
        }

        // Slot six uses match index 5 and follows the same steps as the slots above.
        match6.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[5].Local.ID + "_emblem", typeof(Texture));
        match6.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[5].Local.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[5].ScoreLocal == -1)
            match6.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match6.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[5].ScoreLocal;

        match6.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[5].Visitor.ID + "_emblem", typeof(Texture));
        match6.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[5].Visitor.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[5].ScoreVisitor == -1)
            match6.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match6.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[5].ScoreVisitor;

        // Hides slot six's background unless the player's team name is on either side of match
        // index 5.
        if (match6.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name &&
           match6.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name)
        {
            match6.FindChild("SpriteBackground").gameObject.SetActive(false);
        }

        // Slot seven uses match index 6 and follows the same steps.
        match7.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[6].Local.ID + "_emblem", typeof(Texture));
        match7.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[6].Local.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[6].ScoreLocal == -1)
            match7.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match7.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[6].ScoreLocal;

        match7.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[6].Visitor.ID + "_emblem", typeof(Texture));
        match7.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[6].Visitor.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[6].ScoreVisitor == -1)
            match7.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match7.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[6].ScoreVisitor;

        // Hides slot seven's background unless the player's team name appears on either side of
        // match index 6.
        if (match7.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name &&
           match7.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name)
        {
            match7.FindChild("SpriteBackground").gameObject.SetActive(false);
        }

        // Slot eight reads match index 7, the highest index this method touches, so eight is the
        // fewest matches the round's list can hold for a full draw.
        match8.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[7].Local.ID + "_emblem", typeof(Texture));
        match8.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[7].Local.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[7].ScoreLocal == -1)
            match8.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match8.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[7].ScoreLocal;

        match8.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[7].Visitor.ID + "_emblem", typeof(Texture));
        match8.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[7].Visitor.Name;

        if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[7].ScoreVisitor == -1)
            match8.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "-";
        else
            match8.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>().text = "" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[7].ScoreVisitor;

        // The last player check decides whether slot eight's background stays visible; no value is
        // returned, and the panel holds the drawn state until the next event.
        if (match8.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name &&
           match8.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>().text != CompetitionManager.Instance.CurrentTournament.PlayerTeam.Name)
        {
            match8.FindChild("SpriteBackground").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pairs with the subscription in Start. Without it, the singleton would keep a reference to
    /// this component and call the handler after the panel is destroyed, where using the cached
    /// transforms would fail.
    /// </summary>
    void OnDestroy()
    {
        // This removes the handler that Start added; if the manager instance has already gone when
        // the panel is torn down, this access would fail, so shutdown order matters here.
        CompetitionManager.Instance.OnTournamentSimulated -= OnTournamentSimulated;
    }
}
