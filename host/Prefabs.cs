// The host's prefabs by Resources path (Engine.prefabs). Each part of the table registers its own prefabs from its
// own file by implementing one of the Register*Prefabs hooks below.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterPrefabs()
    {
        Engine.prefabs["Prefabs/Blackboard"] = BlackboardPrefab;
        RegisterMatchPrefabs();
        RegisterCompetitionPrefabs();
        RegisterPlayerPrefabs();
        RegisterEconomyPrefabs();
        RegisterServicesPrefabs();
    }

    static partial void RegisterMatchPrefabs();
    static partial void RegisterCompetitionPrefabs();
    static partial void RegisterPlayerPrefabs();
    static partial void RegisterEconomyPrefabs();
    static partial void RegisterServicesPrefabs();

    /// <summary>The Blackboard's inspector values: the teams and players selected on a first run, with their
    /// indexes in Teams-Only.json; the daily reward awaited at launch (MenuManager.Start checks it once).</summary>
    static GameObject BlackboardPrefab()
    {
        GameObject go = Make("Blackboard", null, typeof(Blackboard));
        Blackboard blackboard = go.GetComponent<Blackboard>();
        blackboard.userPlayerSelectedTeam = "FCB";
        blackboard.userPlayerSelectedID = 7;
        blackboard.indexTeam = 1;
        blackboard.indexSurvival = 1;
        blackboard.cpuPlayerSelectedTeam = "RMA";
        blackboard.cpuPlayerSelectedID = 7;
        blackboard.indexOpponent = 2;
        blackboard.waitingForTheDailyReward = true;
        return go;
    }
}
