using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the program does, on a fresh PERSISTENT_DATA_PATH, and acts as the player.
/// </summary>
static class Game {
    public static StringWriter Output;
    public static string DataPath;

    /// <summary>A new run of the program; a restart when the data path of the last run is given.</summary>
    public static void Start(string dataPath = null) {
        DataPath = dataPath ?? Path.Combine(AppContext.BaseDirectory, "runs", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        Engine.Reset();
        // The game's statics start empty in a new process.
        foreach (Type t in typeof(GameStore).Assembly.GetTypes()) {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
                else if (!f.FieldType.IsGenericType) continue;
                else if (f.GetValue(null) is IList list) list.Clear();
                else if (f.GetValue(null) is IDictionary map) map.Clear();
            }
        }
        SessionManager.currentScreen = "none";
        SessionManager.currentCategory = SessionManager.currentPaintingMaskIndex = 0;
        Console.SetOut(Output = new StringWriter());
        Program.Start();
    }

    public static void Act(params string[] actions) {
        foreach (string action in actions) Program.Act(action);
    }

    public static GameObject Find(string path) => Program.Find(path);
    public static string Pref(string key) => PlayerPrefs.GetString(key, null);
}
