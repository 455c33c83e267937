/*
 * Fills a grid with one row per entry of the config's SuperFireInfoDict and marks the row whose Id
 * equals GameData's CurrentSuperFireId. OnSelectedItem re-marks the rows against that id, shows
 * that entry's icon on the main form and saves GameData, so the current id must already be set and
 * present in the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特殊子弹菜单: one SuperFireItem per special bullet.
/// </summary>
public class SuperFireMenu : MonoBehaviour
{
    public MainForm mainForm;
    public SuperFireItem item;
    public UIGrid grid;

    //等待视频奖励的子弹
    [System.NonSerialized]
    public SuperFireItem selectItem;

    private readonly List<SuperFireItem> items = new List<SuperFireItem>();

    void Awake()
    {
        item.gameObject.SetActive(false);
    }

    public void ShowItems()
    {
        int index = 0;
        foreach (SuperFireInfo info in Singleton<GameConfig>.Instance.SuperFireInfoDict.Values)
        {
            // Rows are made only when the list is shorter than the entries, so a repeat call
            // reuses the rows already made.
            if (items.Count <= index)
                items.Add(MainForm.AddItem(item, grid));
            items[index].Init(index, info, this, info.Id == Singleton<GameData>.Instance.CurrentSuperFireId);
            items[index].ImgSelected.gameObject.SetActive(info.Id == Singleton<GameData>.Instance.CurrentSuperFireId);
            index++;
        }
        grid.Reposition();
    }

    public void OnSelectedItem()
    {
        foreach (SuperFireItem each in items)
            each.ShowSelected(each.SuperFireId == Singleton<GameData>.Instance.CurrentSuperFireId);
        mainForm.specialicon.spriteName = Singleton<GameConfig>.Instance.SuperFireInfoDict[Singleton<GameData>.Instance.CurrentSuperFireId].Icon;
        Singleton<GameData>.Instance.SaveData();
    }

    public void SelectBulletSkin(SuperFireItem item)
    {
        selectItem = item;
    }
}
