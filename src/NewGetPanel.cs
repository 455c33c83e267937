/*
 * Presents a newly obtainable cannon or scene skin and grants it either directly or through a
 * rewarded video. OpenUI reads the skin's config by id and fills the icon and diamond cost. It
 * labels the button "unlock" when the config has a nonzero ad count, or "Receive" otherwise. It
 * also records the id in uid and the item kind in the shared GameData.itemType. GetNewItem later
 * branches on that button sprite name, and OnUnlockShell relies on itemType and uid, so OpenUI
 * must run before either.
 */
using UnityEngine;

public class NewGetPanel : MonoBehaviour {


    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened panel.
    /// </summary>
    public static NewGetPanel Instance;

    public UISprite newIcon;//新皮肤提示

    public GameObject zuanshiObj;

    public UISprite UnlockBtn;

    /// <summary>
    /// Skin id stored by OpenUI and read by OnUnlockShell to look up the same config entry.
    /// </summary>
    private int uid;

    /// <summary>
    /// An unknown type string matches no case and leaves the view, uid and itemType unchanged. The
    /// diamond label is the first child of zuanshiObj and gets its text even when the object is
    /// hidden for a zero cost.
    /// </summary>
    public void OpenUI(string type, int id)
    {
        switch (type)
        {
            case "cannon":
                newIcon.spriteName = Singleton<GameConfig>.Instance.cannonSkinDict[id].cannonIconName;
                zuanshiObj.SetActive(Singleton<GameConfig>.Instance.cannonSkinDict[id].mMoney > 0);
                zuanshiObj.transform.GetChild(0).GetComponent<UILabel>().text = Singleton<GameConfig>.Instance.cannonSkinDict[id].mMoney.ToString();
                // The button sprite name doubles as state: GetNewItem compares it with "Receive".
                // For example, mAdcout 2 gives "unlock" and later leads to an ad, while 0 gives
                // "Receive" and a direct grant.
                UnlockBtn.spriteName = Singleton<GameConfig>.Instance.cannonSkinDict[id].mAdcout > 0 ? "unlock" : "Receive";
                Singleton<GameData>.Instance.itemType = ItemType.SkinItem;
                uid = id;
                break;
            case "scene":
                newIcon.spriteName = Singleton<GameConfig>.Instance.sceneSkinDict[id].sceneIconName;
                zuanshiObj.SetActive(Singleton<GameConfig>.Instance.sceneSkinDict[id].mMoney > 0);
                zuanshiObj.transform.GetChild(0).GetComponent<UILabel>().text = Singleton<GameConfig>.Instance.sceneSkinDict[id].mMoney.ToString();
                UnlockBtn.spriteName = Singleton<GameConfig>.Instance.sceneSkinDict[id].mAdcout > 0 ? "unlock" : "Receive";
                Singleton<GameData>.Instance.itemType = ItemType.SceneItem;
                uid = id;
                break;
            default:
                break;
        }
    }

    public void Awake()
    {
        Instance = this;
    }


    //获取新召唤物
    public void GetNewItem()
    {
        // Any sprite name other than exactly "Receive", including "unlock", goes to the ad path.
        if (UnlockBtn.spriteName == "Receive")
        {
            //获取物品到仓库
            OnUnlockShell();
        }
        else
        {
            //播放广告
            WatchAds();
        }
    }

    public void WatchAds()
    {
        // Sets the ad type on the global entry first, since CallBackOnAdReward is passed with no
        // argument naming this panel.
        GameEntry.gameEntry.adType = AdType.AT_NewGet;
        Advertisement.ShowRewardedVideo(Advertisement.CallBackOnAdReward);
    }

    //取消
    public void Cancel()
    {
        // Dismisses the panel without granting anything; no GameData value is changed here.
        GameControl.Instance.PassNewPanel();
    }

