/*
 * Drives one entry in a scene-skin list: it shows the scene's icon, lock mask, diamond cost and
 * level requirement, and handles taps on it. SetData binds a sceneSkin config, creating and saving
 * a progress record and a video counter in GameData if none exists. It then fills the view and
 * calls SetCannonBtnState, which recomputes the record's cannonState from diamonds, level and
 * remaining video plays. OnClickSelected dispatches on that state: equip, play an ad, confirm a
 * diamond purchase through WantBuyPanel, or show requirements through mainMessageBox. Clicks are
 * throttled by a one-second cooldown run in Update.
 */
using UnityEngine;

public class SceneItem : MonoBehaviour
{

    public MainForm mainForm;

    public static string usegold = "你花了 {0} 钻石";

    public static string Success = "成功";

    /// <summary>
    /// First tip line of the purchase confirmation; WantBuyThis passes the cost as the second line.
    /// </summary>
    public static string WantBuy = "你想花钱吗？";

    public MainMessageBox mainMessageBox;

    public MainMessageBox ShopNoAdsTips;

    public MainMessageBox WantBuyPanel;

    //图标
    public UISprite icon;

    //是否被选择
    public UISprite selected;

    public UILabel choosetxt;

    public UISprite unlcok;

    public UISprite gettips;

    //图标解锁条件需要的钻石
    public UILabel zuanshi;

    public GameObject zuanshiObj;

    public GameObject FreeTxt;

    //图标解锁所需的等级
    public UILabel level;

    public GameObject levelObj;

    public GameObject BuyBtn;

    public GameObject Using;

    public sceneSkin sceneSkin;

    public UILabel videoLB;

    public UISprite bg;

    /// <summary>
    /// Unlock progress from 0 to 1, set by SetData to the same value as p and to 1 by
    /// UseMoneyUnlock.
    /// </summary>
    public float fulock = 0;

    /// <summary>
    /// Cleared on each accepted click and set again by Update once deleTime passes cdtime.
    /// </summary>
    public bool canableclick = true;

    /// <summary>
    /// Cooldown in seconds between accepted clicks.
    /// </summary>
    private float cdtime = 1;

    private float deleTime = 0;

