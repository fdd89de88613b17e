// The host's scene table: for each scene the code loads, the objects that carry its scripts, the buttons its jobs
// are pressed through and the inspector values the code needs; everything else is a placeholder.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.scenes["Menu Scene"] = MenuScene;
        Engine.scenes["Pre Match Loader Scene"] = PreMatchLoaderScene;
        Engine.scenes["Main Scene"] = MainScene;
        Engine.scenes["Loader Scene"] = LoaderScene;
        Engine.scenes["Scene Online Playground"] = OnlinePlaygroundScene;
        RegisterPrefabs();
    }

    /// <summary>A new object carrying the given components, under the parent if one is given.</summary>
    public static GameObject Make(string name, Transform parent = null, params System.Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        foreach (System.Type type in components) go.AddComponent(type);
        return go;
    }
}
