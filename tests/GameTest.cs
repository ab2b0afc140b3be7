using System;
using System.IO;
using Rewired;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new launch on the engine stand-in with an empty data folder.</summary>
public abstract class GameTest
{
    protected GameTest() => Launch(true);

    protected static Player Input => ReInput.players.GetPlayer(0);

    /// <summary>A new launch, with a new data folder or the same one.</summary>
    protected static void Launch(bool newDataFolder)
    {
        if (newDataFolder) Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Engine.Reset();
    }

    protected static T Add<T>(string name = "Object") where T : Component => new GameObject(name).AddComponent<T>();

    protected static void Frames(int count, float step = 0.25f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(step);
    }
}