    /// <summary>
    /// Must run before any click handler, since they all read sceneSkin. Selecting only records
    /// this item's overlay in mainForm.lastSelect2; no other item's overlay is cleared here.
    /// </summary>
    public void SetData(sceneSkin scene, bool select)
    {
        sceneSkin = scene;
        //被选中状态
        if (select)
            mainForm.lastSelect2 = selected.gameObject;

        selected.gameObject.SetActive(select);

        float p = 0;

        // p holds isBuy at first; the level block below overwrites it for a level requirement.
        if (Singleton<GameData>.Instance.scenes.ContainsKey(sceneSkin.id))
        {
            p = Singleton<GameData>.Instance.scenes[sceneSkin.id].isBuy;
            choosetxt.gameObject.SetActive(Singleton<GameData>.Instance.scenes[sceneSkin.id].cannonState == (int)CannonState.Install);
        }
        else
        {
            // First sight of this scene: its record starts unbought in OpenButNotBuy with the
            // config's ad count, and a matching VideoData entry is added; both are saved at once.
            // SetCannonBtnState later indexes sceneVideoDic by this id and depends on that entry.
            Skinrate skin = new Skinrate();
            skin.id = sceneSkin.id;
            skin.videoCount = sceneSkin.mAdcout;
            skin.firstGet = 0;
            skin.isBuy = 0;
            skin.redPoint = 0;
            skin.cannonState = (int)CannonState.OpenButNotBuy;
            Singleton<GameData>.Instance.scenes.Add(skin.id, skin);
            Singleton<GameData>.Instance.ModifySceneSkin(skin);
            VideoData tmpVideo = new VideoData();
            tmpVideo.id = scene.id;
            tmpVideo.playCount = scene.mAdcout;
            Singleton<GameData>.Instance.sceneVideoDic.Add(tmpVideo.id, tmpVideo);
            Singleton<GameData>.Instance.SaveData();
            p = Singleton<GameData>.Instance.scenes[sceneSkin.id].isBuy;
            choosetxt.gameObject.SetActive(Singleton<GameData>.Instance.scenes[sceneSkin.id].cannonState == (int)CannonState.Install);
        }

        //解锁状态
        if (select)
        {
            // Selected items show Using instead of the buy button; unselected ones also reset the
            // choosetxt text.
            Using.SetActive(true);
            BuyBtn.SetActive(false);
        }
        else
        {
            BuyBtn.SetActive(true);
            Using.SetActive(false);
            choosetxt.text = "装备";
        }

        if (sceneSkin.mPoint != 0)//关数解锁
        {
            int currentRound = Singleton<GameData>.Instance.Checkpoints - 1; //实际所在的关卡为存储的关卡-1;                           
            // Level progress as a fraction: stored checkpoint 6 gives round 5, so mPoint 10 yields
            // p 0.5. A round equal to mPoint gives exactly 1, and rounds past it are capped at 1.
            if (currentRound <= sceneSkin.mPoint)
            {
                p = (float)currentRound / sceneSkin.mPoint;
            }
            else
            {
                p = 1f;
            }
        }
        else
        {
            // With no level requirement p is isBuy: a bought scene has no mask, any other a full one.
            p = Singleton<GameData>.Instance.scenes[sceneSkin.id].isBuy;
        }

        fulock = p;

        icon.spriteName = sceneSkin.sceneIconName;

        // Reset to 110 on every call so an 80 from an earlier bind with that one sprite does not
        // remain.
        icon.width = 110;
        icon.height = 110;
        if(icon.spriteName == "Interface_suiij_1")
        {
            icon.width = 80;
            icon.height = 80;
        }
        // The lock mask covers the unreached part: p 0.5 leaves half covered, p 1 leaves none.
        unlcok.fillAmount = 1 - p;

        // While locked, a nonzero cost shows the diamond price; a free scene shows FreeTxt unless
        // it is already bought.
        if (p < 1)
        {
            if (sceneSkin.mMoney != 0)//钻石解锁
            {
                zuanshi.text = sceneSkin.mMoney.ToString();
                zuanshiObj.SetActive(true);
            }
            else
            {
                zuanshiObj.SetActive(false);
                FreeTxt.SetActive(Singleton<GameData>.Instance.scenes[scene.id].isBuy != 1);
            }
        }
        else
        {
            zuanshiObj.SetActive(false);
            FreeTxt.SetActive(false);
        }

        // The level badge appears only while locked and only for scenes with a level requirement.
        if (p < 1)//关数解锁
        {
            if (sceneSkin.mPoint != 0)
            {
                level.text = "Lv " + sceneSkin.mPoint.ToString();
                levelObj.SetActive(true);
            }
            else
            {
                levelObj.SetActive(false);
            }
        }
        else
        {
            levelObj.SetActive(false);
        }

        // Runs last so its state-dependent visibility overrides the diamond and free labels set
        // above.
        SetCannonBtnState();

    }

    /// <summary>
    /// With too few diamonds it shows the requirement tips instead, and a free scene skips the
    /// confirmation and unlocks at once. The buy delegate is reassigned on each call, so the shared
    /// confirmation box unlocks whichever item last opened it.
    /// </summary>
    public void WantBuyThis()
    {
        if (Singleton<GameData>.Instance.Money < sceneSkin.mMoney)
        {
            ShowUnlockTips();
        }
        else
        {
            WantBuyPanel.buy = buyok;
            if (sceneSkin.mMoney != 0)
            {
                WantBuyPanel.ShowTips(WantBuy, sceneSkin.mMoney.ToString());
            }
            else
            {
                buyok();
            }
        }
    }

    public void buyok()
    {
        UseMoneyUnlock();
    }

    /// <summary>
    /// A line of "0" makes MainMessageBox hide that row, so a scene without a level or a cost
    /// requirement shows only the other line. The level line uses the stored Checkpoints
    /// unadjusted, e.g. Checkpoints 4 and mPoint 10 give "4/10", unlike SetData, which subtracts
    /// one.
    /// </summary>
    public void ShowUnlockTips()
    {
        string p1;
        string p2;
        if (sceneSkin.mPoint != 0)
        {
            p1 = string.Format("{0}/{1}", Singleton<GameData>.Instance.Checkpoints, sceneSkin.mPoint);
        }
        else
        {
            p1 = "0";
        }
        if (sceneSkin.mMoney != 0)
        {
            p2 = string.Format("{0}/{1}", Singleton<GameData>.Instance.Money, sceneSkin.mMoney);
        }
        else
        {
            p2 = "0";
        }

        mainMessageBox.ShowTips(p1 , p2);
    }

