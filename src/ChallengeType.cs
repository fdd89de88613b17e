/// <summary>
/// The six team-challenge conditions, in the order ChallengeManager creates them.
/// </summary>
public enum ChallengeType {
	Type1_GoalsAgainst,
	Type2_WithoutPU,
	Type3_MoreThanXGoals,
	Type4_GoalsDifference,
	Type5_OnlyGoalsInRivalField,
	Type6_WithoutSprint,
}
