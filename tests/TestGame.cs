/*
 * Puts the game's statics back to the state of a fresh process before each test, then starts a
 * Player in a new or given folder. Test parallelization is turned off because all of that state is
 * static and shared between tests. Each type whose immediate base is a construction of Singleton<>
 * has its private static instance set to null, so the next access builds a new one. The remaining
 * helpers reach the data, forms, grid items and save controllers that the tests check.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start program does, with the statics of a fresh process.</summary>
public static class TestGame
{
    public static Player Start(string folder = null)
    {
        // Only the immediate base type is checked, so a type deriving from a subclass of
        // Singleton<> is not reset here.
        foreach (Type type in typeof(GameEntry).Assembly.GetTypes())
            if (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
                type.BaseType.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GunControl.CanFire = GunControl.isFireSpecial = false;
        ad.AdvertisementJSB.videoAvailable = true;
        ad.AdvertisementJSB.requests.Clear();
        talkingData.TalkingDataJSB.events.Clear();
        MachbirdSDK.questsFailed.Clear();
        // The fake SDK lists are emptied, so each test's assertions see only its own requests and
        // events.
        return new Player(folder ?? NewFolder());
    }

    /// <summary>
    /// Each call gives a new folder under the temp path; the "N" format writes the Guid as 32
    /// digits without hyphens.
    /// </summary>
    public static string NewFolder() => Path.Combine(Path.GetTempPath(), "cannon-tests", Guid.NewGuid().ToString("N"));

    public static GameData Data => GameData.Instance;

    public static MainForm Main => (MainForm)GameEntry.uIManager.GetUIByName("MainForm");

    /// <summary>
    /// Returns null both when the form is not open and when it has another type.
    /// </summary>
    public static T Form<T>(string name) where T : UIFormLogic => GameEntry.uIManager.GetUIByName(name) as T;

    public static T Item<T>(UIGrid grid, int index) where T : class => grid.transform.GetChild(index).GetComponent<T>();

    public static GameDataController Controller(string dataPath)
    {
        GameDataController controller = new GameObject("controller").AddComponent<GameDataController>();
        // Sets the private dataPath of the SavedDataController<SavedData> base, so the new
        // controller reads that save file instead of another.
        typeof(SavedDataController<SavedData>).GetField("dataPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, dataPath);
        return controller;
    }
}
