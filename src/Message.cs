/// <summary>
/// A pop-up request handed to SingletonMessagesCenter, which picks the prefab by Type. The params
/// are free text whose meaning depends on the type (text to show, a price, a team id, a flag).
/// </summary>
public class Message {

	public enum MessageType {
		Information,
		YesOrNo,
		SaveOrNot,
		NewOneOrContinue,
		Shop,
		ExchangeMoney,
		LevelUp,
		Challengue,
		UnlockElement,
		DefaultReward,
		DailyReward,
		VideoReward,
		ImproveYourSkills,
		UpgradingSkills,
		SkillsInfo,
		PowerUpSelection,
		BuyClothes,
		SecondKitAnd2PowerUpsGift,
		TeamChallengeResult,
		TeamChallengeLost,
	}

	/// <summary>
	/// Carried as text in param2 of a Challengue message.
	/// </summary>
	public enum MessageTypeChallengue {
		WithWaitingTime,
		WithoutWaitingTime,
	}

	public MessageType Type;

	public string param1;
	public string param2;
	public string param3;
	public string param4;

	public string powerupName;
	public bool coinsInsteadOfGems;
	public bool blockContinue;
	public bool videoInShop;
}
