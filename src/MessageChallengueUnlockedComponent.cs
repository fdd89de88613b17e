/*
 * Shows a popup for one team's challenges. ShowWithMessage finds the team from message.param1 and
 * loads its emblem. It then sorts each challenge into one of three tick states, marks newly
 * completed ones as shown and saves them, and sets a coin reward from the team's group.
 * message.param2 decides whether closing becomes allowed after two seconds or at once, and
 * CloseMessage does nothing until then. StartAnimating waits one second, then tweens each newly
 * completed tick in with staggered delays and a sound. Static events fire on Awake and after the
 * closing fade ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MessageChallengueUnlockedComponent : MessageComponentAbstract {

	/// <summary>
	/// Indexed by each challenge's position in the list returned for the team, so it needs at least
	/// as many entries as that list or the loop indexes past its end.
	/// </summary>
	public GameObject[] tickForChallengue;
	public List<GameObject> tickToAnimateAlreadyChecked;
	public List<GameObject> tickToAnimate;
	public UILabel labelRewardCoins;
	public UITexture countryEmblem;
	/// <summary>
	/// Stays false until enableShouldCloseMessage runs; until then CloseMessage ignores every call.
	/// </summary>
	private bool shouldCloseMessage;

	// Delegates
	public static event Action willShowChallengesMessage;
	public static event Action didHideChallengesMessage;

	protected override void Awake ()
	{
		// Raised before base.Awake, so listeners run before InitialStatus hides the panel and
		// starts the blur.
		if (willShowChallengesMessage != null) willShowChallengesMessage();
		base.Awake ();
	}

	protected override void InitialStatus ()
	{
		base.InitialStatus ();
		// Recreated on every Awake, before ShowWithMessage fills them.
		tickToAnimate = new List<GameObject>();
		tickToAnimateAlreadyChecked = new List<GameObject>();
	}

	public override void ShowWithMessage (Message message)
	{
		Team team = CompetitionManager.Instance.GetTeamWithID(message.param1);
		countryEmblem.mainTexture = Resources.Load("Teams/"+team.ID+"_emblem", typeof(Texture2D)) as Texture2D;
		List<Challenge> challenges = ChallengeManager.Instance.GetChallengesForTeam(team);
		int counter = 0;
		foreach (Challenge challenge in challenges) {
			// A newly completed tick is set at once (duration 0) to scale 10 and alpha 0, so
			// AnimationTicks can shrink and fade it in. Setting Showed makes the next showing
			// treat it as already checked.
			if(challenge.Completed && !challenge.Showed)
			{
				tickToAnimate.Add(tickForChallengue[counter]);
				TweenScale.Begin(tickForChallengue[counter],0, new Vector3(10,10,1));
				TweenAlpha.Begin(tickForChallengue[counter],0, 0);
				challenge.Showed = true;
			}
			else if(challenge.Completed)
			{
				tickForChallengue[counter].SetActive(true);
				tickToAnimateAlreadyChecked.Add(tickForChallengue[counter]);
			}
			else
			{
				tickForChallengue[counter].SetActive(false);
			}
		
			counter ++;
		}
			
		// If param2 matches neither value, shouldCloseMessage stays false and this popup cannot be
		// closed through CloseMessage.
		if(message.param2 == Message.MessageTypeChallengue.WithWaitingTime.ToString())
		{
			Invoke("enableShouldCloseMessage",2);
		}
		else if(message.param2 == Message.MessageTypeChallengue.WithoutWaitingTime.ToString())
		{
			enableShouldCloseMessage();
		}

		// Runs after the loop so the Showed flags set above are stored.
		ChallengeManager.Instance.SaveChallengesForTeam(team, challenges);

		// The default of 400 covers any group not listed. Group A gives 750 and each later group
		// gives 50 less, down to 400 for H.
		int coins = 400;
		if(team.GroupQuality() == Team.TeamGroup.GroupA)
		{
			coins = 750;
		}
		else if(team.GroupQuality() == Team.TeamGroup.GroupB)
		{
			coins = 700;
		}
		else if(team.GroupQuality() == Team.TeamGroup.GroupC)
		{
			coins = 650;
		}
		else if(team.GroupQuality() == Team.TeamGroup.GroupD)
		{
			coins = 600;
		}
		else if(team.GroupQuality() == Team.TeamGroup.GroupE)
		{
			coins = 550;
		}
		else if(team.GroupQuality() == Team.TeamGroup.GroupF)
		{
			coins = 500;
		}
		else if(team.GroupQuality() == Team.TeamGroup.GroupG)
		{
			coins = 450;
		}
		else if(team.GroupQuality() == Team.TeamGroup.GroupH)
		{
			coins = 400;
		}


		labelRewardCoins.text = coins.ToString();
		
		base.ShowWithMessage (message);
	}

	/// <summary>
	/// Maps a challenge type to tick slot 0 to 5; any other type also returns 0.
	/// </summary>
	public int IndexForChallengue(Challenge chall)
	{
		int i = 0;
		switch (chall.Type) {
		case ChallengeType.Type1_GoalsAgainst:
			i = 0;
			break;
		case ChallengeType.Type2_WithoutPU:
			i = 1;
			break;
		case ChallengeType.Type3_MoreThanXGoals:
			i = 2;
			break;
		case ChallengeType.Type4_GoalsDifference:
			i = 3;
			break;
		case ChallengeType.Type5_OnlyGoalsInRivalField:
			i = 4;
			break;
		case ChallengeType.Type6_WithoutSprint:
			i = 5;
			break;
		default:
			break;
		}
		return i;
	}

	public override void CloseMessage ()
	{
		if(shouldCloseMessage)
		{
			base.CloseMessage ();
		}
	}

	protected override void FinishedAnimations ()
	{
		base.FinishedAnimations ();

		// Send delegate
		if (didHideChallengesMessage != null) didHideChallengesMessage();
	}

	public override void StartAnimating ()
	{
		base.StartAnimating ();
		// Ticks begin one second after the base animation starts.
		Invoke("AnimationTicks", 1);
	}

	/// <summary>
	/// Tick i (from 0) fades in at 0.3 + 0.2i s and scales at 0.2 + 0.2i s; the third tick, for
	/// example, scales at 0.6 s and fades at 0.7 s. Its sound is invoked at the fade delay, and
	/// only the first six ticks get one.
	/// </summary>
	private void AnimationTicks()
	{
		int i = 0;
		foreach (GameObject tick in tickToAnimate) {
			TweenAlpha tw = TweenAlpha.Begin(tick, 0.3f, 1);
			tw.delay = 0.3f + i * 0.2f;

			TweenScale t = TweenScale.Begin(tick, 0.4f, Vector3.one);
			t.delay = 0.2f + i* 0.2f;
			i++;

			if(i == 1)
			{
				Invoke("PlayTickSound1",tw.delay);
			}
			else if(i == 2)
			{
				Invoke("PlayTickSound2",tw.delay);
			}
			else if(i == 3)
			{
				Invoke("PlayTickSound3",tw.delay);
			}
			else if(i == 4)
			{
				Invoke("PlayTickSound4",tw.delay);
			}
			else if(i == 5)
			{
				Invoke("PlayTickSound5",tw.delay);
			}
			else if(i == 6)
			{
				Invoke("PlayTickSound6",tw.delay);
			}
		}
	}

	public void PlayTickSound1()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_1");
	}

	public void PlayTickSound2()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_2");
	}

	public void PlayTickSound3()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_3");
	}

	public void PlayTickSound4()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_4");
	}

	public void PlayTickSound5()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_5");
	}

	public void PlayTickSound6()
	{
		SoundManager.Instance.playSfx("FX_Menu_Tick_6");
	}

	void enableShouldCloseMessage()
	{
		shouldCloseMessage = true;
	}
	
}
