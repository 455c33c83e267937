using UnityEngine;

/// <summary>
/// With only UnityEngine imported, Object here is UnityEngine.Object, not System.Object.
/// </summary>
public delegate void ResourceReadyCallback(string name, Object obj);
