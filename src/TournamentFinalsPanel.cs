/*
 * Drives a knockout bracket display of four quarter-final slots, two semi-final slots and a final
 * slot, plus a cup title and a prize label, from the tournament held by CompetitionManager. Start
 * caches the slot and path transforms by child name, hides every path marker, subscribes to
 * OnTournamentSimulated and then draws once; each later simulation event redraws through
 * UpdateTournamentGroupTable. That method branches on the tournament's current phase: rounds
 * already played are read from Historic (index 2 for quarters, 3 for semis, 4 for the final), the
 * round in progress from CurrentMatchesInRound, and rounds not yet drawn show localized
 * placeholder text. Within every slot the player's team is drawn in opaque black and a losing team
 * in translucent black, and path markers light up along the player's winning route. OnDestroy
 * removes the event handler, and it is the only place that does.
 */
using UnityEngine;

/// <summary>
/// Relies on a fixed child hierarchy: every match slot holds "Team 1" and "Team 2", and each of
/// those holds "Emblem" (a UITexture), "Name" and "Score" (UILabels). The redraw method looks these
/// up by name on every call instead of caching them, so renaming any of them in the scene breaks
/// the lookup chain at the first FindChild that returns nothing.
/// </summary>
public class TournamentFinalsPanel : MonoBehaviour
{
	/// <summary>
	/// First quarter-final slot; filled from match index 0 of the quarter round. Its winner is fed
	/// into semi1's "Team 1" side, going by the WINNERQF1 placeholder written there during the
	/// quarter-final phase.
	/// </summary>
	private Transform quarter1;

	/// <summary>
	/// Second quarter-final slot, match index 1; paired with quarter1 as the feeder for semi1
	/// ("Team 2", placeholder WINNERQF2).
	/// </summary>
	private Transform quarter2;

	/// <summary>
	/// Third quarter-final slot, match index 2; feeds semi2's "Team 1" side, placeholder WINNERQF3.
	/// </summary>
	private Transform quarter3;

	/// <summary>
	/// Fourth quarter-final slot, match index 3; feeds semi2's "Team 2" side, placeholder
	/// WINNERQF4.
	/// </summary>
	private Transform quarter4;

	/// <summary>
	/// Upper semi-final slot, drawn from semi match index 0. Before the semis are played it only
	/// shows the WINNERQF1 and WINNERQF2 placeholders and keeps whatever emblems the scene starts
	/// with.
	/// </summary>
	private Transform semi1;

	/// <summary>
	/// Lower semi-final slot, drawn from semi match index 1, showing WINNERQF3 and WINNERQF4 until
	/// the semi round exists.
	/// </summary>
	private Transform semi2;

	/// <summary>
	/// Final slot. It gets real teams only in the Final phase when the final round has at least one
	/// match, and in the Ended phase; earlier phases write the WINNERSF1 and WINNERSF2 placeholders
	/// into its names.
	/// </summary>
	private Transform final;

	/// <summary>
	/// Path marker shown when the player's team wins the first quarter-final. All four QF markers
	/// start hidden in Start, and UpdateTournamentGroupTable only ever switches them on, so a
	/// marker once shown stays visible for the life of this component.
	/// </summary>
	private Transform pathQF1;

	private Transform pathQF2;

	private Transform pathQF3;

	private Transform pathQF4;

	/// <summary>
	/// Path marker shown when the player's team wins the upper semi-final; like the QF markers it
	/// is hidden once in Start and only ever activated afterwards.
	/// </summary>
	private Transform pathSF1;

	private Transform pathSF2;

	/// <summary>
	/// Transform of the "Money" child nested under "Reward"; its UILabel receives the formatted
	/// prize of the selected tournament in the QuarterFinal, SemiFinal, Final and Ended phases.
	/// </summary>
	private Transform money;

	/// <summary>
	/// Title label for the cup. GetComponentInChildren checks the "Cup" object itself first and
	/// then its descendants, so this is the first UILabel found in that subtree; any further labels
	/// under "Cup" are left alone.
	/// </summary>
	private UILabel cupLabel;

