using UnityEngine;
public static partial class Scenes
{
    static void MenuScene() { }
    static void PreMatchLoaderScene() { }
    static void MainScene() { }
    static void LoaderScene() { }
    static void OnlinePlaygroundScene() { }
    static void RegisterPrefabs() { }
}
