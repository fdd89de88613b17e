/*
 * Shows the player's coin and gem totals formatted for the current language, the user level
 * number, and progress toward the next level as a filled sprite plus a percentage label. Outside
 * "Main Scene", Awake subscribes RefreshInformation to the language-change event and hides both
 * level popups, and Start records the current level and fills the display. The first
 * RefreshInformation sets the bar directly; later calls that move it noticeably or see a new level
 * start a repeating animateFillLevel that steps the fill toward the target. ShowPercentageLevel,
 * HidePercentageLevel and HideTextLevel share interactionEnabled so the two popups fade in and out
 * in sequence.
 */
using UnityEngine;
using System.Globalization;

public class InformationPanel : MonoBehaviour {
	
	public UILabel coins;
	public UILabel gems;
	public UILabel userLevel;
	public GameObject percentageLevel;
	public GameObject textLevel;
	public UISprite percentageLevelSprite;
	
	/// <summary>
	/// Level last shown on screen; compared with the Blackboard level to detect a level-up, and
	/// updated once the fill animation passes its target.
	/// </summary>
	private int newLevel;
	/// <summary>
	/// True when the target is above the current fill; when false the animation first runs the bar
	/// to full, wraps to 0, then climbs to the target.
	/// </summary>
	private bool positiveTarget;
	
	/// <summary>
	/// -1 means the bar has not been set yet, so the next RefreshInformation assigns the fill at
	/// once instead of animating.
	/// </summary>
	float fillAmountTarget = -1;
	
	/// <summary>
	/// Cleared while a popup sequence runs; the show call needs it set and the hide calls need it
	/// cleared.
	/// </summary>
	private bool interactionEnabled;
	
