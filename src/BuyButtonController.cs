/*
 * Hides a buy button once its equipment is unlocked. It listens to the menu manager's unlock event
 * and checks the id against the blackboard's user or CPU clothes. On a match it reverses its scale
 * tween.
 */
using UnityEngine;


public class BuyButtonController : MonoBehaviour
{
	public bool isCpu;

	private TweenScale tween;
	
	void Awake ()
	{
		tween = gameObject.GetComponent<TweenScale>();
	}
	
	void Start()
	{
		if (MenuManager.Instance != null)
		{
			MenuManager.Instance.OnUnlockEquipment += HandleOnUnlockEquipment;
		}
	}

	void OnEnable()
	{
		tween.PlayForward();
	}
	
	void OnDestroy()
	{
		if ( MenuManager.Instance != null )
		{
			MenuManager.Instance.OnUnlockEquipment -= HandleOnUnlockEquipment;
		}

		CancelInvoke("DisablerDelayer");
	}
	
	void HandleOnUnlockEquipment (int obj)
	{
		if( !isCpu && obj == Blackboard.Instance.clothes)
		{
		  tween.PlayReverse();
		  // Deactivation waits one tween duration so the reverse scale animation finishes before
		  // the object disappears.
		  Invoke("DisablerDelayer", tween.duration); 
		}
		else if(isCpu && obj == Blackboard.Instance.enemieClothes)
		{
		  tween.PlayReverse();
		  Invoke("DisablerDelayer", tween.duration); 
		}
	}

    void DisablerDelayer()
    {
        gameObject.SetActive(false);
    }
}
