using UnityEngine;
using System.Globalization;

/// <summary>
/// The cup slots: LeaguePanel's counterpart for MenuManager.tournamentList. A cup's lock is its
/// own locked flag, cleared by winning the cup before it (PrizePanel.UnlockNextTournament).
/// </summary>
public class TournamentPanel : MonoBehaviour {
	
	void Start () {
		MenuManager.Instance.OnLanguageChange += RefreshTournamentInfo;
		MenuManager.Instance.OnTournamentChange += RefreshTournamentInfo;
	}
	
	public void TournamentInitializer() {
		RefreshTournamentInfo();
	}
	
	void RefreshTournamentInfo() {
		// Grid children and tournamentList are matched by index, as in LeaguePanel.
		int i = 0;
		foreach (Transform tournamentCup in MenuManager.Instance.tournamentCupScrollViewGrid.transform) {
			TournamentCup cup = MenuManager.Instance.tournamentList[i];
			tournamentCup.Find("Button/Label").GetComponent<UILabel>().text = Localization.Get(cup.name);
			// A cup's matches are its teams: 8, 16 or 32.
			tournamentCup.Find("Label Matches").GetComponent<UILabel>().text = cup.matches + " " + Localization.Get("teams");
			tournamentCup.Find("Label Coins").GetComponent<UILabel>().text = cup.prize.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
			tournamentCup.Find("Stamp").gameObject.SetActive(cup.won);
			tournamentCup.Find("Lock").gameObject.SetActive(cup.locked);
			// Only the first nine cups get a button type; later ones keep their prefab value.
			if (i < 9) {
				tournamentCup.Find("Button").GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.Tournament1 + i;
			}
			tournamentCup.Find("Cup").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("Cups/Copa_" + (i+1).ToString(), typeof(Texture));
			i++;
		}
	}
}
