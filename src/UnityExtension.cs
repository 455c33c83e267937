/*
 * Returns the GameObject's component of type T, adding one first when none is found.
 */
using UnityEngine;

public static class UnityExtension
{
    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        if (component == null)
        {
            component = gameObject.AddComponent<T>();
        }
        return component;
    }
}
