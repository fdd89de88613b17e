/*
 * Describes a store product that grants an amount of one currency, reading its base units, bonus
 * units and gem price from a dictionary on construction.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Currency-based product with quantity and units
/// </summary>
public class IAPCurrency : IAPInfo 
{
    /// <summary>
    /// Each key is optional; a key missing from data leaves its property at 0.
    /// </summary>
    public IAPCurrency(string productIdIOS, string productIdAndroid, IAPDelegate iapDelegate, Currency currency, Dictionary<string,int> data) : base(productIdIOS, productIdAndroid, iapDelegate)
    {
        this.Currency = currency;
        if(data.ContainsKey("units"))
            this.Units = data["units"];
        if(data.ContainsKey("unitsFree"))
            this.UnitsFree = data["unitsFree"];
        if(data.ContainsKey("price"))
            GemsPrice = data["price"];
    }

    public Currency Currency { get; set; }
    public int Units { get; set; }
    public int UnitsFree { get; set; }
    public int GemsPrice { get; set; }

    public int TotalUnits { get { return Units + UnitsFree; } }

    /// <summary>
    /// True when the currency matches and base plus free units cover the request: 100 units plus 20
    /// free gives 120, so asking for 110 passes.
    /// </summary>
    public bool InRange(Currency _currency, int units)
    {
        return Currency == _currency && TotalUnits >= units;
    }

    public override string ToString ()
    {
    return base.ToString () + "\r\n" + "Currency: " + Currency + "\r\n" + "Units: " + Units + "\r\n"+"Units Free: "+UnitsFree+"\r\n"+"Total Units: "+TotalUnits+"\r\n";
    }
}
