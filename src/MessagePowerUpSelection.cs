/*
 * Power-up picker popup built around a scroll view. On Awake it hands its grid to MenuManager,
 * scrolls to the selected power-up and raises the show event. On Start it hides the menu's player,
 * lock and enemy sprites, which CloseMessage restores. After the hide animations it raises the
 * hide event and unloads unused assets. CenterPowerUpInScrollView can be called later with an
 * index to re-center the list.
 */
using UnityEngine;
using System;

using Soomla.Store;

public class MessagePowerUpSelection : MessageComponentAbstract {

	public GameObject powerupsScrollView;
	public GameObject powerupsScrollViewGrid;
	public bool shouldCloseMessage = false;

	private GameObject[] powerUpElements;

	public static event Action willShowPowerUpSelectionMessage;
	public static event Action didHidePowerUpSelectionMessage;


	protected override void Awake () {
		base.Awake ();
		MenuManager.Instance.powerupsScrollViewGrid = powerupsScrollViewGrid;
		CenterPowerUpInScrollView (-1);
	
		if (willShowPowerUpSelectionMessage != null) {
			willShowPowerUpSelectionMessage ();
		}
	}

	private void Start () {
		
		// The array is sized by the power-up list but filled from the child PowerUpScrollElement
		// components, one slot per child found.
		powerUpElements = new GameObject[MenuManager.Instance.powerupsList.Count];
		for (var i=0; i<GetComponentsInChildren<PowerUpScrollElement>().Length; i++) {
			powerUpElements[i] = GetComponentsInChildren<PowerUpScrollElement>()[i].gameObject;
		} 
		Singleton<Blackboard>.Instance.SetBatchSpritesAlpha (GameObject.FindGameObjectWithTag ("Player Menu"), 0f);
		Singleton<Blackboard>.Instance.SetBatchSpritesAlpha (GameObject.FindGameObjectWithTag ("Lock"), 0f);
		Singleton<Blackboard>.Instance.SetBatchSpritesAlpha (GameObject.FindGameObjectWithTag ("Enemy Menu"), 0f);

	}

	public override void ShowWithMessage (Message message) {
		base.ShowWithMessage (message);
	}

	protected override void FinishedAnimations () {
		base.FinishedAnimations ();
		if (didHidePowerUpSelectionMessage != null) {
			didHidePowerUpSelectionMessage ();
		}
		Resources.UnloadUnusedAssets();
	}

	public override void StartAnimating () {
		base.StartAnimating ();

		for (int i = 0; i < powerupsScrollViewGrid.GetComponentsInChildren<PowerUpScrollElement>().Length; i++) {
			// A zero-length tween makes each element transparent at once, before a half-second
			// fade-in that starts 0.3 seconds later.
			TweenAlpha.Begin (powerupsScrollViewGrid.GetComponentsInChildren<PowerUpScrollElement>() [i].gameObject, 0f, 0f);

			TweenAlpha ta = TweenAlpha.Begin (powerupsScrollViewGrid.GetComponentsInChildren<PowerUpScrollElement>() [i].gameObject, 0.5f, 1.0f);
			ta.delay = 0.3f;
		}

		Invoke ("enableShouldCloseMessage", 1.2f);
	}

	private void enableShouldCloseMessage() {
		shouldCloseMessage = true;
	}

	public override void CloseMessage () {
		

		Singleton<Blackboard>.Instance.SetBatchSpritesAlpha (GameObject.FindGameObjectWithTag ("Player Menu"), 1f);
		Singleton<Blackboard>.Instance.SetBatchSpritesAlpha (GameObject.FindGameObjectWithTag ("Lock"), 1f);
		Singleton<Blackboard>.Instance.SetBatchSpritesAlpha (GameObject.FindGameObjectWithTag ("Enemy Menu"), 1f);


		base.CloseMessage ();
	}

	public void CenterPowerUpInScrollView (int centeringIndex) {
		int powerUpOtherIndex = 0;
		bool found = false;

		// indexed the selected powerup
		if (centeringIndex == -1) {
			// An index of -1 means the current selection; if no id matches, the last power-up is
			// used.
			powerUpOtherIndex = 0;
			while (!found && powerUpOtherIndex < MenuManager.Instance.powerupsList.Count) {
				// Ids are compared with selectedPowerup written as two digits, so 7 becomes "07".
				if (MenuManager.Instance.powerupsList [powerUpOtherIndex] ["id"] == Singleton<Blackboard>.Instance.selectedPowerup.ToString ("D2")) {
					found = true;

				} else {
					powerUpOtherIndex++;
				}
			}
			if (!found) {
				powerUpOtherIndex = MenuManager.Instance.powerupsList.Count - 1;
			}

			centeringIndex = powerUpOtherIndex;
		}

		// Middle items are centered by offsetting the panel by cellWidth times the index; for
		// example, cellWidth 200 and index 4 move it to x -800. The first two and last two items
		// use fixed positions instead, and indexes below -1 do not move the view.
		if (centeringIndex > 1 && centeringIndex < MenuManager.Instance.powerupsList.Count - 2) {
			float center = powerupsScrollViewGrid.GetComponent<UIGrid> ().cellWidth * centeringIndex;
			SpringPanel.Begin(powerupsScrollView, new Vector3(-center, 0f, 0f), 8f);
		} else if (centeringIndex == 0 || centeringIndex == 1) {
			SpringPanel.Begin(powerupsScrollView, new Vector3(-701, 0, 0), 8);
		} else if (centeringIndex >= MenuManager.Instance.powerupsList.Count - 2) {
			SpringPanel.Begin(powerupsScrollView, new Vector3(-10280, 0, 0), 8);
		}
	}
}
