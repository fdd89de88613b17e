/*
 * Lets the back button act as another button for a while by swapping its NGUI click list and
 * MenuHudInput button type, and later restores both.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwitchEventsBackButton : MonoBehaviour
{
    public UIButton BackButton;

    public UIButton OtherButton;

    private List<EventDelegate> onClickEventsBackup = new List<EventDelegate>();

    private MenuHudInput.MenuHudButtonTypes buttonType;

    private void Awake()
    {
        // This replaces the initial list with a reference to BackButton's own onClick list, so the
        // backup is the same list object, not a copy.
        this.onClickEventsBackup = BackButton.onClick;
        // BackButton must have a MenuHudInput here, whereas the switch methods check for it.
        this.buttonType = BackButton.GetComponent<MenuHudInput>().buttonType;
    }

    public void SwitchToOtherSelection()
    {
        // The back button now shares OtherButton's list object, so a change to either list shows
        // in both until SwitchToBackSelection.
        this.BackButton.onClick = this.OtherButton.onClick;
        if (BackButton.GetComponent<MenuHudInput>())
        {
            if (OtherButton.GetComponent<MenuHudInput>())
            {
                BackButton.GetComponent<MenuHudInput>().buttonType = OtherButton.GetComponent<MenuHudInput>().buttonType;
            }
            else
            {
                // If the other button has no MenuHudInput, the type falls back to None.
                BackButton.GetComponent<MenuHudInput>().buttonType = MenuHudInput.MenuHudButtonTypes.None;
            }
        }
    }

    public void SwitchToBackSelection()
    {
        this.BackButton.onClick = this.onClickEventsBackup;

        if (BackButton.GetComponent<MenuHudInput>())
        {
            BackButton.GetComponent<MenuHudInput>().buttonType = buttonType;
        }
    }
}
