/*
 * Holds one team's identity, weights and Quality. Equality rests on ID alone, and GroupQuality
 * maps Quality onto a lettered tier.
 */
using UnityEngine;

public class Team{
	public enum TeamGroup {
		GroupA, 
		GroupB, 
		GroupC, 
		GroupD,
		GroupE,
		GroupF,
		GroupG,
		GroupH,
	}
	public Team ()
	{

	}

	public string ID{
		get;set;
	}

	public string Name{
		get;set;
	}

	public float WeightForLeague{
		get;set;
	}
	public float WeightForTournament{
		get;set;
	}

	public float Quality{
		get;set;
	}

	public int MaxEquipation{
		get;set;
	}

	public bool isValid{
		get;set;
	}

	/// <summary>
	/// GetHashCode hashes the same ID, so teams that are equal here also share a hash.
	/// </summary>
	public override bool Equals (object obj)
	{
		return this.ID == (obj as Team).ID;
	}

	public override int GetHashCode ()
	{
		return ID == null ? 0 : ID.GetHashCode();
	}

	/// <summary>
	/// Thresholds are checked from the highest down and the first one met wins, so 0.75 gives
	/// GroupC. A Quality below 0.2 keeps the initial GroupA.
	/// </summary>
	public TeamGroup GroupQuality(){
		TeamGroup res = TeamGroup.GroupA;
		if(Quality >= 1.0f){
			res = TeamGroup.GroupA;
		}else if(Quality >= 0.8f){
			res = TeamGroup.GroupB;
		}else if(Quality >= 0.7f){
			res = TeamGroup.GroupC;
		}else if(Quality >= 0.6f){
			res = TeamGroup.GroupD;
		}else if(Quality >= 0.5f){
			res = TeamGroup.GroupE;
		}else if(Quality >= 0.4f){
			res = TeamGroup.GroupF;
		}else if(Quality >= 0.3f){
			res = TeamGroup.GroupG;
		}else if(Quality >= 0.2f){
			res = TeamGroup.GroupH;
		}
		return res;
	}
}
