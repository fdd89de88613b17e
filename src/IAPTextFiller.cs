/*
 * Fills its UILabel with one field of an in-app purchase on each enable, chosen by the inspector's
 * iap and parameter.
 */
using UnityEngine;
using RFM.Enums;

public class IAPTextFiller : MonoBehaviour {
	
	public IAP iap;
	public IAPParameter parameter;
	
	void OnEnable ()
	{
		RefreshText();
	}
	
	void RefreshText()
	{
		UILabel label = gameObject.GetComponent<UILabel>();
		IAPInfo iapInfo = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(iap);
		// The as-cast gives null for items that are not IAPCurrency, which sends them to the else
		// branch.
		IAPCurrency iapCurrency = Singleton<SingletonInAppManager>.Instance.GetIAPInfo(iap) as IAPCurrency;
		
		if(label != null)
		{
			if(iapCurrency !=null)
			{
				switch (parameter)
				{
					case IAPParameter.Price:
					{
						label.text = iapCurrency.Price;
						break;
					}					
					case IAPParameter.Currency:
					{
						label.text = iapCurrency.Currency.ToString();
						break;
					}					
					case IAPParameter.Units:
					{
						label.text = iapCurrency.Units.ToString();
						break;
					}					
					case IAPParameter.UnitsFree:
					{
						label.text = iapCurrency.UnitsFree.ToString();
						break;
					}					
					case IAPParameter.TotalUnits:
					{
						label.text = iapCurrency.TotalUnits.ToString();
						break;
					}
					case IAPParameter.GemsPrice:
					{
						label.text = iapCurrency.GemsPrice.ToString();
						break;
					}					
				}
			}
			else
			{
				// For other items only Price is filled; any other parameter leaves the label text
				// unchanged.
				switch (parameter)
				{
				case IAPParameter.Price:
				{
					label.text = iapInfo.Price;
					break;
				}	
				}
			}
		}
		else
		{
			Debug.LogError("IAPParameter - Label not found.");
		}
	}
}
