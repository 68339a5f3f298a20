using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh start of the program, as the example host makes it, with its own save
/// folder. Restart() simulates quitting and starting again over the same folder.
/// </summary>
public abstract class GameHost : IDisposable
{
    protected readonly string DataPath;

    /// <summary>What the game and the engine printed during the test.</summary>
    protected readonly List<string> Log = new List<string>();

    protected GameHost()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        EngineHost.Log = line => { lock (Log) Log.Add(line); };
        Restart();
    }

    /// <summary>Forgets everything in memory, as a new process would; the saved files stay.</summary>
    protected void Restart()
    {
        EngineHost.Reset();
        EngineHost.BuildScenes = Program.BuildScenes;
        EngineHost.CreateScene = null;
        typeof(PlayerProgression).GetProperty("Initialized").SetValue(null, false);
        AchievementManager.Achievements.Clear();
        typeof(Translatable).GetField("initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        EngineHost.Log = Console.WriteLine;
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    /// <summary>The object at path under parent (null: the scene root), made with its missing parents.</summary>
    protected static GameObject Node(GameObject parent, string path)
    {
        Transform at = parent == null ? null : parent.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = at == null ? null : at.Find(name);
            if (next == null)
            {
                next = new GameObject().transform;
                next.name = name;
                next.parent = at;
            }
            at = next;
        }
        return at.gameObject;
    }

    protected static T Add<T>(GameObject parent, string path) where T : Component
    {
        return Node(parent, path).AddComponent<T>();
    }
}
