/*
 * The main form holds the menu, the shop grids and the panels shown during play. OnInit hides the
 * templates and panels, equips the saved cannon and registers for gold, skin and tip events, which
 * OnRecycle removes again. ShowShop fills one grid item per cannon skin and one per scene skin
 * from the config and marks the equipped one. StartGame and ReturnMain switch between menu and
 * play by showing the tray, setting GunControl.CanFire and asking GameControl to load or remove
 * the level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主界面: the menu, the shop and the panels shown over play (victory, new skin, special bullet).
/// </summary>
public class MainForm : UIFormLogic
{
    public GameObject menu;
    public UILabel goldLabel;
    public UISprite specialicon;
    public MainMessageBox tipsBox;

    public SkinItem skinItem;
    public UIGrid skinGrid;
    public SceneItem sceneItem;
    public UIGrid sceneGrid;
    public SuperFireMenu superFireMenu;

    public VictoryForm victoryForm;
    public NewGetPanel newGetPanel;
    public SuperFirePlane superFirePlane;

    //当前高亮的炮台和场景
    [System.NonSerialized]
    public GameObject lastSelect;
    [System.NonSerialized]
    public GameObject lastSelect2;
    //等待视频奖励的物品
    [System.NonSerialized]
    public SkinItem selectSkin;
    [System.NonSerialized]
    public SceneItem selectScene;

    private readonly List<SkinItem> skinItems = new List<SkinItem>();
    private readonly List<SceneItem> sceneItems = new List<SceneItem>();

    /// <summary>
    /// The same list is used to register in OnInit and to unregister in OnRecycle.
    /// </summary>
    private static readonly GameEventType[] events = { GameEventType.GoldUpdate, GameEventType.ChangePaoSkin, GameEventType.ChangeMapSkin, GameEventType.ShowTips };

    protected internal override void OnInit(object userData)
    {
        // The panels have woken once, so their Instance is set; they stay hidden until needed.
        victoryForm.gameObject.SetActive(false);
        newGetPanel.gameObject.SetActive(false);
        superFirePlane.gameObject.SetActive(false);
        tipsBox.gameObject.SetActive(false);
        skinItem.gameObject.SetActive(false);
        sceneItem.gameObject.SetActive(false);
        // The saved cannon is the gun in play.
        GameEntry.gameEntry.SetGun(Singleton<GameConfig>.Instance.cannonSkinDict[Singleton<GameData>.Instance.PaoSkin].paoIndex);
        GameEntry.gameEntry.gameEvent.AddHandler(OnGameEvent, events);
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        goldLabel.text = Singleton<GameData>.Instance.Money.ToString();
        ShowShop();
    }

    protected internal override void OnRecycle()
    {
        foreach (GameEventType e in events)
            GameEntry.gameEntry.gameEvent.DelHandler(e, OnGameEvent);
        base.OnRecycle();
    }

    private void OnGameEvent(GameEventType evt, params object[] args)
    {
        switch (evt)
        {
            case GameEventType.GoldUpdate:
                goldLabel.text = Singleton<GameData>.Instance.Money.ToString();
                ShowShop();
                break;
            case GameEventType.ChangePaoSkin:
            case GameEventType.ChangeMapSkin:
                ShowShop();
                break;
            case GameEventType.ShowTips:
                tipsBox.ShowTips(SkinItem.Success, "0");
                break;
        }
    }

    /// <summary>
    /// One item per cannon and scene skin, made on the first call; then the bullet menu.
    /// </summary>
    public void ShowShop()
    {
        GameData data = Singleton<GameData>.Instance;
        foreach (cannonSkin cannon in Singleton<GameConfig>.Instance.cannonSkinDict.Values)
        {
            // Items are made on the first call and reused after that; this relies on ids running
            // 1, 2, 3 in dictionary order, so item id - 1 belongs to skin id.
            if (skinItems.Count < cannon.id)
                skinItems.Add(AddItem(skinItem, skinGrid));
            // The second argument marks the skin that is equipped right now.
            skinItems[cannon.id - 1].SetData(cannon, cannon.id == data.PaoSkin);
        }
        foreach (sceneSkin scene in Singleton<GameConfig>.Instance.sceneSkinDict.Values)
        {
            if (sceneItems.Count < scene.id)
                sceneItems.Add(AddItem(sceneItem, sceneGrid));
            sceneItems[scene.id - 1].SetData(scene, scene.id == data.SceneSkin);
        }
        // The grids are laid out again after items were added or changed.
        skinGrid.Reposition();
        sceneGrid.Reposition();
        superFireMenu.ShowItems();
        specialicon.spriteName = Singleton<GameConfig>.Instance.SuperFireInfoDict[data.CurrentSuperFireId].Icon;
    }

    /// <summary>
    /// A shown copy of a hidden item template, under the grid.
    /// </summary>
    public static T AddItem<T>(T template, UIGrid grid) where T : Component
    {
        // The copy starts hidden like its template, so it is shown here.
        T item = Instantiate(template, grid.transform);
        item.gameObject.SetActive(true);
        return item;
    }

    public void StartGame()
    {
        menu.SetActive(false);
        GameEntry.gameEntry.tuopan.SetActive(true);
        GunControl.CanFire = true;
        Singleton<GameData>.Instance.isCameraMove = false;
        // 再来一次 keeps the level on the tray.
        if (!GameControl.Instance.HasLevel)
            GameControl.Instance.LoadLV();
    }

    public void ReturnMain()
    {
        menu.SetActive(true);
        ShowShop();
        GameEntry.gameEntry.tuopan.SetActive(false);
        GunControl.CanFire = false;
        Singleton<GameData>.Instance.isCameraMove = true;
        // The camera move runs with isCameraMove already set to true.
        GameEntry.gameEntry.screenUnit.CameraMove();
        // The level is removed, so the next StartGame loads a level again through LoadLV.
        GameControl.Instance.PaoTuiHui();
    }

    /// <summary>
    /// 特殊子弹按钮: the next tap fires the equipped special bullet when it is owned.
    /// </summary>
    public void OnSpecialClick()
    {
        // A special bullet that is not owned leaves the next tap as an ordinary shot.
        if (Singleton<GameData>.Instance.bullets[Singleton<GameData>.Instance.CurrentSuperFireId].isBuy == 1)
            GunControl.isFireSpecial = true;
    }

    public void SelectPaoSkin(SkinItem item)
    {
        // The previous highlight is turned off before the new one is turned on.
        lastSelect.SetActive(false);
        lastSelect = item.selected.gameObject;
        lastSelect.SetActive(true);
        selectSkin = item;
    }

    public void SelectMapSkin(SceneItem item)
    {
        lastSelect2.SetActive(false);
        lastSelect2 = item.selected.gameObject;
        lastSelect2.SetActive(true);
        selectScene = item;
    }
}
