using UnityEngine;

/// <summary>
/// Pooled objects live under trans; one given back is hidden and used again for the same name.
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
    public Transform trans;

    public GameObject Get(string name, Vector3 position)
    {
        Transform item = null;
        for (int i = 0; i < trans.childCount && item == null; i++)
        {
            if (trans.GetChild(i).name == name && !trans.GetChild(i).gameObject.activeSelf)
                item = trans.GetChild(i);
        }
        if (item == null)
        {
            item = new GameObject(name).transform;
            item.SetParent(trans);
        }
        item.localPosition = position;
        item.gameObject.SetActive(true);
        return item.gameObject;
    }

    public void Recycle(GameObject item)
    {
        item.SetActive(false);
    }
}
