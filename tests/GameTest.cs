// Test harness: every test starts the game afresh, one at a time (the engine's and the scripts' state is static).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    /// <summary>The device's storage for this test run (the scripts keep its path once read).</summary>
    protected static readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    static readonly List<KeyValuePair<FieldInfo, object>> initialStatics = new List<KeyValuePair<FieldInfo, object>>();
    static readonly List<object> staticCollections = new List<object>();

    static GameTest()
    {
        Environment.SetEnvironmentVariable(Application.DataPathVariable, dataPath);
        foreach (Assembly assembly in new[] { typeof(Blackboard).Assembly, typeof(UILabel).Assembly, typeof(Engine).Assembly })
            foreach (Type type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                Type singleton = type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>) ? type.BaseType : null;
                foreach (Type t in singleton == null ? new[] { type } : new[] { type, singleton })
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsLiteral) continue;
                        object value = f.GetValue(null);
                        if (!f.IsInitOnly) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, value));
                        else if (value != null && !(value is Array) && value.GetType().GetMethod("Clear", Type.EmptyTypes) != null) staticCollections.Add(value);
                    }
                }
            }
    }

    protected GameTest()
    {
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
        Directory.CreateDirectory(dataPath);
        Restart();
    }

    /// <summary>Ends the running game as a closed app would and starts the scripts' static state anew;
    /// what was saved under the data folder stays.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        foreach (var field in initialStatics) field.Key.SetValue(null, field.Value);
        foreach (object collection in staticCollections) collection.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(collection, null);
        Engine.Reset();
        Scenes.Register();
    }

    /// <summary>Loads the first scene as the host does and runs its first frame.</summary>
    protected static void StartGame(string scene = "Menu Scene")
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    protected static T Live<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>The store's id of an in-app item, from the game's own table, which is filled when the Blackboard is
    /// first made (the game does so as it starts; a test may ask before, to have the store list a price for it).</summary>
    protected static string ProductID(IAP iap)
    {
        Assert.NotNull(Blackboard.Instance);
        return Singleton<SingletonInAppManager>.Instance.GetIAPInfo(iap).ProductID;
    }

    public void Dispose() { Engine.Reset(); }
}
