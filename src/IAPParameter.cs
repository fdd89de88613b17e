namespace RFM.Enums {

	/// <summary>
	/// Which field of a product an IAPTextFiller label shows.
	/// </summary>
	public enum IAPParameter {
		Price,
		Currency,
		Units,
		UnitsFree,
		TotalUnits,
		GemsPrice,
	}
}
