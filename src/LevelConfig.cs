using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the level table. Each list holds level names or numbers of one kind, filled by other
/// code.
/// </summary>
public class LevelConfig
{
    public int id; ///< ID
    public int level;///< 关卡数量
    public int reward;
    public List<int> levelNum = new List<int>();
    public List<string> levelName = new List<string>();
    public List<int> midlevelNum = new List<int>();
    public List<string> midlevelName = new List<string>();
    public List<string> bosslevelName = new List<string>();

    /// <summary>
    /// Returns null when the id is not a key of LevelConfigDict, so callers must check before use.
    /// </summary>
    public static LevelConfig  LoadLVConfigByID(int id )
    {
        if (GameConfig.Instance.LevelConfigDict.ContainsKey(id))
            return GameConfig.Instance.LevelConfigDict[id];
        return null;
    }


    /// <summary>
    /// Picks a random name from levelName that is not already in GameData.Instance.LvNames. Returns
    /// string.Empty if the id is unknown or every name is used.
    /// </summary>
    public static string GetUsableLV(int id)
    {
        if (GameConfig.Instance.LevelConfigDict.ContainsKey(id))
        {
            int i = 0;
            int first = UnityEngine.Random.Range(0, GameConfig.Instance.LevelConfigDict[id].levelName.Count);
            while (true) 
            {
                // Names are tried in turn from a random first one, each once.
                int index = (first + i) % GameConfig.Instance.LevelConfigDict[id].levelName.Count;
                if (index >= (GameConfig.Instance.LevelConfigDict[id].levelName.Count - 1))
                {
                    index = GameConfig.Instance.LevelConfigDict[id].levelName.Count - 1;
                }
                string lvName = GameConfig.Instance.LevelConfigDict[id].levelName[index];
                if (! GameData.Instance.LvNames.Contains(lvName))
                {
                    return lvName;
                }
                i++;
                if (i >= GameConfig.Instance.LevelConfigDict[id].levelName.Count)
                    return string.Empty;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Same rule as GetUsableLV, but over midlevelName. Names are still checked
    /// against the same LvNames set.
    /// </summary>
    public static string GetMidUsableLV(int id)
    {
        if (GameConfig.Instance.LevelConfigDict.ContainsKey(id))
        {
            int i = 0;
            int first = UnityEngine.Random.Range(0, GameConfig.Instance.LevelConfigDict[id].midlevelName.Count);
            while (true)
            {
                // Names are tried in turn from a random first one, each once.
                int index = (first + i) % GameConfig.Instance.LevelConfigDict[id].midlevelName.Count;
                if (index >= (GameConfig.Instance.LevelConfigDict[id].midlevelName.Count - 1))
                {
                    index = GameConfig.Instance.LevelConfigDict[id].midlevelName.Count - 1;
                }
                string lvName = GameConfig.Instance.LevelConfigDict[id].midlevelName[index];
                if (!GameData.Instance.LvNames.Contains(lvName))
                {
                    return lvName;
                }
                i++;
                if (i >= GameConfig.Instance.LevelConfigDict[id].midlevelName.Count)
                    return string.Empty;
            }
        }
        return string.Empty;
    }
}
