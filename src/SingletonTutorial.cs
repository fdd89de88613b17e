/*
 * Shows the tutorial prefab at most once, using a FirstLaunchTutorial flag saved in
 * EncryptedPlayerPrefs. Awake picks a pad layout from the UI camera's aspect ratio, ShowTutorial
 * instantiates the matching prefab, parents it and subscribes to the tutorial component's close
 * event, and ClosedMessage destroys the instance, which CloseTutorial also does before setting the
 * game state to Running.
 */
using UnityEngine;

public class SingletonTutorial : Singleton <SingletonTutorial> {
	
	private GameObject tutorialGameobject;
	private TutorialComponent scriptTutorial;

	public bool tutorialForPad;
	/// <summary>
	/// Holds the HUD's device value as it was before ShowTutorial forces it to Ipad on first
	/// launch.
	/// </summary>
	public DeviceType device;

	protected SingletonTutorial () {
	}
	
	void Awake()
	{	
		//Load Tutorial
		if (EncryptedPlayerPrefs.GetInt("FirstLaunchTutorial", 0) == 0)
		{
			//Look for panel
			UIRoot _uiroot  = GameObject.Find("UI Root").GetComponent<UIRoot>();
			GameObject cam = _uiroot.transform.FindChild("Camera").gameObject;
		
			float aspect = cam.GetComponent<Camera>().aspect;
		
			// Aspect ratios from 1.3 up to but not including 1.5 (4:3 is about 1.33) select the
			// pad prefab; the check only runs while the tutorial has not been shown yet.
			if(aspect>=1.3 && aspect<1.5)
			{
				tutorialForPad = true;
				
				
			}
		}
		
	}
	
	void Start () {
	}

	
	public void CloseTutorial() 
	{
		ClosedMessage();
		
		GameManager.Instance.gameState = GameManager.Game.Running;
	}
	
	public void ShowTutorial(bool firstLaunch) 
	{
		if (EncryptedPlayerPrefs.GetInt("FirstLaunchTutorial", 0) == 1)
			return;
		// The flag is saved before the prefab is created, so any later call returns early even if
		// this one fails further down.
		EncryptedPlayerPrefs.SetInt("FirstLaunchTutorial",1);
		EncryptedPlayerPrefs.Save();
		GameObject tutorialGameobjectPrefab;
		if (!tutorialForPad)
		{
			tutorialGameobjectPrefab = Resources.Load("Prefabs/Tutorial/TutorialMenus") as GameObject;
		}
		else
		{
			tutorialGameobjectPrefab = Resources.Load("Prefabs/Tutorial/TutorialMenusIpad") as GameObject;
		}

		Transform transMessage;
		tutorialGameobject = GameObject.Instantiate(tutorialGameobjectPrefab)as GameObject;
		transMessage = tutorialGameobject.transform;

		if (firstLaunch)
		{
			device = MenuManager.Instance.menuHud.device;
			MenuManager.Instance.menuHud.device = DeviceType.Ipad;
			GameObject panel = GameObject.Find("PanelToDelete");
			transMessage.parent = panel.transform;

			SpadeScript.Instance.trailGo.transform.FindChild("SwipeUpAnimationTutorial").gameObject.SetActive(false);
			SpadeScript.Instance.trailGo.transform.parent.FindChild("AnimationBallTrailTutorial").gameObject.SetActive(false);
		}
		else
		{
			GameObject panel = LookForPanelByCamera();
			transMessage.parent = panel.transform;
		}
			
		// The subscription is made once per singleton; ClosedMessage destroys whatever
		// tutorialGameobject holds at that moment.
		if (scriptTutorial == null)
		{
			scriptTutorial = tutorialGameobject.GetComponentInChildren<TutorialComponent>();
			scriptTutorial.componentAbstract += ClosedMessage;
		}

		transMessage.localScale = Vector3.one;
		transMessage.localPosition = Vector3.zero;
	}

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
	void ClosedMessage() 
	{
		Destroy(tutorialGameobject);
	}
}