	void Awake()
	{
		// In "Main Scene" no language subscription is made and the level popups keep their alpha.
		if (Application.loadedLevelName == "Main Scene")
			return;
		
		fillAmountTarget = -1;
		MenuManager.Instance.OnLanguageChange += RefreshInformation;
		// Popups start transparent; ShowPercentageLevel and TweenAlphaText fade them in only while
		// alpha is exactly 0.
		percentageLevel.GetComponent<UIWidget>().color = new Color(1,1,1,0);
		textLevel.GetComponent<UIWidget>().color = new Color(1,1,1,0);
	}
	
	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "Main Scene")
			return;
		
		newLevel = Singleton<Blackboard>.Instance.userLevel;
		RefreshInformation();
	}
	
	void OnEnable()
	{
		interactionEnabled = true;
	}
	
	void animateFillLevel() {
		// Called every 0.03 s, so a full 0-to-1 sweep takes about 59 ticks, roughly 1.8 s.
		percentageLevelSprite.fillAmount = percentageLevelSprite.fillAmount + 0.017f;
		// Once the climb passes the target, stop repeating and commit the real level to the label.
		if (positiveTarget && percentageLevelSprite.fillAmount > fillAmountTarget) {
			CancelInvoke("animateFillLevel");
			userLevel.text = Singleton<Blackboard>.Instance.userLevel.ToString();
			newLevel = Singleton<Blackboard>.Instance.userLevel;
		} else if (!positiveTarget && percentageLevelSprite.fillAmount > 0.95f) {
			percentageLevelSprite.fillAmount = 0;
			positiveTarget = true;
		}
	}
	
	/// <summary>
	/// Maps the Blackboard language name to a culture code; any unlisted language falls back to
	/// "en-US".
	/// </summary>
	private string SpecificCulture() {
		if (Singleton<Blackboard>.Instance.language.Equals("ENGLISH")) {
			return "en-US";
		} else if (Singleton<Blackboard>.Instance.language.Equals("FRENCH")) {
			return "fr-FR";
		} else if (Singleton<Blackboard>.Instance.language.Equals("ITALIAN")) {
			return "it-IT";
		} else if (Singleton<Blackboard>.Instance.language.Equals("GERMAN")) {
			return "de-DE";
		} else if (Singleton<Blackboard>.Instance.language.Equals("SPANISH")) {
			return "es-ES";
		} else {
			return "en-US";
		}
	}
	
	public void RefreshInformation() {
		if (coins != null && gems != null && userLevel != null) {
			string specificCulture = MenuManager.SpecificCulture();
			// "N0" adds group separators with no decimals, e.g. 12345 becomes "12,345" in en-US
			// and "12.345" in de-DE.
			coins.text = Singleton<Blackboard>.Instance.coins.ToString("N0", CultureInfo.CreateSpecificCulture(specificCulture));
			gems.text = Singleton<Blackboard>.Instance.gems.ToString("N0", CultureInfo.CreateSpecificCulture(specificCulture));
	
			userLevel.text = Singleton<Blackboard>.Instance.userLevel.ToString();
			
			// userLevelsList holds each level's threshold at index level-1, so userLevel must be
			// at least 1.
			int minimoActual = Singleton<Blackboard>.Instance.userLevelsList[Singleton<Blackboard>.Instance.userLevel - 1];
			// The sum of the five skill levels is the progress value measured against the
			// thresholds.
			float superprecision = Singleton<Blackboard>.Instance.speedLevel +
									Singleton<Blackboard>.Instance.kickLevel +
									Singleton<Blackboard>.Instance.jumpLevel +
									Singleton<Blackboard>.Instance.dashLevel +
									Singleton<Blackboard>.Instance.powerLevel;
			
			int porcentaje = 0;
			// At the last level there is no next threshold and the percentage stays 0. Example:
			// thresholds [0,10,25], level 2, sum 16 gives (16-10)/(25-10)*100 = 40.
			if (Singleton<Blackboard>.Instance.userLevel < Singleton<Blackboard>.Instance.userLevelsList.Count)
				porcentaje = (int)((superprecision - minimoActual) / (Singleton<Blackboard>.Instance.userLevelsList[Singleton<Blackboard>.Instance.userLevel] - minimoActual) * 100);
			
			percentageLevel.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get(Singleton<Blackboard>.Instance.UserLevelName());
			textLevel.transform.FindChild("Label").GetComponent<UILabel>().text = porcentaje + "%";
	
			if (fillAmountTarget == -1) {
				percentageLevelSprite.fillAmount = porcentaje / 100.0f;
				fillAmountTarget = percentageLevelSprite.fillAmount;
				userLevel.text = Singleton<Blackboard>.Instance.userLevel.ToString();
			} else if (Mathf.Abs(percentageLevelSprite.fillAmount - porcentaje / 100.0f) > 0.1f || Singleton<Blackboard>.Instance.userLevel != newLevel && newLevel != 0) {
				fillAmountTarget = (float)porcentaje/100.0f;
				// A lower target after a level-up sets positiveTarget false, which makes
				// animateFillLevel wrap around.
				positiveTarget = fillAmountTarget > percentageLevelSprite.fillAmount;
				if (Singleton<Blackboard>.Instance.userLevel != newLevel) {
					// Keep the old level visible until the animation reaches the target.
					userLevel.text = newLevel.ToString();
				}
				// Cancel first so only one repeating animation runs.
				CancelInvoke("animateFillLevel");
				InvokeRepeating("animateFillLevel", 0.1f, 0.03f);
			}
		} else if (Application.loadedLevelName == "Main Scene" && coins != null && gems != null) {
			coins.text = Singleton<Blackboard>.Instance.coins.ToString("N0", CultureInfo.CreateSpecificCulture(SpecificCulture()));
			gems.text = Singleton<Blackboard>.Instance.gems.ToString("N0", CultureInfo.CreateSpecificCulture(SpecificCulture()));
		} else {
			Debug.LogError("[InformationPanel] Coins, Gems or User Level not found. Please, add all this components in the scene.");
		}
	}
	
	void OnDestroy() {
		
	}
	
	/// <summary>
	/// The sound plays even when the popup is already visible; only a transparent popup fades in
	/// and locks interaction.
	/// </summary>
	public void ShowPercentageLevel() {
		if (!interactionEnabled) return;
		
		Singleton<SoundManager>.Instance.playSfx("FX_Menu_Button");
		if (percentageLevel.GetComponent<UIWidget>().color.a == 0) {
			DisableInteraction();		
			percentageLevel.GetComponent<TweenAlpha>().PlayForward();
		}
	}
	
	void DisableInteraction() {
		interactionEnabled = false;
	}
	
	void EnableInteraction() {
		interactionEnabled = true;
	}
	
	/// <summary>
	/// Runs only while locked; after 1 s the level-name popup fades out and the percentage popup
	/// fades in.
	/// </summary>
	public void HidePercentageLevel() {
		if (interactionEnabled) return;
		
		Invoke("TweenAlphaPlayReverse",1);
		Invoke("TweenAlphaText",1);
	}
	
	void TweenAlphaPlayReverse() {
		percentageLevel.GetComponent<TweenAlpha>().PlayReverse();
	}
	
	void TweenAlphaText() {
		if (textLevel.GetComponent<UIWidget>().color.a == 0) {
			DisableInteraction();
			textLevel.GetComponent<TweenAlpha>().PlayForward();
		}
	}
	
	void TextLevelTweenAlphaPlayReverse() {
		textLevel.GetComponent<TweenAlpha>().PlayReverse();
	}
	
	/// <summary>
	/// After 2 s fades out the percentage popup and unlocks interaction, ending the sequence.
	/// </summary>
	public void HideTextLevel() {
		if (interactionEnabled) return;
		
		Invoke("TextLevelTweenAlphaPlayReverse",2);
		Invoke("EnableInteraction",2);
	}
}
