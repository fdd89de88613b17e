// Stand-in for the Unity engine: Resources (text assets read from Resources/ beside the build output,
// the host's prefabs, blank placeholders for art), TextAsset, and the yield instructions.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            string root = path.Split('/')[0];
            if (root == "Prefabs" || Engine.prefabs.ContainsKey(path)) return Load(path, typeof(GameObject));
            if (root == "Sounds" || root == "Music") return Load(path, typeof(AudioClip));
            return Load(path, typeof(TextAsset));
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// Any type other than GameObject, TextAsset or a component gets a new blank object, a
        /// Texture2D when the type is abstract. A missing asset of such a type therefore still
        /// loads, where Unity gives null.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (loaded.TryGetValue(key, out Object asset) && asset) return asset;
            if (type == typeof(GameObject)) asset = Engine.Template(path);
            else if (type == typeof(TextAsset)) asset = ReadText(path);
            else if (typeof(Component).IsAssignableFrom(type)) asset = Engine.Template(path).GetComponent(type);
            else if (!type.IsAbstract) asset = (Object)Activator.CreateInstance(type);
            else asset = new Texture2D();
            if (asset == null) return null;
            if (!(asset is Component)) asset.name = Path.GetFileName(path);
            loaded[key] = asset;
            return asset;
        }

        static TextAsset ReadText(string path)
        {
            foreach (string extension in new[] { ".json", ".txt", ".bytes" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file));
            }
            return null;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which unloads the asset.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
        internal static void Forget() { loaded.Clear(); }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal bool done; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
