// "Scene Online Playground": the developers' online test scene, opened when the matchmaker finds a match (the
// MultiplayerManager comes along, kept across scenes). The cube the other player moves, the ball and the online HUD
// run their own code; there is no online service, so nothing arrives.
using UnityEngine;

public static partial class Scenes
{
    static void OnlinePlaygroundScene()
    {
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Make("Ball", null, typeof(Rigidbody2D)).tag = "Ball";
        Make("Cube", null, typeof(OnlinePlayground), typeof(OnlineComponent)).tag = "Player";
        Make("Online GUI", null, typeof(OnlineGUIManager));
    }
}
