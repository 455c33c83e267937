using UnityEngine;

/// <summary>
/// With only UnityEngine imported, Object here is UnityEngine.Object, not System.Object.
/// </summary>
public delegate void ResourceReadyCallback(string name, Object obj);

/// <summary>
/// Loads form prefabs from Resources and keeps each one after its first load.
/// </summary>
public static class ResourceManager
{
    private static System.Collections.Generic.Dictionary<string, Object> uiForms;

    public static void Init()
    {
        uiForms = new System.Collections.Generic.Dictionary<string, Object>();
    }

    public static Object GetUIFormObj(string name)
    {
        if (!uiForms.ContainsKey(name))
            uiForms[name] = Resources.Load(AssetUtility.GetUIFormAsset(name));
        return uiForms[name];
    }
}
