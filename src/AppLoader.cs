/*
 * Reads the six named config texts from Resources in a single pass and keeps them by name, for
 * GameConfig to fetch later. LoadResConfig must run before GetConfigText, which throws for a name
 * that was never loaded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the config texts from Resources for GameConfig to parse.
/// </summary>
public class AppLoader : Singleton<AppLoader>
{
    private static readonly string[] configNames = { "LevelConfig", "SuperFireInfo", "cannonSkin", "sceneSkin", "bulletConsumption", "knockballscontrol" };

    private readonly Dictionary<string, string> configTexts = new Dictionary<string, string>();

    public void LoadResConfig()
    {
        foreach (string name in configNames)
            configTexts[name] = (Resources.Load(AssetUtility.GetResConfigAsset(name)) as TextAsset).text;
    }

    public string GetConfigText(string name)
    {
        return configTexts[name];
    }
}