    //解锁皮肤
    public void OnUnlockShell()
    {
        // Branches on the global itemType rather than a field of this panel, so any later write to
        // itemType, such as the one in SceneItem.OnClickSelected, changes which dictionary uid is
        // looked up in. A value other than SkinItem or SceneItem skips the grant but still closes
        // the panel.
        switch (Singleton<GameData>.Instance.itemType)
        {
            case ItemType.SkinItem:
                cannonSkin cannon_skin = Singleton<GameConfig>.Instance.cannonSkinDict[uid];
                // Subtracts the config cost, e.g. a balance of 120 and mMoney 50 leaves 70; a zero
                // cost leaves it unchanged.
                Singleton<GameData>.Instance.Money -= cannon_skin.mMoney;
                // Event id is "1300" followed by the skin id as text, so skin 7 logs "13007".
                TalkingData.LogCustomEvent("1300" + cannon_skin.id, string.Format("皮肤{0}购买次数({1}钻)", cannon_skin.id,cannon_skin.mMoney), "1");
                Singleton<GameData>.Instance.PaoSkin = cannon_skin.id;
                // An existing progress record is updated in place; otherwise a new one is added
                // already bought and installed, so the id is in skins afterwards either way.
                if (Singleton<GameData>.Instance.skins.ContainsKey(cannon_skin.id))
                {
                    Singleton<GameData>.Instance.skins[cannon_skin.id].cannonState = (int)CannonState.Install;
                    Singleton<GameData>.Instance.skins[cannon_skin.id].isBuy = 1;
                    Singleton<GameData>.Instance.skins[cannon_skin.id].redPoint = 0;
                    Singleton<GameData>.Instance.ModifyPaoSkin(Singleton<GameData>.Instance.skins[cannon_skin.id]);
                }
                else
                {
                    Skinrate skin = new Skinrate();
                    skin.id = cannon_skin.id;
                    skin.videoCount = 0;
                    skin.firstGet = 0;
                    skin.isBuy = 1;
                    skin.redPoint = 0;
                    skin.cannonState = (int)CannonState.Install;
                    Singleton<GameData>.Instance.skins.Add(skin.id,skin);
                    Singleton<GameData>.Instance.ModifyPaoSkin(skin);
                }
                // The skin change event is sent before SaveData, and the gold and tips events
                // after it.
                GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ChangePaoSkin, gameObject);
                Singleton<GameData>.Instance.SaveData();
                GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.GoldUpdate);
                GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ShowTips);
                break;
            case ItemType.SceneItem:
                sceneSkin scene_skin = Singleton<GameConfig>.Instance.sceneSkinDict[uid];
                Singleton<GameData>.Instance.Money -= scene_skin.mMoney;
                // Scene events use the prefix "1500", so scene 3 logs "15003".
                TalkingData.LogCustomEvent("1500" + scene_skin.id, string.Format("用户获取场景{0}的数量", scene_skin.id), "1");
                Singleton<GameData>.Instance.SceneSkin = scene_skin.id;
                if (Singleton<GameData>.Instance.scenes.ContainsKey(scene_skin.id))
                {
                    // Scene records reuse the Skinrate type and the CannonState values of cannon
                    // skins.
                    Singleton<GameData>.Instance.scenes[scene_skin.id].cannonState = (int)CannonState.Install;
                    Singleton<GameData>.Instance.scenes[scene_skin.id].isBuy = 1;
                    Singleton<GameData>.Instance.scenes[scene_skin.id].redPoint = 0;
                    Singleton<GameData>.Instance.ModifySceneSkin(Singleton<GameData>.Instance.scenes[scene_skin.id]);
                }
                else
                {
                    Skinrate skin = new Skinrate();
                    skin.id = scene_skin.id;
                    skin.videoCount = 0;
                    skin.firstGet = 0;
                    skin.isBuy = 1;
                    skin.redPoint = 0;
                    skin.cannonState = (int)CannonState.Install;
                    Singleton<GameData>.Instance.scenes.Add(skin.id, skin);
                    Singleton<GameData>.Instance.ModifySceneSkin(skin);
                }
                GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ChangeMapSkin, gameObject);
                Singleton<GameData>.Instance.SaveData();
                GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.GoldUpdate);
                GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ShowTips);
                break;
        }
        // Runs after either case and also when itemType matched neither.
        GameControl.Instance.PassNewPanel();
    }

}
