using UnityEngine;

public class NoDestory : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        // This removes only this component, so the GameObject persists across scene loads.
        Object.Destroy(this);
    }
}
