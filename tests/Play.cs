/*
 * Launches the game through GameHost as a new process would, with statics reset and a per-test
 * progress file, then forwards text commands and object lookups to the host. Tests run serially
 * because they all share these statics.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host as a new launch would (fresh statics), on its own progress file.
public static class Play
{
    public static string Prefs;
    /// <summary>
    /// These are the public, writable static fields of GameManager and DataController that hold
    /// game state.
    /// </summary>
    static readonly FieldInfo[] state = typeof(GameManager).GetFields(BindingFlags.Static | BindingFlags.Public)
        .Concat(typeof(DataController).GetFields(BindingFlags.Static | BindingFlags.Public)).Where(f => !f.IsInitOnly).ToArray();
    /// <summary>
    /// This snapshot is taken once; arrays are cloned so later writes during tests leave it intact.
    /// </summary>
    static readonly object[] initial = state.Select(f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)).ToArray();

    public static void Start(bool keepProgress = false)
    {
        Engine.Reset();
        // a new launch: the ad network has no handlers from the last one
        foreach (FieldInfo f in typeof(GoogleMobileAds.Api.RewardBasedVideoAd).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(GoogleMobileAds.Api.RewardBasedVideoAd.Instance, null);
        // Arrays get a fresh clone on each start, and list fields get a new empty instance of
        // their type rather than their original contents.
        for (int i = 0; i < state.Length; i++)
            state[i].SetValue(null, initial[i] is Array a ? a.Clone() : initial[i] is IList ? Activator.CreateInstance(state[i].FieldType) : initial[i]);
        // With keepProgress set, Prefs keeps the last path, so the saved progress is loaded again.
        if (!keepProgress) Prefs = Path.Combine(Path.GetTempPath(), "sw-" + Guid.NewGuid().ToString("N") + ".json");
        PlayerPrefs.FilePath = Prefs;
        GameHost.Boot();
    }

    public static string Do(params string[] lines)
    {
        // The commands run in order, and their outputs are joined with newlines so one Contains
        // check can search them all.
        return string.Join("\n", lines.Select(GameHost.Do));
    }

    public static T Find<T>(string name) where T : Component
    {
        GameObject go = GameHost.Find(name);
        return go == null ? null : go.GetComponent<T>();
    }
}
