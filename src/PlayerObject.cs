/*
 * A plain data holder for one player: team and identity fields, appearance part names per body
 * slot, and two flags for custom and goalkeeper status. It has public get/set properties and an
 * empty parameterless constructor, so it can be created first and filled field by field.
 */
using UnityEngine;
using JsonFx.Json;

public class PlayerObject {
    public PlayerObject() {
        
    }
    public string TeamId { get; set; }
    public int Number { get; set; }
    public string NickName { get; set; }
    public string PlayerId { get; set; }
    public string SkinColor { get; set; }
    public string Head { get; set; }
    public string Hair { get; set; }
    public string Nose { get; set; }
    public string Eyes { get; set; }
    public string Mouth { get; set; }
    public string Beard { get; set; }
    public string Foot_Left { get; set; }
    public string Arm_Left { get; set; }
    public string Hand_Left { get; set; }
    public string Arm_Right { get; set; }
    public string Hand_Right { get; set; }
    public string Leg_Left { get; set; }
    public string Leg_Right { get; set; }
    public bool Custom { get; set; }
    public bool GoalKeeper { get; set; }
}
