/*
 * One cannon skin tile in the skin shop. SetData binds a cannonSkin and creates and saves a
 * Skinrate and a VideoData record in GameData if none exists yet. It then works out an unlock
 * fraction from level progress or purchase and calls SetCannonBtnState, which sorts the skin into
 * Install, Video, Diamandbuy or OpenButNotBuy and shows the matching widgets. A tap goes through
 * OnClickSelected, which acts on that state by equipping, playing a rewarded ad, asking to pay
 * diamonds or showing what is still missing. Buying deducts diamonds, marks the skin installed and
 * bought, saves, and raises the skin, gold and tips events.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
/// <summary>
/// Description:炮的形状类
/// </summary>
public class SkinItem : MonoBehaviour
{
    /// <summary>
    /// Unlock fraction from 0 to 1 as last computed by SetData; it is set to 1 once the skin is
    /// bought with diamonds.
    /// </summary>
    [HideInInspector]
    public float fulock = 0;
    [HideInInspector]
    public int adcount = 0;
    [HideInInspector]
    public int red = 0;

    public MainForm mainForm=null;
    public MainMessageBox mainMessageBox;
    public MainMessageBox ShopNoAdsTips;
    public MainMessageBox WantBuyPanel;
    public UISprite icon;
    public UISprite selected;
    public UILabel choosetxt;
    public UISprite unlcok;
    public UISprite gettips;
    public UILabel zuanshi;
    public GameObject zuanshiObj;
    public GameObject FreeTxt;
    public UILabel level;
    public GameObject levelObj;
    /// <summary>
    /// Static text templates; usegold takes the diamond count in place of {0}, and WantBuy is the
    /// prompt that WantBuyThis passes to the confirm panel.
    /// </summary>
    public static string usegold = "You spent {0} diamonds";
    public static string Success = "Success";
    public static string WantBuy = "Do you want to spend";
    public cannonSkin cannonSkin;

    public GameObject BuyBtn;
    public GameObject Using;
    public UILabel videoNumLB;
    public UISprite bg;
    public CannonState cabnonState;

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="cannon"></param>
    public void SetData(cannonSkin cannon,bool select)
    {
        cannonSkin = cannon;
        // Only a selected tile registers its marker as mainForm.lastSelect; an unselected tile
        // leaves the previous marker there.
        if (select)
        mainForm.lastSelect = selected.gameObject;
        selected.gameObject.SetActive(select);

        float percent = 0f;

        if (Singleton<GameData>.Instance.skins.ContainsKey(cannon.id))
        {
            percent = Singleton<GameData>.Instance.skins[cannon.id].isBuy;
            choosetxt.gameObject.SetActive(Singleton<GameData>.Instance.skins[cannon.id].cannonState == (int)CannonState.Install);
        }
        else
        {
            // The first time this skin is shown it starts opened but not bought. Its ad count is
            // copied from mAdcout into both the Skinrate and a matching VideoData entry, and both
            // are saved at once. SetCannonBtnState later reads that VideoData entry by id.
            Skinrate sk = new Skinrate();
            sk.id = this.cannonSkin.id;
            sk.videoCount = this.cannonSkin.mAdcout;
            sk.firstGet = 0;
            sk.isBuy = 0;
            sk.redPoint = 0;
            sk.cannonState = (int)CannonState.OpenButNotBuy;
            Singleton<GameData>.Instance.skins.Add(sk.id, sk);
            Singleton<GameData>.Instance.ModifyPaoSkin(sk);

            VideoData vd = new VideoData();
            vd.id = this.cannonSkin.id;
            vd.playCount = this.cannonSkin.mAdcout;
            Singleton<GameData>.Instance.cannonVideoDic.Add(vd.id, vd);

            Singleton<GameData>.Instance.SaveData();

            percent = Singleton<GameData>.Instance.skins[cannon.id].isBuy;
            choosetxt.gameObject.SetActive(Singleton<GameData>.Instance.skins[cannon.id].cannonState == (int)CannonState.Install);
        }

        // The selected tile shows the in-use marker in place of the buy button.
        if (select)
        {
            Using.SetActive(true);

            BuyBtn.SetActive(false);
        }
        else
        {
            BuyBtn.SetActive(true);
            Using.SetActive(false);

            choosetxt.text = "Equip";
        }

        if (this.cannonSkin.mPoint != 0)
        {
            // Progress toward mPoint counts cleared levels as Checkpoints - 1. With Checkpoints 6
            // and mPoint 10, chap is 5 and percent is 0.5, while Checkpoints 11 or more gives 1.
            // So percent reaches 1 exactly when Checkpoints > mPoint, which is the same test
            // SetCannonBtnState uses.
            int chap = Singleton<GameData>.Instance.Checkpoints - 1;

            if (chap <= this.cannonSkin.mPoint)
            {
                percent = (float)chap / this.cannonSkin.mPoint;
            }
            else
            {
                percent = 1f;
            }

        }
        else
        {
            // A skin with no level requirement shows its isBuy, so its price or free label stays
            // visible until it is bought.
            percent = Singleton<GameData>.Instance.skins[cannon.id].isBuy;
        }
        fulock = percent;

        // The lock overlay covers the part that is not yet done: percent 0.5 leaves it half filled
        // and percent 1 empties it.
        unlcok.fillAmount = 1.0f - percent;
        if (percent < 1.0f)
        {
            // While the skin is still locked, a priced skin shows its diamond cost and a free one
            // shows the free label until isBuy becomes 1.
            if (this.cannonSkin.mMoney != 0)
            {
                zuanshi.text = this.cannonSkin.mMoney.ToString();
                zuanshiObj.SetActive(true);
            }
            else
            {
                zuanshiObj.SetActive(false);
                FreeTxt.SetActive(Singleton<GameData>.Instance.skins[cannon.id].isBuy != 1);
            }
        }
        else
        {
            zuanshiObj.SetActive(false);
            FreeTxt.SetActive(false);
        }

        if (percent < 1.0f)
        {
            // The level badge appears only for a skin that needs a level which has not been
            // reached yet.
            if (this.cannonSkin.mPoint != 0)
            {
                level.text = "Lv " + this.cannonSkin.mPoint.ToString();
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
        // This runs after the percent-based toggles because it sets the same price, free-label and
        // video widgets, so its choice is the one left on screen. It may also change cannonState.
        SetCannonBtnState();
        // The icon follows the state that SetCannonBtnState has just worked out.
        if (Singleton<GameData>.Instance.skins[cannon.id].cannonState == (int)CannonState.OpenButNotBuy)
        {
            icon.spriteName = "Interface_paoying_2";
            icon.width = 100;
            icon.height = 100;
        }
        else
        {
            icon.spriteName = this.cannonSkin.cannonIconName;
            icon.width = 120;
            icon.height = 120;
        }
    }

    //用钻石购买
    public void WantBuyThis()
    {
        // With too few diamonds, the unlock tips show instead of a purchase prompt.
        if (GameData.Instance.Money < cannonSkin.mMoney)
        {
            ShowUnlockTips();
        }
        else
        {

            // The confirm panel calls buyok when the player accepts; a price of zero skips the
            // prompt and unlocks at once.
            WantBuyPanel.buy = buyok;

            if (cannonSkin.mMoney != 0)
                WantBuyPanel.ShowTips(WantBuy, cannonSkin.mMoney.ToString());
            else
                buyok();
        }
    }

    public void buyok()
    {
        UseMoneyUnlock();
    }

    //使用钻石解锁
    public void UseMoneyUnlock()
    {
        bg.gameObject.SetActive(false);
        // Deducts the price without checking it, so the caller must compare Money with mMoney
        // first, as WantBuyThis does.
        GameData.Instance.Money -= this.cannonSkin.mMoney;
        //皮肤{0}购买次数(钻石)
        TalkingData.LogCustomEvent("1300" + cannonSkin.id,string.Format("皮肤{0}购买次数({1}钻)",cannonSkin.id,cannonSkin.mMoney),"1");
        fulock = 1;
        
        selected.alpha = 1;
        unlcok.fillAmount = 0f;
        zuanshiObj.SetActive(false);
        GameData.Instance.PaoSkin = this.cannonSkin.id;

        // Marks the skin installed and bought, clears its red point and passes the record to
        // ModifyPaoSkin. A skin with no record yet gets a new one with these values and zero
        // videos.
        if (Singleton<GameData>.Instance.skins.ContainsKey(cannonSkin.id))
        {
            Singleton<GameData>.Instance.skins[cannonSkin.id].cannonState = (int)CannonState.Install;
            Singleton<GameData>.Instance.skins[cannonSkin.id].isBuy = 1;
            Singleton<GameData>.Instance.skins[cannonSkin.id].redPoint = 0;

            GameData.Instance.ModifyPaoSkin(Singleton<GameData>.Instance.skins[cannonSkin.id]);
        }
        else
        {
            Skinrate sk = new Skinrate();
            sk.id = cannonSkin.id;
            sk.videoCount = 0;
            sk.firstGet = 0;
            sk.isBuy = 1;
            sk.redPoint = 0;
            sk.cannonState = (int)CannonState.Install;
            Singleton<GameData>.Instance.skins.Add(sk.id, sk);
            GameData.Instance.ModifyPaoSkin(sk);
        }

        // Raises the skin change first, then saves, then announces the gold update and the tips.
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ChangePaoSkin, gameObject);

        Singleton<GameData>.Instance.SaveData();
        gettips.gameObject.SetActive(false);

        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.GoldUpdate);

        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ShowTips);
    }

    public void ShowUnlockTips()
    {
        // Builds current/required progress strings: with Checkpoints 3 and mPoint 10 the level
        // text is 3/10. A requirement of zero shows just 0.
        string chapDes = cannonSkin.mPoint != 0 ? string.Format("{0}/{1}", Singleton<GameData>.Instance.Checkpoints, cannonSkin.mPoint) : "0";
        string zuanDes = cannonSkin.mMoney != 0 ? string.Format("{0}/{1}", GameData.Instance.Money, cannonSkin.mMoney) : "0";

        mainMessageBox.ShowTips(chapDes, zuanDes);
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    public void SetCannonBtnState()
    {
        // Does nothing for a skin with no Skinrate record; SetData creates that record before
        // calling here.
        if (Singleton<GameData>.Instance.skins.ContainsKey(cannonSkin.id))
        {
            Skinrate rate = Singleton<GameData>.Instance.skins[cannonSkin.id];
            if (rate.cannonState == (int)CannonState.Install)
            {
                bg.gameObject.SetActive(false);
                videoNumLB.gameObject.SetActive(false);
                zuanshiObj.SetActive(false);
                return;
            }
            // A skin that needs neither diamonds nor levels is promoted to Install.
            if (cannonSkin.mMoney == 0 && cannonSkin.mPoint == 0)
            {
                rate.cannonState = (int)CannonState.Install;
                bg.gameObject.SetActive(false);
                videoNumLB.gameObject.SetActive(false);
                zuanshiObj.SetActive(false);
                return;
            }


            // When both requirements are met and ad plays remain, the skin enters Video state with
            // a count such as X3. With no plays left it falls to Diamandbuy and shows the price
            // or, at price 0, the free label while isBuy is not 1. This reads cannonVideoDic by
            // id, so an entry must exist there.
            if (GameData.Instance.Money >= cannonSkin.mMoney && Singleton<GameData>.Instance.Checkpoints > cannonSkin.mPoint)
            {
                gettips.gameObject.SetActive(true);
                if (Singleton<GameData>.Instance.cannonVideoDic[rate.id].playCount > 0)
                {
                    videoNumLB.text = "X" + Singleton<GameData>.Instance.cannonVideoDic[rate.id].playCount;
                    rate.cannonState = (int)CannonState.Video;

                    videoNumLB.gameObject.SetActive(true);
                    bg.gameObject.SetActive(true);
                    zuanshiObj.SetActive(false);
                    FreeTxt.SetActive(false);
                }
                else
                {
                    rate.cannonState = (int)CannonState.Diamandbuy;
                    videoNumLB.gameObject.SetActive(false);
                    bg.gameObject.SetActive(false);

                    if (cannonSkin.mMoney > 0)
                    {
                        zuanshi.text = cannonSkin.mMoney.ToString();
                        zuanshiObj.SetActive(true);
                    }
                    FreeTxt.SetActive(Singleton<GameData>.Instance.skins[rate.id].isBuy != 1 && !(cannonSkin.mMoney > 0));
                }
            }
            else
            {
                // Requirements not met: the skin goes back to OpenButNotBuy, shows the price or
                // free label, and hides the get tip.
                Singleton<GameData>.Instance.skins[rate.id].cannonState = (int)CannonState.OpenButNotBuy;
                videoNumLB.gameObject.SetActive(false);
                bg.gameObject.SetActive(false);
                if (cannonSkin.mMoney > 0)
                {
                    zuanshi.text = cannonSkin.mMoney.ToString();
                    zuanshiObj.SetActive(true);
                }
                FreeTxt.SetActive(Singleton<GameData>.Instance.skins[rate.id].isBuy != 1 && !(cannonSkin.mMoney > 0));
                gettips.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 当炮选择时 
    /// </summary>
    public void OnClickSelected()
    {
        // Records in GameData that a skin item is the item being handled.
        Singleton<GameData>.Instance.itemType = ItemType.SkinItem;
        if (Singleton<GameData>.Instance.skins.ContainsKey(cannonSkin.id))
        {
            Skinrate rate = Singleton<GameData>.Instance.skins[cannonSkin.id];
            // 1 == 安装
            if (rate.cannonState == (int)CannonState.Install)
            {
                ChangeCannonSkin();
            }
            // 2 == 视频
            else if (rate.cannonState == (int)CannonState.Video)
            {
                // The Video state plays a rewarded video only when one is ready, and then selects
                // this tile on mainForm. Otherwise a not-connected message box opens with the
                // empty handlers below.
                if (Advertisement.isRewardedVideoAvailable())
                {
                    PlayADVideo();
                    mainForm.SelectPaoSkin(gameObject.GetComponent<SkinItem>());
                }
                else
                {
                    Singleton<MessageManager>.Instance.ShowMessageBox(MessageOk, MessageCancel, TextManage.NotConnected);
                }
            }
            // 3 == 钻石购买
            else if (rate.cannonState == (int)CannonState.Diamandbuy)
            {
                WantBuyThis();
            }
            // 4 == 开启但未解锁
            else if (rate.cannonState == (int)CannonState.OpenButNotBuy)
            {
                ShowUnlockTips();
            }
        }
        else
        {
            // With no record yet, skin id 1 counts as installed and every other id as opened but
            // not bought; the same state dispatch then follows.
            int state = 0;
            if (cannonSkin.id == 1)
            {
                state = (int)CannonState.Install;
            }
            else
            {
                state = (int)CannonState.OpenButNotBuy;
            }

            // 1 == 安装
            if (state == (int)CannonState.Install)
            {
                ChangeCannonSkin();
            }
            // 2 == 视频
            else if (state == (int)CannonState.Video)
            {
                if (Advertisement.isRewardedVideoAvailable())
                {
                    PlayADVideo();
                    mainForm.SelectPaoSkin(gameObject.GetComponent<SkinItem>());
                }
                else
                {
                    Singleton<MessageManager>.Instance.ShowMessageBox(MessageOk, MessageCancel, TextManage.NotConnected);
                }
            }
            // 3 == 钻石购买
            else if (state == (int)CannonState.Diamandbuy)
            {
                WantBuyThis();
            }
            // 4 == 开启但未解锁
            else if (state == (int)CannonState.OpenButNotBuy)
            {
                ShowUnlockTips();
            }
        }
    }

    /// <summary>
    /// Empty handlers for the not-connected box; MessageFrom calls them with no arguments and then
    /// closes itself.
    /// </summary>
    public void MessageOk(params object[] args)
    {

    }
    public void MessageCancel(params object[] args)
    {

    }

    /// <summary>
    /// 改变炮形状
    /// </summary>
    void ChangeCannonSkin()
    {
        selected.alpha = 1;

        // Writes the choice to both the saved data and GameData.PaoSkin, and saves before the
        // ChangePaoSkin event goes out.
        GameEntry.gameEntry.gameDataController.SavedData.paoSkinId = this.cannonSkin.id;
        GameData.Instance.PaoSkin = this.cannonSkin.id;
        GameEntry.gameEntry.gameDataController.SaveData();

        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ChangePaoSkin, this.gameObject);
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    void PlayADVideo()
    {
        // Stores AT_Shop on GameEntry before the video starts; the reward callback passed here
        // carries no skin id.
        GameEntry.gameEntry.adType = AdType.AT_Shop;
        Advertisement.ShowRewardedVideo(Advertisement.CallBackOnAdReward);
    }
}
