// The economy's part of "Menu Scene": the UI camera whose "Panel" holds the pop-ups (with the Blur they turn on), the
// level bar of the information panel, and the shop menu: its three tabs and their rows of packs ("Gems 1".."Gems 5",
// "Coins 1".."Coins 5", "Free 1".."Free 5"), each row's "Button" pressing ShopPanel's GemsNPress/CoinsNPress/FreeNPress, a
// gem pack's price and units filled by IAPTextFiller.
using RFM.Enums;
using UnityEngine;

public static partial class Scenes
{
    static void EconomyMenus(MenuHud hud)
    {
        Make("Panel", Make("Camera", hud.transform, typeof(Camera), typeof(Blur)).transform, typeof(UIPanel));

        InformationPanel information = hud.GetComponentInChildren<InformationPanel>();
        information.percentageLevel = BarText(information.transform, "Level Name");
        information.textLevel = BarText(information.transform, "Level Progress");
        information.percentageLevelSprite = Make("Level Bar", information.transform, typeof(UISprite)).GetComponent<UISprite>();

        Transform shop = hud.shopMenu.transform;
        ShopPanel panel = hud.shopMenu.AddComponent<ShopPanel>();
        panel.gemsTab = OnClick(Make("Gems Tab", shop, typeof(UIButton)), panel, "GemsTabSelected");
        panel.coinsTab = OnClick(Make("Coins Tab", shop, typeof(UIButton)), panel, "CoinsTabSelected");
        panel.freeTab = OnClick(Make("Free Tab", shop, typeof(UIButton)), panel, "FreeTabSelected");
        foreach (GameObject tab in new[] { panel.gemsTab, panel.coinsTab, panel.freeTab }) Make("Tab", tab.transform, typeof(UISprite));
        panel.gemsPanel = Packs(shop, "Gems", panel);
        panel.coinsPanel = Packs(shop, "Coins", panel);
        panel.freePanel = Packs(shop, "Free", panel);
        panel.textLabelDescriptionPanel = Label("Description", shop);
        Button(shop, "Back Button", MenuTypes.Back);
    }

    /// <summary>A part of the level bar that fades in when tapped: its widget, tween and "Label".</summary>
    static GameObject BarText(Transform parent, string name)
    {
        GameObject go = Make(name, parent, typeof(UIWidget), typeof(TweenAlpha));
        Label("Label", go.transform);
        return go;
    }

    static void Filler(Transform label, IAP iap, IAPParameter parameter)
    {
        IAPTextFiller filler = label.gameObject.AddComponent<IAPTextFiller>();
        filler.iap = iap;
        filler.parameter = parameter;
    }

    static GameObject Packs(Transform shop, string kind, ShopPanel panel)
    {
        GameObject packs = Make(kind + " Panel", shop);
        for (int i = 1; i <= 5; i++)
        {
            Transform row = Make(kind + " " + i, packs.transform, typeof(UIWidget)).transform;
            Label("Label", row);
            GameObject button = OnClick(Make("Button", row, typeof(UIButton), typeof(BoxCollider)), panel, kind + i + "Press");
            if (kind == "Free")
            {
                Make("SpriteTick", row).SetActive(false);
                Make("Sprite Button", row, typeof(UISprite), typeof(BoxCollider));
                continue;
            }
            Label("Button Label", button.transform);
            if (kind != "Gems") continue;
            Label("Percentage", row);
            // A gem pack's price and units as the store gives them.
            Filler(button.transform.Find("Button Label"), IAP.Gems1 + i - 1, IAPParameter.Price);
            Filler(row.Find("Label"), IAP.Gems1 + i - 1, IAPParameter.Units);
        }
        return packs;
    }
}
