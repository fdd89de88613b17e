// Stand-in for the Unity engine: Application (scene loading through Engine, persistent data folder, URLs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Environment variable naming the folder that stands for the device's persistent storage.</summary>
        public const string DataPathVariable = "UNITY_PERSISTENT_DATA_PATH";
        public static readonly List<string> openedURLs = new List<string>();
        public static int targetFrameRate = -1;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public static string loadedLevelName { get { return Engine.sceneName; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".football-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(string name) { Engine.RequestScene(name, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestScene(name, operation);
            return operation;
        }

        /// <summary>
        /// Unity opens the URL; here it is only added to openedURLs, which Engine.Reset clears.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Unity's progress rises from 0 during loading; here it stays at 0.9 until the scene has
        /// loaded.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }
}
