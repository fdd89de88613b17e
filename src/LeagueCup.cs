/*
 * Plain data for one league, with start and end counters persisted in EncryptedPlayerPrefs under
 * keys built from name.
 */
using UnityEngine;

public class LeagueCup {
	
	public string name;
	public int matches;
	public int prize;
	public bool locked;
	public bool won;
	public int unlockprice;
	
	public int TimesStarted {
		// Key "LeagueCup_<name>_timesStarted" defaults to 0; cups sharing a name share counters.
		get { return EncryptedPlayerPrefs.GetInt("LeagueCup_"+name+"_timesStarted", 0); }
    	set { EncryptedPlayerPrefs.SetInt("LeagueCup_"+name+"_timesStarted", value); }
	}
	
	public int TimesEnded {
		get { return EncryptedPlayerPrefs.GetInt("LeagueCup_"+name+"_timesEnded", 0); }
    	set { EncryptedPlayerPrefs.SetInt("LeagueCup_"+name+"_timesEnded", value); }
	}
}
