/*
 * Handles a click on a team emblem in the team challenge menu. It finds the team id contained in
 * the emblem texture's name and records it as the CPU emblem. It then stores CPU and user emblem
 * indices for the pre-match screen and notifies the challenge menu controller.
 */
using UnityEngine;
using System.Linq;


public class ChallengeTeamSelector : EmblemFather
{

    void Start()
    {
    }

    void OnClick()
    {
        //find the index of that team in the list
        for (int i = 0; i < MenuManager.Instance.teamsIdList.Count; i++)
        {
            string emblemName = gameObject.GetComponent<UITexture>().mainTexture.name;

            // Every id contained in the texture name triggers selection, so with several matches
            // the last one wins.
            if (emblemName.Contains(MenuManager.Instance.teamsIdList[i]))
            {
                MenuManager.Instance.cpuEmblemIndex = i;
                TriggerOnEmblemSelected(MenuManager.Instance.teamsIdList[i], i);
            }
        }

        Blackboard.Instance.cpuEmblemIndexForPreMatch = MenuManager.Instance.cpuEmblemIndex;

        string team = MenuManager.Instance.teamsIdList.Where( p => p == Blackboard.Instance.userPlayerSelectedTeam ).FirstOrDefault();
        // IndexOf gives -1 when no id equals the user's team.
        Blackboard.Instance.userEmblemIndexForPreMatch = MenuManager.Instance.teamsIdList.IndexOf(team) ;

        MenuManager.Instance.menuHud.teamChallengeMenu.GetComponent<TeamChallengeMenusController>().TeamEmblenPressed();
    }
}