    /// <summary>
    /// Hides the video badge, subtracts the cost, logs the same "1500" plus id event as the
    /// new-item panel and clears the mask. It then makes this scene the current SceneSkin and marks
    /// its record bought and installed, creating the record if missing, before saving.
    /// </summary>
    public void UseMoneyUnlock()
    {
        bg.gameObject.SetActive(false);
        Singleton<GameData>.Instance.Money -= sceneSkin.mMoney;
        TalkingData.LogCustomEvent("1500" + sceneSkin.id, string.Format("用户获取场景{0}的数量", sceneSkin.id), "1");
        fulock = 1;
        selected.alpha = 1;
        unlcok.fillAmount = 0;
        zuanshiObj.SetActive(false);
        Singleton<GameData>.Instance.SceneSkin = sceneSkin.id;
        if (Singleton<GameData>.Instance.scenes.ContainsKey(sceneSkin.id))
        {
            Singleton<GameData>.Instance.scenes[sceneSkin.id].cannonState = (int)CannonState.Install;
            Singleton<GameData>.Instance.scenes[sceneSkin.id].isBuy = 1;
            Singleton<GameData>.Instance.scenes[sceneSkin.id].redPoint = 0;
            Singleton<GameData>.Instance.ModifySceneSkin(Singleton<GameData>.Instance.scenes[sceneSkin.id]);
        }
        else
        {
            Skinrate skin = new Skinrate();
            skin.id = sceneSkin.id;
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
        gettips.gameObject.SetActive(false);
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.GoldUpdate);
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ShowTips);
    }

    /// <summary>
    /// Counts elapsed time only while clicks are blocked; once it exceeds cdtime the counter resets
    /// and clicks are accepted again.
    /// </summary>
    private void Update()
    {
        if (!canableclick)
        {
            deleTime += Time.deltaTime;
            if (deleTime > cdtime)
            {
                deleTime = 0;
                canableclick = true;
            }
        }
    }

    /// <summary>
    /// An accepted click starts the cooldown before any branch, so an action that ends in a
    /// message, such as a missing ad, also blocks clicks for a second. The global itemType is set
    /// to scene before dispatching; NewGetPanel.OnUnlockShell branches on that same value.
    /// </summary>
    public void OnClickSelected()
    {
        if (!canableclick)
            return;
        else
            canableclick = false;
        Singleton<GameData>.Instance.itemType = ItemType.SceneItem;

        if (Singleton<GameData>.Instance.scenes.ContainsKey(sceneSkin.id))
        {
            Skinrate skin = Singleton<GameData>.Instance.scenes[sceneSkin.id];
            switch (Singleton<GameData>.Instance.scenes[skin.id].cannonState)
            {
                case (int)CannonState.Install:
                    ChangeSceneSkin();
                    break;
                case (int)CannonState.Video:
                    if (Advertisement.isRewardedVideoAvailable())
                    {
                        PlayADVideo();
                        // The map skin is selected in mainForm right after the ad is requested,
                        // not after a reward.
                        mainForm.SelectMapSkin(gameObject.GetComponent<SceneItem>());
                    }
                    else
                    {
                        // Both callbacks are empty, so dismissing the not-connected message does
                        // nothing further.
                        Singleton<MessageManager>.Instance.ShowMessageBox(MessageOk, MessageCancel, TextManage.NotConnected);
                    }
                    break;
                case (int)CannonState.Diamandbuy:
                    WantBuyThis();
                    break;
                case (int)CannonState.OpenButNotBuy:
                    ShowUnlockTips();
                    break;
            }
        }
        else
        {
            // Without a record, scene id 1 counts as installed and every other id as not yet
            // bought, so only the Install and OpenButNotBuy cases can run here.
            int p = 0;
            if (sceneSkin.id == 1)
            {
                p = (int)CannonState.Install;
            }
            else
            {
                p = (int)CannonState.OpenButNotBuy;
            }
            switch (p)
            {
                case (int)CannonState.Install:
                    ChangeSceneSkin();
                    break;
                case (int)CannonState.Video:
                    if (Advertisement.isRewardedVideoAvailable())
                    {
                        PlayADVideo();
                        mainForm.SelectMapSkin(gameObject.GetComponent<SceneItem>());
                    }
                    else
                    {
                        Singleton<MessageManager>.Instance.ShowMessageBox(MessageOk, MessageCancel, TextManage.NotConnected);
                    }
                    break;
                case (int)CannonState.Diamandbuy:
                    WantBuyThis();
                    break;
                case (int)CannonState.OpenButNotBuy:
                    ShowUnlockTips();
                    break;
            }
        }
    }

    /// <summary>
    /// Empty handler passed to the message box for both of its buttons.
    /// </summary>
    public void MessageOk(params object[] args)
    {

    }

    public void MessageCancel(params object[] args)
    {

    }

    /// <summary>
    /// Recomputes cannonState for scenes not yet installed. With enough diamonds and a high enough
    /// checkpoint, remaining video plays give Video with an "X" count badge, and no plays give
    /// Diamandbuy. Otherwise the state becomes OpenButNotBuy, and a scene with neither a cost nor a
    /// level requirement becomes Install. Installed scenes only hide the badges, and scenes without
    /// a record are left unchanged.
    /// </summary>
    public void SetCannonBtnState()
    {
        if (Singleton<GameData>.Instance.scenes.ContainsKey(sceneSkin.id))
        {
            Skinrate skin = Singleton<GameData>.Instance.scenes[sceneSkin.id];
            if (skin.cannonState != (int)CannonState.Install)
            {
                gettips.gameObject.SetActive(true);
                if (sceneSkin.mMoney != 0 || sceneSkin.mPoint != 0)
                {
                    // Checkpoints must exceed mPoint, matching SetData's round of Checkpoints
                    // minus one reaching mPoint; e.g. mPoint 10 needs Checkpoints 11.
                    if (Singleton<GameData>.Instance.Money >= sceneSkin.mMoney && Singleton<GameData>.Instance.Checkpoints > sceneSkin.mPoint)
                    {
                        // Indexes sceneVideoDic directly, relying on SetData having added an entry
                        // for this id.
                        if (Singleton<GameData>.Instance.sceneVideoDic[skin.id].playCount > 0)
                        {
                            videoLB.text = "X" + Singleton<GameData>.Instance.sceneVideoDic[skin.id].playCount;
                            skin.cannonState = (int)CannonState.Video;
                            videoLB.gameObject.SetActive(true);
                            bg.gameObject.SetActive(true);
                            zuanshiObj.gameObject.SetActive(false);
                            FreeTxt.SetActive(false);
                        }
                        else
                        {
                            skin.cannonState = (int)CannonState.Diamandbuy;
                            videoLB.gameObject.SetActive(false);
                            bg.gameObject.SetActive(false);
                            if (sceneSkin.mMoney > 0)
                            {
                                zuanshi.text = sceneSkin.mMoney.ToString();
                                zuanshiObj.SetActive(true);
                            }
                            FreeTxt.SetActive(Singleton<GameData>.Instance.scenes[skin.id].isBuy != 1 && !(sceneSkin.mMoney > 0));
                        }
                    }
                    else
                    {
                        skin.cannonState = (int)CannonState.OpenButNotBuy;
                        videoLB.gameObject.SetActive(false);
                        bg.gameObject.SetActive(false);
                        if (sceneSkin.mMoney > 0)
                        {
                            zuanshi.text = sceneSkin.mMoney.ToString();
                            zuanshiObj.SetActive(true);
                        }
                        FreeTxt.SetActive(Singleton<GameData>.Instance.scenes[skin.id].isBuy != 1 && !(sceneSkin.mMoney > 0));
                        gettips.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Changes the state in memory only; SaveData is not called here.
                    skin.cannonState = (int)CannonState.Install;
                    videoLB.gameObject.SetActive(false);
                    bg.gameObject.SetActive(false);
                    zuanshiObj.SetActive(false);
                }
            }
            else
            {
                videoLB.gameObject.SetActive(false);
                bg.gameObject.SetActive(false);
                zuanshiObj.SetActive(false);
            }
        }
    }

    private void PlayADVideo()
    {
        // Uses the shop ad type, whereas NewGetPanel sets AT_NewGet.
        GameEntry.gameEntry.adType = AdType.AT_Shop;
        Advertisement.ShowRewardedVideo(Advertisement.CallBackOnAdReward);
    }

    /// <summary>
    /// Writes the id both to the data controller's saved data and to GameData.SceneSkin, saves
    /// through the controller, then sends the map skin change event.
    /// </summary>
    private void ChangeSceneSkin()
    {
        selected.alpha = 1;
        GameEntry.gameEntry.gameDataController.SavedData.mapSkinId = sceneSkin.id;
        Singleton<GameData>.Instance.SceneSkin = sceneSkin.id;
        GameEntry.gameEntry.gameDataController.SaveData();
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ChangeMapSkin, gameObject);
    }

}