	/// <summary>
	/// Must run before the first redraw, because UpdateTournamentGroupTable dereferences every
	/// field cached here. The order is subscribe, cache, hide paths, then draw once, so the panel
	/// is already correct when it first appears rather than waiting for the next simulation event.
	/// </summary>
	private void Start()
	{
		// Registers the redraw as a handler on the manager's simulation event. The matching
		// removal is in OnDestroy only, so the handler keeps firing while this object is merely
		// disabled, and an inactive panel is still rewritten after every simulated round.
		CompetitionManager.Instance.OnTournamentSimulated += UpdateTournamentGroupTable;
		// Each name is looked up among the direct children of this object and must match exactly,
		// including spaces and case. The result is stored without a check, so a name that is not
		// found leaves a null field that the redraw or the SetActive calls below will dereference.
		quarter1 = base.gameObject.transform.FindChild("Quarter 1");
		quarter2 = base.gameObject.transform.FindChild("Quarter 2");
		quarter3 = base.gameObject.transform.FindChild("Quarter 3");
		quarter4 = base.gameObject.transform.FindChild("Quarter 4");
		semi1 = base.gameObject.transform.FindChild("Semi 1");
		semi2 = base.gameObject.transform.FindChild("Semi 2");
		final = base.gameObject.transform.FindChild("Final");
		// The path markers are the "Black" variants; these six transforms are the only objects
		// this class toggles on and off.
		pathQF1 = base.gameObject.transform.FindChild("Path QF1 Black");
		pathQF2 = base.gameObject.transform.FindChild("Path QF2 Black");
		pathQF3 = base.gameObject.transform.FindChild("Path QF3 Black");
		pathQF4 = base.gameObject.transform.FindChild("Path QF4 Black");
		pathSF1 = base.gameObject.transform.FindChild("Path SF1 Black");
		pathSF2 = base.gameObject.transform.FindChild("Path SF2 Black");
		// Hides every path marker before anything is drawn, so only markers the redraw explicitly
		// enables become visible. Since nothing later hides them again, this is the single reset
		// point; a second Start would be the only other way back to a clean bracket.
		pathQF1.gameObject.SetActive(false);
		pathQF2.gameObject.SetActive(false);
		pathQF3.gameObject.SetActive(false);
		pathQF4.gameObject.SetActive(false);
		pathSF1.gameObject.SetActive(false);
		pathSF2.gameObject.SetActive(false);
		// Two-step lookup: "Reward" must be a direct child of this object and "Money" a direct
		// child of "Reward"; the money label component itself is fetched later on every redraw.
		money = base.gameObject.transform.FindChild("Reward").transform.FindChild("Money");
		// Cached here because the cup title is rewritten on every redraw, unlike the slot labels
		// which are looked up again each time.
		cupLabel = base.gameObject.transform.FindChild("Cup").GetComponentInChildren<UILabel>();
		// Draws the current state immediately; it is placed last because it reads every field
		// cached above. If there is no current tournament yet, the call returns at once and the
		// panel keeps its scene defaults until the event fires.
		UpdateTournamentGroupTable();
	}

