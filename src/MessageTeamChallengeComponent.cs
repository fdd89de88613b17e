using UnityEngine;

/// <summary>
/// The team challenge pop-ups shown after each challenge match (MessageTeamChallengeResult and
/// MessageTeamChallengeLost): the result, the matches won and the challenge's state. Once closed, a
/// pending challenge loads its next match; a completed or failed one goes back to the menu, whose
/// podium shows it.
/// </summary>
public class MessageTeamChallengeComponent : MessageComponentAbstract {

	public UILabel title;
	public UILabel matches;
	public UILabel state;

	public override void ShowWithMessage (Message message) {
		title.text = message.param1;
		matches.text = message.param2;
		state.text = message.param3;
		base.ShowWithMessage (message);
	}

	protected override void FinishedAnimations () {
		base.FinishedAnimations ();

		if (currentMessage.Type == Message.MessageType.TeamChallengeResult && !Singleton<Blackboard>.Instance.teamChallengeWon) {
			Application.LoadLevel ("Pre Match Loader Scene");
		} else {
			Application.LoadLevel ("Loader Scene");
		}
	}
}
