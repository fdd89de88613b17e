/*
 * Shows this object's sprite as a lock marker for either the CPU or the user side, following the
 * menu manager's lock flags when clothes change and hiding it when equipment is unlocked.
 */
using UnityEngine;

public class PlayerSelectedLocker : MonoBehaviour {

	public bool isCpu;

    SpriteRenderer spr;
    void Awake() {
        spr = this.gameObject.GetComponent<SpriteRenderer>();
    }

    void Start() {

        if (MenuManager.Instance != null) {
            MenuManager.Instance.OnChangeClothes += HandleOnChangeClothes;
            MenuManager.Instance.OnUnlockEquipment += HandleOnUnlockEquipment;
        }
    }

    void OnEnable()
    {
        // Hidden on every enable, so the marker only appears after a clothes change reports a
        // lock.
        spr.enabled = false;
    }

    void OnDestroy() {
        if (MenuManager.Instance != null) {
            MenuManager.Instance.OnChangeClothes -= HandleOnChangeClothes;
            MenuManager.Instance.OnUnlockEquipment -= HandleOnUnlockEquipment;
        }
    }

    void HandleOnChangeClothes()
    {
        if (isCpu)
        {
            spr.enabled = MenuManager.Instance.isCpuLocked;
        }
        else
        {
            spr.enabled = MenuManager.Instance.isPlayerLocked;
        }
    }

    void HandleOnUnlockEquipment(int obj)
    {
        spr.enabled = false;
    }

}
