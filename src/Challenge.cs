/// <summary>
/// One team challenge, saved by ChallengeManager. Goals is the target of the goal-count types, -1
/// for the others.
/// </summary>
public class Challenge {

	public ChallengeType Type { get; set; }
	public string Description { get; set; }
	public int Goals { get; set; }
	public bool Completed { get; set; }
	public bool Showed { get; set; }
}
