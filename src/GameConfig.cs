/*
 * Turns the loaded config texts into dictionaries keyed by row id, or by level name for ball
 * counts. StartLoad and the cloud methods take their text from AppLoader, so AppLoader must have
 * loaded first. LoadTable maps the header cells of each table onto the public fields or properties
 * of the row type, and SetMember converts each cell to that member's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The config tables, parsed from the texts AppLoader loaded, and the cloud config rows by id.
/// </summary>
public class GameConfig : Singleton<GameConfig>
{
    public Dictionary<int, LevelConfig> LevelConfigDict;
    public Dictionary<int, SuperFireInfo> SuperFireInfoDict;
    public Dictionary<int, cannonSkin> cannonSkinDict;
    public Dictionary<int, sceneSkin> sceneSkinDict;
    /// <summary>
    /// Balls for each level name.
    /// </summary>
    public Dictionary<string, bulletConsumption> bulletConsumptionDict;
    public Dictionary<int, CloudConfig> cloudDict = new Dictionary<int, CloudConfig>();

    public void StartLoad()
    {
        LevelConfigDict = LoadTable<int, LevelConfig>("LevelConfig", row => row.id);
        SuperFireInfoDict = LoadTable<int, SuperFireInfo>("SuperFireInfo", row => row.Id);
        cannonSkinDict = LoadTable<int, cannonSkin>("cannonSkin", row => row.id);
        sceneSkinDict = LoadTable<int, sceneSkin>("sceneSkin", row => row.id);
        bulletConsumptionDict = LoadTable<string, bulletConsumption>("bulletConsumption", row => row.levelName);
    }

    /// <summary>
    /// 使用本地的云端配置表
    /// </summary>
    public void GetLocalCloudFileContent()
    {
        AnalyzeCloudConfig(Singleton<AppLoader>.Instance.GetConfigText("knockballscontrol"));
    }

    public void AnalyzeCloudConfig(string json)
    {
        // A fresh dictionary drops the rows of any earlier cloud config; if an id appears twice,
        // the later row wins.
        cloudDict = new Dictionary<int, CloudConfig>();
        foreach (CloudConfig config in JsonUtility.FromJson<CloudConfigList>(json).configs)
            cloudDict[config.id] = config;
    }

    /// <summary>
    /// The first row names the fields; each later row becomes one entry.
    /// </summary>
    private Dictionary<K, T> LoadTable<K, T>(string name, Func<T, K> key) where T : new()
    {
        Dictionary<K, T> table = new Dictionary<K, T>();
        List<string[]> rows = new TableFile(name).AnalyzeString(Singleton<AppLoader>.Instance.GetConfigText(name));
        // Row 0 is the header, so data starts at row 1; a table with only a header gives an empty
        // dictionary.
        for (int r = 1; r < rows.Count; r++)
        {
            T entry = new T();
            // A short row leaves its last members at their defaults, and cells beyond the header
            // are ignored.
            for (int c = 0; c < rows[0].Length && c < rows[r].Length; c++)
                SetMember(entry, rows[0][c], rows[r][c]);
            // A repeated key replaces the entry made before it, so the last row with that key is
            // the one kept.
            table[key(entry)] = entry;
        }
        return table;
    }

    /// <summary>
    /// Lists are comma-separated; enums are written by name.
    /// </summary>
    private static void SetMember(object entry, string name, string cell)
    {
        // A public field with the header's name is used before a property with that name.
        FieldInfo field = entry.GetType().GetField(name);
        PropertyInfo property = entry.GetType().GetProperty(name);
        Type type = field != null ? field.FieldType : property.PropertyType;
        object value;
        if (type == typeof(List<int>))
            value = cell.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        else if (type == typeof(List<string>))
            value = cell.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
        else if (type.IsEnum)
            value = Enum.Parse(type, cell);
        else
            value = Convert.ChangeType(cell, type);
        if (field != null)
            field.SetValue(entry, value);
        else
            property.SetValue(entry, value);
    }
}
