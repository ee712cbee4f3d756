namespace Widow.Analytics {
	/// <summary>
	/// The values follow declaration order, so LevelName is 0, and inserting a member renumbers the
	/// later ones.
	/// </summary>
	public enum DataType {LevelName, Score, ItemName, ItemID, Currency, ItemAmount, ItemCost, RegisteringTo, CurrencyChangeAmount, SpentReason}
}
