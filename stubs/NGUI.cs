// Stand-in for the NGUI widget library: the widgets' data as plain fields; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public int width = 100, height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;

    /// <summary>There is no atlas here to take the sprite's pixel size from, so the size stays.</summary>
    public void MakePixelPerfect() { }
}

public class UIButton : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
    public static bool isOverUI;
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    /// <summary>Lays the active children out in one column.</summary>
    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf)
                transform.GetChild(i).localPosition = new Vector3(0, -cellHeight * row++, 0);
    }
}

public class UIScrollView : MonoBehaviour
{
    public void MoveAbsolute(Vector3 absolute)
    {
        transform.localPosition += absolute;
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public OnInitializeItem onInitializeItem;
    public int minIndex, maxIndex;

    /// <summary>Hands each child row its index going down the list (0, -1, -2 …); a row outside minIndex..maxIndex is hidden.</summary>
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject row = transform.GetChild(i).gameObject;
            if (minIndex == maxIndex || (minIndex <= -i && -i <= maxIndex))
                onInitializeItem?.Invoke(row, i, -i);
            else
                row.SetActive(false);
        }
    }
}
