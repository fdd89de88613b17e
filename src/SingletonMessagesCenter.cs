/*
 * Shows pop-up messages one at a time. Callers enqueue Message objects, and ShowMessage picks a
 * prefab by message type, instantiates it under the UI panel of a non-main camera and pushes its
 * component onto the front of messageScriptStack, whose first entry counts as the message on
 * screen. Each shown message's close event is wired to ClosedMessage, which dequeues and shows the
 * next queued message, so the queue drains one message per close. It also keeps flags for HUD
 * tweens and challenge messages, and a persisted lost-match counter that decides when the coach
 * message is due.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SingletonMessagesCenter : Singleton<SingletonMessagesCenter> {
	
	/// <summary>
	/// Holds untyped Message objects; ShowQueueMessages casts each dequeued item back to Message.
	/// </summary>
	public Queue messageQueue;
	/// <summary>
	/// The newest message component is inserted at index 0, so index 0 is the current message;
	/// entries leave the list only through RemoveScriptAndObjectFromStack.
	/// </summary>
	public List<MessageComponentAbstract> messageScriptStack = new List<MessageComponentAbstract>();

	public bool challengesShown;
	/// <summary>
	/// Counter compared against the server threshold in
	/// checkIfThePlayerStartedTheMatchWithoutImprovingSkills; loaded in Awake and saved whenever it
	/// increments there.
	/// </summary>
	public int matchlostAcumulated;
	public bool coachHasToAppear;

	/// <summary>
	/// Raised from ClosedMessage when a challenge-unlocked message closes while the current menu is
	/// tagged Score.
	/// </summary>
	public event Action challengesMessageClosedInScorePanel;
	
	protected SingletonMessagesCenter () {
    }

	public GameObject currentMessageObject
	{
		get
		{
			if (currentMessageScript == null)
				return null;
			
			return currentMessageScript.gameObject;
		}
	}
	
	public MessageComponentAbstract currentMessageScript
	{
		get
		{
			// A null or empty stack means no message is on screen, and both current-message
			// properties then return null.
			if (messageScriptStack==null || messageScriptStack.Count == 0)
				return null;
			
			return messageScriptStack[0];
		}
	}

	
	void Awake()
	{
		messageQueue = new Queue();
		
		// Restores the counter from the previous session, defaulting to 0 when it was never saved.
		matchlostAcumulated = EncryptedPlayerPrefs.GetInt("matchlostAcumulated", 0);
	}
	
	public void ShowQueueMessages() {
		//Check the messages queue and show only one message per call
		if (messageQueue.Count > 0) {
			Message message = (Message)messageQueue.Dequeue();
			ShowMessage(message);
		}
	}
	
	//Enqueue a message to show later
	public void EnqueueMessageToShowItLater(Message message) {
		messageQueue.Enqueue(message);
	}
	
	
	//Enqueue a message and show it after a delay
	public void EnqueueAndShowNowWithDelay(Message message, float delay) {
		StartCoroutine(EnqueueAndShowNow(message, delay));
	}
	
	/// <summary>
	/// Waits delayTime seconds, then calls the overload below, so the same-type check runs against
	/// whatever is on screen after the delay, not at the time of the call.
	/// </summary>
	private IEnumerator EnqueueAndShowNow(Message message, float delayTime) {
		yield return new WaitForSeconds(delayTime);	
		EnqueueAndShowNow(message);
	}
	
	//Enqueue a message and show it now
	public void EnqueueAndShowNow(Message message) {
		Debug.Log("Enqueuing message " + message.Type);
		
		//If there is already a message of the same type in screen don't show the new one
		if (currentMessageScript != null
		   && message.Type == currentMessageScript.currentMessage.Type ) {
			return;
		}
		
		// The message goes to the back of the queue and then one message is dequeued, so if older
		// messages were already waiting, the oldest of them is shown now and this one waits for
		// later closes.
		EnqueueMessageToShowItLater(message);
		ShowQueueMessages();
	}
	
	//Close Daily reward message
	public void CloseDailyRewardessage() {
		//We have to check if the current message showed is really the same was expeceting.
		if (currentMessageScript != null 
		    && currentMessageScript.currentMessage.Type == Message.MessageType.DailyReward) {
			CloseCurrentMessage();
		}
	}
	
	//Close currently displayed message
	public void CloseCurrentMessage() {

		// Only one of the two flags set in ShowMessage is cleared per call: the HUD tween flag
		// takes precedence over challengesShown.
		if (MenuManager.Instance.menuHud != null && MenuManager.Instance.menuHud.isInTheMiddleOfATween)
		{
			MenuManager.Instance.menuHud.isInTheMiddleOfATween = false;
		}
		else if (challengesShown)
		{
			challengesShown = false;
		}
		
		
		// Closing is handed to the component; showing the next queued message happens through
		// ClosedMessage once its close event fires.
		if (currentMessageScript!=null) {
			currentMessageScript.CloseMessage();
		}
	}

	//Shows a particular message in the message queue
	void ShowMessage(Message message) {
		
		// These flags are cleared again in CloseCurrentMessage.
		if (message.Type == Message.MessageType.UnlockElement) 
		{
			MenuManager.Instance.menuHud.isInTheMiddleOfATween =true;
		}
		else if (message.Type == Message.MessageType.Challengue) 
		{
			challengesShown = true;
		}
		
		MessageComponentAbstract messageScript = null;
		GameObject panel = LookForPanelByCamera();
		
		//Get correct message prefab and script. Instantiate and assign parent
		GameObject messagePrefab = null;
		GameObject messageInstance = null;
		//LevelUp
		if (message.Type == Message.MessageType.LevelUp) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageLevelUp") as GameObject;
		//Challengue Unlocked
		} else if (message.Type == Message.MessageType.Challengue) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageChallengueUnlocked") as GameObject;
		} else if (message.Type == Message.MessageType.UnlockElement) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageUnlockCup") as GameObject;
		} else if (message.Type == Message.MessageType.DefaultReward) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageGemWon") as GameObject;			
		} else if (message.Type == Message.MessageType.DailyReward) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageDailyReward") as GameObject;
		} else if (message.Type == Message.MessageType.YesOrNo) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageYesOrNo") as GameObject;
		} else if (message.Type == Message.MessageType.NewOneOrContinue) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageNewOneOrContinue") as GameObject;
		} else if (message.Type == Message.MessageType.ImproveYourSkills) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageImproveYourSkills") as GameObject;
		} else if (message.Type == Message.MessageType.UpgradingSkills) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageUpgradingSkill") as GameObject;
		} else if (message.Type == Message.MessageType.PowerUpSelection) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessagePowerUpSelection") as GameObject;
		} else if (message.Type == Message.MessageType.SkillsInfo) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageSkillsInfo") as GameObject;
		} else if (message.Type == Message.MessageType.VideoReward) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageRetryVideo") as GameObject;
		} else if (message.Type == Message.MessageType.Information) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageInformation") as GameObject;
		} else if (message.Type == Message.MessageType.BuyClothes) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageUnlockClothes") as GameObject;
		} else if (message.Type == Message.MessageType.SaveOrNot) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageSaveOrNot") as GameObject;
		} else if (message.Type == Message.MessageType.TeamChallengeResult) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageTeamChallengeResult") as GameObject;
		} else if (message.Type == Message.MessageType.TeamChallengeLost) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageTeamChallengeLost") as GameObject;
		} else if (message.Type == Message.MessageType.Shop) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageShop") as GameObject;
		}else if (message.Type == Message.MessageType.ExchangeMoney ) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageExchangeMoney") as GameObject;
		}
		else if (message.Type == Message.MessageType.SecondKitAnd2PowerUpsGift ) {
			messagePrefab = Resources.Load("Prefabs/Messages/MessageSecondKitAnd2PowerUpsGift") as GameObject;
		}

		messageInstance = GameObject.Instantiate(messagePrefab)as GameObject;
		messageScript = messageInstance.GetComponent<MessageComponentAbstract>();
		
		// Each listed type loads one prefab from a Resources path. The instance's component is
		// pushed to the stack front before ShowWithMessage runs, so currentMessageScript already
		// points at it during initialisation.
		AddScriptAndObjectToStack(messageInstance,messageScript);	
				
		//Init message
		messageScript.ShowWithMessage(message);
		
		//Configure the parent of the message instance
		Transform transMessage = messageInstance.transform;
		// Parenting under the camera's panel and copying its layer make the message render with
		// that camera; scale and position are reset because setting parent keeps the world
		// transform, which would leave the prefab's values offset.
		transMessage.parent = panel.transform;
		transMessage.localScale = Vector3.one;
		transMessage.localPosition = Vector3.zero;
		messageInstance.layer = panel.layer;

		//Make sure callback is registered before showing asking for start the animation 
		// This is needed to avoid queued messages not processing
		messageScript.messageComponentAbstract += ClosedMessage;
		messageScript.StartAnimating();

	}
	
	/// <summary>
	/// Takes the last camera in Camera.allCameras that is not Camera.main and returns its child
	/// named Panel; if no such camera exists, camera stays null and the FindChild call throws.
	/// </summary>
	private GameObject LookForPanelByCamera ()
	{
		//Look for panel
		Camera camera = null;
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam != Camera.main)
			{
				camera = cam;
			}
		}
		
		GameObject panel = camera.transform.FindChild("Panel").gameObject;
		
		return panel;
	}
	
	/// <summary>
	/// Handler for a message component's close event. It unsubscribes from the script at the stack
	/// front rather than from the script argument, then shows the next queued message, which is
	/// what keeps the queue draining.
	/// </summary>
	void ClosedMessage(MessageComponentAbstract script) {
		
		// The score-panel event only fires when the front message carries a
		// MessageChallengueUnlockedComponent.
		if (currentMessageObject != null 
		    && currentMessageObject.GetComponent<MessageChallengueUnlockedComponent>()!=null ) {
			
			//When Challenge ends and you are over a score panel.
			if (MenuManager.Instance.menuHud.currentMenu.tag == "Score" )
			{
				if (challengesMessageClosedInScorePanel != null)
				{ 
					challengesMessageClosedInScorePanel();
				}
			}

		}

		if (currentMessageScript!=null) {
			currentMessageScript.messageComponentAbstract -= ClosedMessage;
		}
	
		//Show new messages
		ShowQueueMessages();
	}
	
	public void AddScriptAndObjectToStack(GameObject objectPrefab,MessageComponentAbstract script)
	{	
		// Inserting at 0 makes the new script the current message; the loop below only logs the
		// stack contents, skipping null or destroyed entries.
		messageScriptStack.Insert(0,script);
		
		Debug.Log("-Adding-");
		foreach (MessageComponentAbstract comp in messageScriptStack)
		{
			if(comp!=null)
			{
				Debug.Log(comp.name);
			}
		}
		Debug.Log("--");
	}
	
	public void RemoveScriptAndObjectFromStack(MessageComponentAbstract script)
	{
		// Removing a script that is not in the list leaves the stack unchanged; the log still
		// runs.
		if (messageScriptStack.Count != 0 && messageScriptStack.Contains(script))
		{
			messageScriptStack.Remove(script);
			
		}
		
		Debug.Log("-Removing-");
		foreach (MessageComponentAbstract comp in messageScriptStack)
		{
			if(comp!=null)
			{
				Debug.Log(comp.name);
			}
		}
		Debug.Log("--");
	}
	
	public void ShowOrNotUnlockPowerUp(int level)
	{
	}
	
	/// <summary>
	/// Maps even levels 2 to 20 to a value falling from 31 to 0, for example level 8 gives 22; odd
	/// levels and levels outside that range return the initial 0.
	/// </summary>
	private int indexTeamByLevelUnlocked(int newLevel)
	{
		int positionTeam =0;
	
		switch (newLevel)
		{
			case 2:
				positionTeam = 31;
				break;
			case 4:
				positionTeam = 28;
				break;
			case 6:
				positionTeam = 25;
				break;
			case 8:
				positionTeam = 22;
				break;
			case 10:
				positionTeam = 19;
				break;
			case 12:
				positionTeam = 16;
				break;
			case 14:
				positionTeam = 12;
				break;
			case 16:
				positionTeam = 8;
				break;
			case 18:
				positionTeam = 4;
				break;
			case 20:
				positionTeam = 0;
				break;
			default:
				break;
		}
		return positionTeam;
	}
	
	
	/// <summary>
	/// Compares matchlostAcumulated with the server's improveYourSkillsMessage threshold. Example
	/// with threshold 3: a counter of 2 clears coachHasToAppear and, if totalLevels equals
	/// previousLevel, becomes 3 and is saved; the next call sees 3 == 3 and sets coachHasToAppear.
	/// Above the threshold, or without server data, the flag is false.
	/// </summary>
	public void checkIfThePlayerStartedTheMatchWithoutImprovingSkills()
	{
		if (LoadServerData.Instance.serverDataSave!=null)
		{
			if (matchlostAcumulated < LoadServerData.Instance.serverDataSave.improveYourSkillsMessage)
			{
				coachHasToAppear = false;
			
				if (Singleton<Blackboard>.Instance.totalLevels == Singleton<Blackboard>.Instance.previousLevel)
				{
					matchlostAcumulated +=1;
					EncryptedPlayerPrefs.SetInt("matchlostAcumulated", matchlostAcumulated);
					EncryptedPlayerPrefs.Save();
				}
			}
			else if (matchlostAcumulated == LoadServerData.Instance.serverDataSave.improveYourSkillsMessage)
			{
				coachHasToAppear = true;
			}
			else if (matchlostAcumulated > LoadServerData.Instance.serverDataSave.improveYourSkillsMessage)
			{
				coachHasToAppear = false;
			}
		}
		else
		{
			coachHasToAppear = false;
		}
	}
	
	/// <summary>
	/// Goes through EnqueueAndShowNow, so nothing new is shown if an ImproveYourSkills message is
	/// already on screen, though the flag and counter are still reset; the counter reset is only in
	/// memory until the next increment saves it.
	/// </summary>
	public void ShowCoach()
	{
		Message message = new Message();
		message.Type = Message.MessageType.ImproveYourSkills;
		EnqueueAndShowNow(message);
		coachHasToAppear = false;
		matchlostAcumulated =0;
	}

	
}
