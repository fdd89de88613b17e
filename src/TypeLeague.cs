/// <summary>
/// Kind of a League table: a normal league, the league competition, or a tournament group.
/// </summary>
public enum TypeLeague {
	Standard,
	League,
	Tournament,
}
