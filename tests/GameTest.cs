using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BrireLio.EasyMonetizer;
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run: an empty world, its own save folder and the scenes' assets made
/// anew. It loads scenes as the game does.
/// </summary>
public abstract class GameTest : IDisposable {
    protected readonly List<string> Log = new List<string>();

    protected GameTest() {
        GameScenes.Register();
        Engine.Reset();
        Engine.SetApplication("Bike Trial", Path.Combine(Path.GetTempPath(), "bike-trial-tests", Guid.NewGuid().ToString("N")));
        SaveData.Instance = null;
        GameManager.Instance.Tries = 0;
        GameManager.Instance.CurrentGameMode = GameMode.LevelMode;
        EasyMonetizer.Instance.RewardedVideoLoaded = true;
        NPBinding.Billing.Clear();
        Application.logMessageReceived += Record;
    }

    public void Dispose() {
        Application.logMessageReceived -= Record;
        Engine.Reset();
    }

    private void Record(string message, string stackTrace, LogType type) {
        Log.Add(message);
    }

    /// <summary>Loads the scene and runs the frame in which its scripts start.</summary>
    protected static void Load(Scenes scene) {
        SceneManager.LoadScene(scene.ToString());
        Engine.Frame();
        Engine.Frame();
    }

    protected static T Find<T>() where T : Component {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static T Field<T>(object script, string name) {
        return (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
    }

    protected List<string> ScenesLoaded() {
        return Log.Where(l => l.StartsWith("Scene loaded: ")).Select(l => l.Substring(14)).ToList();
    }
}
