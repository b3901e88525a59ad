using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host as a new launch would (fresh statics), on its own progress file.
public static class Play
{
    public static string Prefs;

    public static void Start(bool keepProgress = false)
    {
        Engine.Reset();
        typeof(GameManager).TypeInitializer.Invoke(null, null);
        typeof(DataController).TypeInitializer.Invoke(null, null);
        if (!keepProgress) Prefs = Path.Combine(Path.GetTempPath(), "sw-" + Guid.NewGuid().ToString("N") + ".json");
        PlayerPrefs.FilePath = Prefs;
        GameHost.Boot();
    }

    public static string Do(params string[] lines)
    {
        return string.Join("\n", lines.Select(GameHost.Do));
    }

    public static T Find<T>(string name) where T : Component
    {
        GameObject go = GameHost.Find(name);
        return go == null ? null : go.GetComponent<T>();
    }
}
