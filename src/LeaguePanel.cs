/*
 * Fills each cup entry of the league scroll view from MenuManager.leagueList, unlocks leagues the
 * user's level has reached, saves the list as JSON when it changes, and scrolls to a chosen cup.
 * Language changes trigger a refresh; league changes save, refresh and recenter. Grid children and
 * list entries pair by index.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System.Globalization;

public class LeaguePanel : MonoBehaviour {
	
	void Start () {
		MenuManager.Instance.OnLanguageChange += RefreshLeagueInfo;
		MenuManager.Instance.OnLeagueChange += UpdateLeagueInfo;
	}
	
	void OnDestroy() {
	}
	
	public void LeagueInitializer() {
		RefreshLeagueInfo();
		CenterCupInScrollView(-1);
	}
	
	void RefreshLeagueInfo() {
		// Children are taken in transform order, so leagueList needs at least as many entries as
		// the grid has children.
		List<GameObject> LeagueCups = new List<GameObject>();
		foreach (Transform t in MenuManager.Instance.leagueCupScrollViewGrid.transform) {
			LeagueCups.Add(t.gameObject);
		}
		
			bool unlockedAny = false;
		for (int i = 0; i < LeagueCups.Count; i++) {
			Transform leagueCup = LeagueCups[i].transform;
			leagueCup.Find("Button/Label").GetComponent<UILabel>().text = Localization.Get(MenuManager.Instance.leagueList[i].name);
			// Integer division: 14 matches gives 14/2+1 = 8 teams.
			int teams = MenuManager.Instance.leagueList[i].matches/2 + 1;
			leagueCup.Find("Label Matches").GetComponent<UILabel>().text = teams + " " + Localization.Get("teams");
			leagueCup.Find("Label Coins").GetComponent<UILabel>().text = MenuManager.Instance.leagueList[i].prize.ToString("N0", CultureInfo.CreateSpecificCulture(MenuManager.SpecificCulture()));
			leagueCup.Find("Stamp").gameObject.SetActive(MenuManager.Instance.leagueList[i].won);
			// Lock stays while the league is locked and userLevel-1 < i; level 3 opens indices 0
			// to 2.
			leagueCup.Find("Lock").gameObject.SetActive(MenuManager.Instance.leagueList[i].locked && Singleton<Blackboard>.Instance.userLevel-1 < i);
				
			// Unlocking in memory here marks the list for saving below.
			if (MenuManager.Instance.leagueList[i].locked && Singleton<Blackboard>.Instance.userLevel-1 >= i) {
				unlockedAny = true;
				MenuManager.Instance.leagueList[i].locked = false;
			}
			Transform button = leagueCup.Find("Button");
			// Only the first nine entries receive a button type.
			if (i == 0) {
				button.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.League1;
			} else if (i == 1) {
				button.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.League2;
			} else if (i == 2) {
				button.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.League3;
			} else if (i == 3) {
				button.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.League4;
			} else if (i == 4) {
				button.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.League5;
			} else if (i == 5) {
				button.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.League6;
			} else if (i == 6) {
				button.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.League7;
			} else if (i == 7) {
				button.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.League8;
			} else if (i == 8) {
				button.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.League9;
			}
			
			Transform cup = leagueCup.Find("Cup");
			string cupPath;
			// Cup images are numbered from 1, with a separate locked variant.
			if (MenuManager.Instance.leagueList[i].locked && Singleton<Blackboard>.Instance.userLevel-1 < i) {
				cupPath = "Cups/Liga_Locked_" + (i+1).ToString();
			} else {
				cupPath = "Cups/Liga_" + (i+1).ToString();
			}
			cup.GetComponent<UITexture>().mainTexture = (Texture)Resources.Load(cupPath, typeof(Texture));
		}
		
		// Saves only when this refresh unlocked something.
		if (unlockedAny) {
			// Guardamos el resultado
			string tournamentJson = JsonMapper.ToJson(MenuManager.Instance.leagueList);
			FileUtils.Save(tournamentJson,"League","json");
		}
 	}
	
	void UpdateLeagueInfo() {
		SaveLeagueInfo(-1, true);
	}

	void SaveLeagueInfo(int centeringIndex, bool centering) {
		string tournamentJson = JsonMapper.ToJson(MenuManager.Instance.leagueList);
       	// Saved before refreshing; the refresh may save again if it unlocks more.
       	FileUtils.Save(tournamentJson,"League","json");
		RefreshLeagueInfo();
		if (centering) {
			CenterCupInScrollView(centeringIndex);
		}
	}
	
	public void UnlockLeague(int index, bool centering) {
		LeagueCup leagueCup = MenuManager.Instance.leagueList[index];
		leagueCup.locked = false;
		SaveLeagueInfo(index, centering);
	}	
	
	public void CenterCupInScrollView(int centeringIndex) {
		Debug.Log("League CenterCupInScrollView " + centeringIndex);
		int i = 0;
		bool search = false;
		// -1 picks the last unlocked cup: walk to the first locked one and step back. Flags [open,
		// open, locked] give 1; a locked first cup gives -1; none locked gives the last index.
		if (centeringIndex == -1) {
			while (!search && i < MenuManager.Instance.leagueList.Count) {
				if (MenuManager.Instance.leagueList[i].locked) {
					i--;
					search = true;
				} else {
					i++;
				}
			}
			
			if (!search) {
				i = MenuManager.Instance.leagueList.Count - 1;
			}
			
			centeringIndex = i;
		}
		
		GameObject cupScrollview = MenuManager.Instance.leagueCupScrollViewGrid.transform.parent.gameObject;
		// Indices 2 to 6 scroll by cellWidth*(index-0.7); with cellWidth 300 and index 4 the panel
		// moves to -990.
		if (centeringIndex > 1 && centeringIndex < 7) {
			float x = MenuManager.Instance.tournamentCupScrollViewGrid.GetComponent<UIGrid>().cellWidth * (centeringIndex-0.7f);
			SpringPanel.Begin(cupScrollview, new Vector3(-x,0,0), 8);
		} else if (centeringIndex >= 7) {
			if (Singleton<SingletonTutorial>.Instance.device == DeviceType.iphone5) {
				SpringPanel.Begin(cupScrollview, new Vector3(-5147,0,0), 8);
			} else if (Singleton<SingletonTutorial>.Instance.device == DeviceType.iphone4) {
				SpringPanel.Begin(cupScrollview, new Vector3(-5360,0,0), 8);
			} else if (Singleton<SingletonTutorial>.Instance.device == DeviceType.ipad) {
				SpringPanel.Begin(cupScrollview, new Vector3(-5488,0,0), 8);
			} else if (Singleton<SingletonTutorial>.Instance.device == DeviceType.nexus) {
				SpringPanel.Begin(cupScrollview, new Vector3(-5232,0,0), 8);
			}
		} else if (centeringIndex <= 1) {
			if (Singleton<SingletonTutorial>.Instance.device == DeviceType.iphone5) {
				SpringPanel.Begin(cupScrollview, new Vector3(-981,0,0), 8);
			} else if (Singleton<SingletonTutorial>.Instance.device == DeviceType.iphone4) {
				SpringPanel.Begin(cupScrollview, new Vector3(-768,0,0), 8);
			} else if (Singleton<SingletonTutorial>.Instance.device == DeviceType.ipad) {
				SpringPanel.Begin(cupScrollview, new Vector3(-640,0,0), 8);
			} else if (Singleton<SingletonTutorial>.Instance.device == DeviceType.nexus) {
				SpringPanel.Begin(cupScrollview, new Vector3(-896,0,0), 8);
			}
		}
	}
}
