/*
 * Base component naming a gift by type and key; GetOrGenerateItemID returns the key, and GiftItNow
 * does nothing unless a subclass overrides it.
 */
using UnityEngine;
using JsonFx.Json;

public class InappGift : MonoBehaviour {

    public enum InappType
    {
        PowerUp = 1,
        Kit=2,
        Gold=3
    }
    public InappType Inapp;
    public string InappKey;

    public virtual string GetOrGenerateItemID()
    {
        return InappKey;
    }
    public virtual void GiftItNow()
    {
        
    }
    
}
