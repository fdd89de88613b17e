/*
 * Tags a shop tab object with the tab it stands for, None by default.
 */
using UnityEngine;

public class ShopTab : MonoBehaviour
{
	public Tab tab;

	public ShopTab()
	{
		this.tab = Tab.None;
	}
}