	/// <summary>
	/// Redraws the whole bracket from CompetitionManager.Instance.CurrentTournament. After the null
	/// guard it sets the cup title, logs the phase, then takes exactly one of four branches by
	/// CurrentPhase; any other phase value leaves everything except the cup title untouched. Each
	/// branch rewrites slots completely by emblem, name and colour, but colours are only assigned,
	/// never reset, so a label faded or blackened by an earlier call keeps that colour when neither
	/// colour rule applies on this call.
	/// </summary>
	public void UpdateTournamentGroupTable()
	{
		// With no tournament the method exits before touching any label, including the cup title,
		// so the panel keeps whatever the previous call or the scene left on it.
		if (CompetitionManager.Instance.CurrentTournament == null)
		{
			return;
		}
		// The tournament entry is picked by the index stored in the Blackboard singleton, and its
		// name is used as a localization key, not shown directly. The same list entry is indexed
		// again for the prize, so selectedTournament must be a valid index into tournamentList or
		// both lookups fail.
		cupLabel.text = Localization.Get(MenuManager.Instance.tournamentList[Singleton<Blackboard>.Instance.selectedTournament].name);
		// Writes one log line per redraw, naming the phase that selects the branch below.
		Debug.Log("Hearing event in " + CompetitionManager.Instance.CurrentTournament.CurrentPhase);
		// Quarter-final phase: the four quarter slots come from CurrentMatchesInRound, so that
		// list must hold at least four matches, indices 0 to 3. Score labels are not written in
		// this branch, and the semi and final slots receive placeholder names only.
		if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.QuarterFinal)
		{
			// Emblems are loaded from the Resources folder by a path built from the team ID; for a
			// local team with ID 12 the path is "Teams_Style2/12_emblem". The texture is cast to
			// Texture, so whatever asset sits at that path is assigned directly to the slot's
			// UITexture.
			quarter1.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.ID + "_emblem", typeof(Texture));
			// Shows the local team's display name as stored on the team object, without
			// localization, unlike the placeholder texts below.
			quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.Name;
			// Colour rule for one side, checked in this order: the player's team is painted opaque
			// black, otherwise a side that lost is painted black at alpha 0.2. Because the player
			// check comes first, the player's team is never faded, even after a loss.
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.ID)
			{
				quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreLocal < CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreVisitor)
			{
				// Reached when the local side scored fewer goals; for a 0-2 result ScoreLocal 0 <
				// ScoreVisitor 2, so Team 1's name and score fade to alpha 0.2. On a draw such as
				// 1-1 neither comparison holds and both sides keep their earlier colour.
				quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// The visitor side of the same match goes into "Team 2" with the same emblem path
			// scheme, keyed by the visitor's ID.
			quarter1.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.ID + "_emblem", typeof(Texture));
			quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.Name;
			// Mirror of the local-side rule: the visitor is highlighted when it is the player's
			// team, and faded only when the local score is strictly higher.
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.ID)
			{
				quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreLocal > CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreVisitor)
			{
				// For a 3-1 result ScoreLocal 3 > ScoreVisitor 1, so the visiting side is the one
				// dimmed here.
				quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Second quarter slot, built from match index 1 with the same emblem, name and colour
			// steps as the first.
			quarter2.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Local.ID + "_emblem", typeof(Texture));
			quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Local.Name;
			// Same highlight check as above, now against match index 1's local team.
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Local.ID)
			{
				quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreLocal < CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreVisitor)
			{
				quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			quarter2.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Visitor.ID + "_emblem", typeof(Texture));
			quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Visitor.ID)
			{
				quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreLocal > CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreVisitor)
			{
				quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Third quarter slot, from match index 2 of the current round.
			quarter3.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Local.ID + "_emblem", typeof(Texture));
			quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Local.ID)
			{
				quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].ScoreLocal < CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].ScoreVisitor)
			{
				quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of match index 2 goes into quarter3's "Team 2".
			quarter3.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Visitor.ID + "_emblem", typeof(Texture));
			quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].Visitor.ID)
			{
				quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].ScoreLocal > CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[2].ScoreVisitor)
			{
				quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Fourth quarter slot, from match index 3; this is the highest index read here, which
			// is why the round needs four matches.
			quarter4.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Local.ID + "_emblem", typeof(Texture));
			quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Local.ID)
			{
				quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].ScoreLocal < CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].ScoreVisitor)
			{
				quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of match index 3 goes into quarter4's "Team 2".
			quarter4.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Visitor.ID + "_emblem", typeof(Texture));
			quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].Visitor.ID)
			{
				quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].ScoreLocal > CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[3].ScoreVisitor)
			{
				quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Semi slots have no teams yet, so each side shows a localized label naming the
			// quarter whose winner will fill it: QF1 and QF2 feed semi1, QF3 and QF4 feed semi2.
			// Emblems and scores of these slots are not touched here.
			semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = Localization.Get("WINNERQF1");
			semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = Localization.Get("WINNERQF2");
			semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = Localization.Get("WINNERQF3");
			semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = Localization.Get("WINNERQF4");
			// The final likewise shows which semi winners will meet: SF1 on "Team 1", SF2 on "Team
			// 2".
			final.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = Localization.Get("WINNERSF1");
			final.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = Localization.Get("WINNERSF2");
			// Formats the prize with "N0", which means grouped digits and no decimals, in the
			// culture named by MenuManager.SpecificCulture(). For a prize of 1500000 and a culture
			// using commas as group separators, the label reads "1,500,000"; a culture using
			// periods would show "1.500.000".
			money.GetComponent<UILabel>().text = MenuManager.Instance.tournamentList[Singleton<Blackboard>.Instance.selectedTournament].prize.ToString("N0", global::System.Globalization.CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
		}
		else if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.SemiFinal)
		{
			// Semi-final phase: CurrentMatchesInRound now holds the semis, so the quarter slots
			// are rebuilt from Historic[2], the stored quarter results, which must contain four
			// matches.
			quarter1.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][0].Local.ID + "_emblem", typeof(Texture));
			quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][0].Local.ID)
			{
				quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreVisitor)
			{
				quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Quarter 1's visitor, read from the stored quarter-final result rather than the live
			// round.
			quarter1.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][0].Visitor.ID + "_emblem", typeof(Texture));
			quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][0].Visitor.ID)
			{
				quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreVisitor)
			{
				quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Second stored quarter result, Historic[2][1], into quarter2.
			quarter2.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][1].Local.ID + "_emblem", typeof(Texture));
			quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][1].Local.ID)
			{
				quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreVisitor)
			{
				quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the second stored quarter result.
			quarter2.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][1].Visitor.ID + "_emblem", typeof(Texture));
			quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][1].Visitor.ID)
			{
				quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreVisitor)
			{
				quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Third stored quarter result, Historic[2][2], into quarter3.
			quarter3.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][2].Local.ID + "_emblem", typeof(Texture));
			quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][2].Local.ID)
			{
				quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreVisitor)
			{
				quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the third stored quarter result.
			quarter3.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][2].Visitor.ID + "_emblem", typeof(Texture));
			quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][2].Visitor.ID)
			{
				quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreVisitor)
			{
				quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Fourth stored quarter result, Historic[2][3], into quarter4.
			quarter4.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][3].Local.ID + "_emblem", typeof(Texture));
			quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][3].Local.ID)
			{
				quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreVisitor)
			{
				quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the fourth stored quarter result; after this all eight quarter sides have
			// emblem, name and colour.
			quarter4.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][3].Visitor.ID + "_emblem", typeof(Texture));
			quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][3].Visitor.ID)
			{
				quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreVisitor)
			{
				quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Quarter scores are written as plain integers via ToString, now that these matches
			// are finished; a 2-1 quarter shows "2" on Team 1 and "1" on Team 2. The colours set
			// above already reflect the same numbers.
			quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreLocal.ToString();
			quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreVisitor.ToString();
			quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreLocal.ToString();
			quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreVisitor.ToString();
			quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreLocal.ToString();
			quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreVisitor.ToString();
			quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreLocal.ToString();
			quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreVisitor.ToString();
			// Lights the path from the quarter the player's team won. The chain is else-if, so at
			// most one QF marker is switched on per call, and Winner is compared with the team ID;
			// if the player's team won no quarter, no marker is shown.
			if (CompetitionManager.Instance.CurrentTournament.Historic[2][0].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF1.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][1].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF2.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][2].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF3.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][3].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF4.gameObject.SetActive(true);
			}
			// The semi slots take the live round's matches: index 0 into semi1 and index 1 into
			// semi2, so CurrentMatchesInRound needs at least two entries. Their score labels are
			// not written in this phase.
			semi1.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.ID + "_emblem", typeof(Texture));
			semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.Name;
			// Highlight and fade rules applied to the upper semi's local side; the fade uses the
			// live match's current scores.
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.ID)
			{
				semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreLocal < CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreVisitor)
			{
				semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the upper semi goes into semi1's "Team 2".
			semi1.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.ID + "_emblem", typeof(Texture));
			semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.ID)
			{
				semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreLocal > CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreVisitor)
			{
				semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Lower semi, CurrentMatchesInRound[1], into semi2.
			semi2.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Local.ID + "_emblem", typeof(Texture));
			semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Local.ID)
			{
				semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreLocal < CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreVisitor)
			{
				semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the lower semi goes into semi2's "Team 2".
			semi2.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Visitor.ID + "_emblem", typeof(Texture));
			semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].Visitor.ID)
			{
				semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreLocal > CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[1].ScoreVisitor)
			{
				semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// The final still has no teams in this phase, so it keeps showing which semi winners
			// will reach it.
			final.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = Localization.Get("WINNERSF1");
			final.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = Localization.Get("WINNERSF2");
			// Prize text is rewritten with the same culture-specific "N0" formatting as in the
			// quarter-final branch.
			money.GetComponent<UILabel>().text = MenuManager.Instance.tournamentList[Singleton<Blackboard>.Instance.selectedTournament].prize.ToString("N0", global::System.Globalization.CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
		}
		else if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Final)
		{
			// Final phase: quarters are rebuilt from Historic[2] exactly as in the semi-final
			// branch, so a panel created at this point still shows the full bracket history.
			quarter1.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][0].Local.ID + "_emblem", typeof(Texture));
			quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][0].Local.ID)
			{
				quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreVisitor)
			{
				quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the first stored quarter result.
			quarter1.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][0].Visitor.ID + "_emblem", typeof(Texture));
			quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][0].Visitor.ID)
			{
				quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreVisitor)
			{
				quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Second stored quarter result into quarter2.
			quarter2.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][1].Local.ID + "_emblem", typeof(Texture));
			quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][1].Local.ID)
			{
				quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreVisitor)
			{
				quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the second stored quarter result.
			quarter2.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][1].Visitor.ID + "_emblem", typeof(Texture));
			quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][1].Visitor.ID)
			{
				quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreVisitor)
			{
				quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Third stored quarter result into quarter3.
			quarter3.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][2].Local.ID + "_emblem", typeof(Texture));
			quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][2].Local.ID)
			{
				quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreVisitor)
			{
				quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the third stored quarter result.
			quarter3.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][2].Visitor.ID + "_emblem", typeof(Texture));
			quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][2].Visitor.ID)
			{
				quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreVisitor)
			{
				quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Fourth stored quarter result into quarter4.
			quarter4.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][3].Local.ID + "_emblem", typeof(Texture));
			quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][3].Local.ID)
			{
				quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreVisitor)
			{
				quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the fourth stored quarter result.
			quarter4.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][3].Visitor.ID + "_emblem", typeof(Texture));
			quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][3].Visitor.ID)
			{
				quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreVisitor)
			{
				quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Finished quarter scores, written as plain integers.
			quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreLocal.ToString();
			quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreVisitor.ToString();
			quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreLocal.ToString();
			quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreVisitor.ToString();
			quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreLocal.ToString();
			quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreVisitor.ToString();
			quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreLocal.ToString();
			quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreVisitor.ToString();
			// Same single-marker quarter path logic as the semi-final branch; re-enabling a marker
			// that is already on has no further effect.
			if (CompetitionManager.Instance.CurrentTournament.Historic[2][0].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF1.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][1].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF2.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][2].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF3.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][3].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF4.gameObject.SetActive(true);
			}
			// Semi path: Historic[3] holds the stored semi results, index 0 for the upper semi and
			// index 1 for the lower. At most one of the two SF markers is turned on, and none if
			// the player's team won neither semi.
			if (CompetitionManager.Instance.CurrentTournament.Historic[3][0].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathSF1.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][1].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathSF2.gameObject.SetActive(true);
			}
			// Semis now come from the stored results in Historic[3], which must hold two matches,
			// because the live round has moved on to the final.
			semi1.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[3][0].Local.ID + "_emblem", typeof(Texture));
			semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][0].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[3][0].Local.ID)
			{
				semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreVisitor)
			{
				semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the upper stored semi into semi1's "Team 2".
			semi1.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[3][0].Visitor.ID + "_emblem", typeof(Texture));
			semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][0].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[3][0].Visitor.ID)
			{
				semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreVisitor)
			{
				semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Lower stored semi, Historic[3][1], into semi2.
			semi2.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[3][1].Local.ID + "_emblem", typeof(Texture));
			semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][1].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[3][1].Local.ID)
			{
				semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreVisitor)
			{
				semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the lower stored semi into semi2's "Team 2".
			semi2.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[3][1].Visitor.ID + "_emblem", typeof(Texture));
			semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][1].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[3][1].Visitor.ID)
			{
				semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreVisitor)
			{
				semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Semi scores are written here, after the colours, as plain integers from the stored
			// results.
			semi1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreLocal.ToString();
			semi1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreVisitor.ToString();
			semi2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreLocal.ToString();
			semi2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreVisitor.ToString();
			// Prize is set before the final block so it appears even when the final round has no
			// matches yet.
			money.GetComponent<UILabel>().text = MenuManager.Instance.tournamentList[Singleton<Blackboard>.Instance.selectedTournament].prize.ToString("N0", global::System.Globalization.CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
			// The final slot is filled only when the final round returned by GetRound(Phase.Final)
			// has at least one match. With an empty round the slot keeps whatever the previous
			// call or the scene left, such as the WINNERSF placeholders written during the
			// semi-final phase.
			if (CompetitionManager.Instance.CurrentTournament.GetRound(Phase.Final).Count > 0)
			{
				// Inside the guard, the live final is read as CurrentMatchesInRound[0]; its local
				// team goes into the final's "Team 1". Score labels of the final are not written
				// in this phase.
				final.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.ID + "_emblem", typeof(Texture));
				final.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.Name;
				// Same highlight-then-fade rule as every other slot, using the live final's
				// scores.
				if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Local.ID)
				{
					final.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
						.color = Color.black;
					final.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
						.color = Color.black;
				}
				else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreLocal < CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreVisitor)
				{
					final.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
						.color = new Color(0f, 0f, 0f, 0.2f);
					final.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
						.color = new Color(0f, 0f, 0f, 0.2f);
				}
				// Visitor of the live final goes into "Team 2".
				final.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.ID + "_emblem", typeof(Texture));
				final.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.text = CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.Name;
				// Visitor side of the rule: highlighted when it is the player's team, faded when
				// the local score is strictly higher.
				if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].Visitor.ID)
				{
					final.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
						.color = Color.black;
					final.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
						.color = Color.black;
				}
				else if (CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreLocal > CompetitionManager.Instance.CurrentTournament.CurrentMatchesInRound[0].ScoreVisitor)
				{
					final.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
						.color = new Color(0f, 0f, 0f, 0.2f);
					final.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
						.color = new Color(0f, 0f, 0f, 0.2f);
				}
			}
		}
		else if (CompetitionManager.Instance.CurrentTournament.CurrentPhase == Phase.Ended)
		{
			// Ended phase: every slot is drawn from Historic, quarters from index 2, semis from
			// index 3 and the final from index 4, so all three stored rounds must be present.
			quarter1.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][0].Local.ID + "_emblem", typeof(Texture));
			quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][0].Local.ID)
			{
				quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreVisitor)
			{
				quarter1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the first stored quarter result.
			quarter1.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][0].Visitor.ID + "_emblem", typeof(Texture));
			quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][0].Visitor.ID)
			{
				quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreVisitor)
			{
				quarter1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Second stored quarter result into quarter2.
			quarter2.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][1].Local.ID + "_emblem", typeof(Texture));
			quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][1].Local.ID)
			{
				quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreVisitor)
			{
				quarter2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the second stored quarter result.
			quarter2.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][1].Visitor.ID + "_emblem", typeof(Texture));
			quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][1].Visitor.ID)
			{
				quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreVisitor)
			{
				quarter2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Third stored quarter result into quarter3.
			quarter3.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][2].Local.ID + "_emblem", typeof(Texture));
			quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][2].Local.ID)
			{
				quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreVisitor)
			{
				quarter3.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the third stored quarter result.
			quarter3.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][2].Visitor.ID + "_emblem", typeof(Texture));
			quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][2].Visitor.ID)
			{
				quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreVisitor)
			{
				quarter3.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Fourth stored quarter result into quarter4.
			quarter4.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][3].Local.ID + "_emblem", typeof(Texture));
			quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][3].Local.ID)
			{
				quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreVisitor)
			{
				quarter4.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the fourth stored quarter result.
			quarter4.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[2][3].Visitor.ID + "_emblem", typeof(Texture));
			quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[2][3].Visitor.ID)
			{
				quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreVisitor)
			{
				quarter4.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Quarter scores for the completed bracket.
			quarter1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreLocal.ToString();
			quarter1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][0].ScoreVisitor.ToString();
			quarter2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreLocal.ToString();
			quarter2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][1].ScoreVisitor.ToString();
			quarter3.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreLocal.ToString();
			quarter3.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][2].ScoreVisitor.ToString();
			quarter4.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreLocal.ToString();
			quarter4.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[2][3].ScoreVisitor.ToString();
			// Quarter path marker for the player's winning quarter, at most one.
			if (CompetitionManager.Instance.CurrentTournament.Historic[2][0].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF1.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][1].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF2.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][2].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF3.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[2][3].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathQF4.gameObject.SetActive(true);
			}
			// Semi path marker for the player's winning semi, at most one; the final itself has no
			// marker in this class.
			if (CompetitionManager.Instance.CurrentTournament.Historic[3][0].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathSF1.gameObject.SetActive(true);
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][1].Winner == CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID)
			{
				pathSF2.gameObject.SetActive(true);
			}
			// Upper stored semi, Historic[3][0], into semi1.
			semi1.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[3][0].Local.ID + "_emblem", typeof(Texture));
			semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][0].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[3][0].Local.ID)
			{
				semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreVisitor)
			{
				semi1.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the upper stored semi.
			semi1.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[3][0].Visitor.ID + "_emblem", typeof(Texture));
			semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][0].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[3][0].Visitor.ID)
			{
				semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreVisitor)
			{
				semi1.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Lower stored semi, Historic[3][1], into semi2.
			semi2.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[3][1].Local.ID + "_emblem", typeof(Texture));
			semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][1].Local.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[3][1].Local.ID)
			{
				semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreVisitor)
			{
				semi2.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor of the lower stored semi.
			semi2.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[3][1].Visitor.ID + "_emblem", typeof(Texture));
			semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][1].Visitor.Name;
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[3][1].Visitor.ID)
			{
				semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				semi2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreVisitor)
			{
				semi2.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				semi2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Semi scores from the stored results.
			semi1.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreLocal.ToString();
			semi1.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][0].ScoreVisitor.ToString();
			semi2.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreLocal.ToString();
			semi2.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[3][1].ScoreVisitor.ToString();
			// The final is read from Historic[4][0], the stored final result, and is the only
			// place in this method where the final's score labels are filled.
			final.transform.FindChild("Team 1").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[4][0].Local.ID + "_emblem", typeof(Texture));
			final.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[4][0].Local.Name;
			// Colour rule for the final's local side; a 2-3 final fades Team 1 unless it is the
			// player's team.
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[4][0].Local.ID)
			{
				final.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				final.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[4][0].ScoreLocal < CompetitionManager.Instance.CurrentTournament.Historic[4][0].ScoreVisitor)
			{
				final.transform.FindChild("Team 1").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				final.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// The local score is written directly after its colour; the order relative to the
			// visitor block does not matter because the two sides use separate labels.
			final.transform.FindChild("Team 1").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[4][0].ScoreLocal.ToString();
			// Visitor of the stored final goes into "Team 2".
			final.transform.FindChild("Team 2").transform.FindChild("Emblem").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Teams_Style2/" + CompetitionManager.Instance.CurrentTournament.Historic[4][0].Visitor.ID + "_emblem", typeof(Texture));
			final.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[4][0].Visitor.Name;
			// Visitor colour rule for the final; a 3-2 final fades Team 2 unless it is the
			// player's team, and a drawn score fades neither.
			if (CompetitionManager.Instance.CurrentTournament.PlayerTeam.ID == CompetitionManager.Instance.CurrentTournament.Historic[4][0].Visitor.ID)
			{
				final.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = Color.black;
				final.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = Color.black;
			}
			else if (CompetitionManager.Instance.CurrentTournament.Historic[4][0].ScoreLocal > CompetitionManager.Instance.CurrentTournament.Historic[4][0].ScoreVisitor)
			{
				final.transform.FindChild("Team 2").transform.FindChild("Name").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
				final.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
					.color = new Color(0f, 0f, 0f, 0.2f);
			}
			// Visitor's final score, completing the last slot.
			final.transform.FindChild("Team 2").transform.FindChild("Score").GetComponent<UILabel>()
				.text = CompetitionManager.Instance.CurrentTournament.Historic[4][0].ScoreVisitor.ToString();
			// Prize text uses the same culture-specific "N0" formatting as the other three
			// branches.
			money.GetComponent<UILabel>().text = MenuManager.Instance.tournamentList[Singleton<Blackboard>.Instance.selectedTournament].prize.ToString("N0", global::System.Globalization.CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
		}
	}

	/// <summary>
	/// Empty, so disabling the panel does not detach the simulation handler; redraws keep happening
	/// on an inactive panel until it is destroyed.
	/// </summary>
	private void OnDisable()
	{
	}

	/// <summary>
	/// Removes the handler added in Start. Without this the manager's event would keep a reference
	/// to this component and call the redraw on an object whose cached transforms belong to a
	/// destroyed scene hierarchy.
	/// </summary>
	private void OnDestroy()
	{
		CompetitionManager.Instance.OnTournamentSimulated -= UpdateTournamentGroupTable;
	}
}
