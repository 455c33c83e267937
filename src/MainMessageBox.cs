/*
 * Shows a two-line tip box where a text of "0" hides that line's row, and on confirm hides itself
 * before invoking the buy delegate set by the caller.
 */
using UnityEngine;

public class MainMessageBox : MonoBehaviour
{

    public GameObject up;

    public UILabel tips1;

    public GameObject down;

    public UILabel tips2;

    public UIGrid grid;

    public BuyOk buy; //系统确定后，执行buy代理

    public void ShowTips(string tip1,string tip2)
    {
        tips1.text = tip1;

        up.SetActive(tips1.text != "0");

        tips2.text = tip2;

        down.SetActive(tips2.text != "0");

        if (grid != null)
            grid.Reposition();

        gameObject.SetActive(true);
    }

    public void HideTips()
    {
        gameObject.SetActive(false);
    }

    public void SureTips()
    {
        gameObject.SetActive(false);
        if (buy != null)
        {
            buy();
        }
    }
}
