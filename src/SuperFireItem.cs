/*
 * Shows one special bullet as a shop entry and handles clicks on it. Init draws the icon,
 * unlock-progress overlay, diamond price and level requirement from a SuperFireInfo, then
 * SetBulletBtnState reads the player's saved Skinrate for the same id, picks its cannonState
 * (Install, Video, Diamandbuy or OpenButNotBuy) and shows the matching labels. OnSelectClick acts
 * on that state: it equips the bullet, plays a rewarded ad, asks to buy with diamonds, or shows
 * the unlock requirements. A purchase runs WantBuyThis, then the confirm panel's buy callback
 * buyok, then UseMoneyUnlock, which spends money, marks the skin bought and installed, and saves.
 * Shared state lives in the GameData singleton, and SetBulletBtnState needs Init to have set
 * SuperFireId and UnlockInfo first.
 */
using UnityEngine;
using System;
public class SuperFireItem : MonoBehaviour
{
    public MainMessageBox mainMessageBox;
    public MainMessageBox ShopNoAdsTips;
    public MainMessageBox WantBuyPanel;
    public UISprite SuperFireIcon;
    public UISprite ImgSelected;
    public SuperFireInfo UnlockInfo;

    public GameObject BuyBtn;
    public GameObject Using;
    public UILabel choosetxt;
    /// <summary>
    /// Unlock progress from 0 to 1, set by Init and forced to 1 by a purchase.
    /// </summary>
    public float fulock = 0f;
    public UISprite unlcok;

    public UILabel zuanshi;
    public GameObject zuanshiObj;
    public GameObject FreeTxt;
    public UILabel level;
    public GameObject levelObj;
    public UILabel videoNumLB;
    public UISprite bg;
    public UISprite gettips;
    public int Index { get; set; }
    public SuperFireMenu superFireMenu { get; set; }

    public int SuperFireId { get; set; }

    /// <summary>
    /// Prompt passed to the confirm panel together with the diamond price.
    /// </summary>
    public static string WantBuy = "Do you want to spend";

    /// <summary>
    /// select chooses whether the equipped marker or the equip button starts visible; the saved
    /// state applied at the end can still change the price and counter labels.
    /// </summary>
    public void Init(int index, SuperFireInfo superFire, SuperFireMenu superFireMenu,bool select)
    {
        Index = index;
        SuperFireId = superFire.Id;
        this.superFireMenu = superFireMenu;
        SuperFireIcon.spriteName = superFire.Icon;
        UnlockInfo = superFire;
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

        float progress;
            
        // Level progress uses Checkpoints - 1 as the gate reached. For example, UnlockLevel 10
        // with Checkpoints 6 gives gate 5 and progress 0.5, and Checkpoints 12 gives gate 11 and
        // progress 1. An UnlockLevel of 0 means there is no level requirement, so progress stays 0
        // and the division is never reached.
        if (superFire.UnlockLevel != 0)
        {
            int currentGate = Singleton<GameData>.Instance.Checkpoints - 1;
            if (currentGate <= superFire.UnlockLevel)
                progress = currentGate*1.0f/superFire.UnlockLevel;
            else
            {
                progress = 1;
            }
        }else
        {
            progress = 0f;
        }
            
        fulock = progress;
        // The overlay fills the part still locked and is shown only while partly filled. It is
        // hidden at progress 0 (fill 1) and at progress 1 (fill 0).
        unlcok.fillAmount = 1-progress;
        unlcok.gameObject.SetActive(unlcok.fillAmount > 0 && unlcok.fillAmount < 1);
        // Once progress reaches 1, both the price and the free label are hidden here, though
        // SetBulletBtnState may show them again.
        if (progress < 1)
        {
            if (superFire.UnlockDiamond != 0)
            {
                zuanshi.text = superFire.UnlockDiamond.ToString();
                zuanshiObj.SetActive(true);
            }
            else
            {
                zuanshiObj.SetActive(false);
            }
        }
        else
        {
            zuanshiObj.SetActive(false);
            FreeTxt.SetActive(false);
        }
        if (progress < 1)
        {
            if (superFire.UnlockLevel != 0)
            {
                level.text = "Lv "+superFire.UnlockLevel.ToString();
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
	    
        // Saved per-player state is applied last, so it overrides the labels set above.
        SetBulletBtnState();
    }

    /// <summary>
    /// Does nothing when bullets has no record for SuperFireId; OnSelectClick then derives the
    /// state from UnlockType. The cannonState written here is what OnSelectClick later reads. It is
    /// not saved by this method.
    /// </summary>
    public void SetBulletBtnState()
    {
        
        if (Singleton<GameData>.Instance.bullets.ContainsKey(SuperFireId))
        {
            var skin = Singleton<GameData>.Instance.bullets[SuperFireId];
            // An installed skin only hides the ad counter, its background and the price.
            if (skin.cannonState != (int)CannonState.Install)
            {   
                choosetxt.text = " ";
                if (UnlockInfo.UnlockDiamond != 0 || UnlockInfo.UnlockLevel != 0)
                {
                    // Requirements are met when Money is at least the price and Checkpoints
                    // exceeds UnlockLevel. For example, UnlockLevel 10 needs Checkpoints 11, which
                    // matches gate 10 in Init.
                    if (Singleton<GameData>.Instance.Money >= UnlockInfo.UnlockDiamond && Singleton<GameData>.Instance.Checkpoints > UnlockInfo.UnlockLevel)
                    {
                        gettips.gameObject.SetActive(true);
                        // Remaining ad views take priority over buying, shown as "X3" for three
                        // views. bulletVideoDic is indexed without a key check, so it must hold an
                        // entry for every id in bullets.
                        if (Singleton<GameData>.Instance.bulletVideoDic[SuperFireId].playCount > 0)
                        {
                            videoNumLB.text = "X" + Singleton<GameData>.Instance.bulletVideoDic[SuperFireId].playCount;
                             skin.cannonState = (int)CannonState.Video;
                            videoNumLB.gameObject.SetActive(true);
                            bg.gameObject.SetActive(true);
                            zuanshiObj.SetActive(false);
                            FreeTxt.SetActive(false);
                        }
                        else
                        {  
                            // With no ad views left, the skin becomes buyable with diamonds, and
                            // the price shows only when it is positive.
                            skin.cannonState = (int)CannonState.Diamandbuy;
                            videoNumLB.gameObject.SetActive(false);
                            bg.gameObject.SetActive(false);
                            if(UnlockInfo.UnlockDiamond > 0)
                            {
                                zuanshi.text = UnlockInfo.UnlockDiamond.ToString();
                                zuanshiObj.SetActive(true);
                            }
				            
                            // The free label shows only for a skin not yet bought that has no
                            // diamond price.
                            FreeTxt.SetActive(Singleton<GameData>.Instance.bullets[SuperFireId].isBuy != 1 && !(UnlockInfo.UnlockDiamond > 0));
                        }
                    }
                    else
                    {
                        // Requirements are not met yet, so a click will show the unlock tips
                        // instead of buying.
                        skin.cannonState = (int)CannonState.OpenButNotBuy;
                        videoNumLB.gameObject.SetActive(false);
                        bg.gameObject.SetActive(false);
                        if(UnlockInfo.UnlockDiamond > 0)
                        {
                            zuanshi.text = UnlockInfo.UnlockDiamond.ToString();
                            zuanshiObj.SetActive(true);
                        }
                        FreeTxt.SetActive(Singleton<GameData>.Instance.bullets[SuperFireId].isBuy != 1 && !(UnlockInfo.UnlockDiamond > 0));
                        gettips.gameObject.SetActive(false);
                    }
                }
                else
                {	
                    // With no price and no level requirement there is nothing to unlock, so the
                    // get tip stays hidden. Only the choice between Video and Diamandbuy remains.
                    gettips.gameObject.SetActive(false);
                    if (Singleton<GameData>.Instance.bulletVideoDic[SuperFireId].playCount > 0)
                    {
                        videoNumLB.text = "X" + Singleton<GameData>.Instance.bulletVideoDic[SuperFireId].playCount;
                        skin.cannonState = (int)CannonState.Video;
                        videoNumLB.gameObject.SetActive(true);
                        bg.gameObject.SetActive(true);
                        zuanshiObj.SetActive(false);
                        FreeTxt.SetActive(false);
                    }
                    else
                    {  
                        skin.cannonState = (int)CannonState.Diamandbuy;
                        videoNumLB.gameObject.SetActive(false);
                        bg.gameObject.SetActive(false);
                        if(UnlockInfo.UnlockDiamond > 0)
                        {
                            zuanshi.text = UnlockInfo.UnlockDiamond.ToString();
                            zuanshiObj.SetActive(true);
                        }
				        
                        FreeTxt.SetActive(Singleton<GameData>.Instance.bullets[SuperFireId].isBuy != 1 && !(UnlockInfo.UnlockDiamond > 0));
                    }
			    
                }
		        
            }
            else
            {
                videoNumLB.gameObject.SetActive(false);
                bg.gameObject.SetActive(false);
                zuanshiObj.SetActive(false);
            }
			
        }
    }

    /// <summary>
    /// Toggles the highlight and the equipped or equip buttons, hides the free label, then
    /// reapplies the saved state so the price and counter labels stay consistent.
    /// </summary>
    public void ShowSelected(bool select)
    {
        ImgSelected.gameObject.SetActive(select);
        if (select)
        { 
            Using.SetActive(true);
            BuyBtn.SetActive(false);
            FreeTxt.SetActive(false);
        }
        else
        {
            BuyBtn.SetActive(true);
            Using.SetActive(false);
            FreeTxt.SetActive(false);
            choosetxt.text = "装备";
        }

        SetBulletBtnState();
    }

    /// <summary>
    /// 皮肤改变按钮
    /// </summary>
    public void OnSelectClick()
    {
        Singleton<GameData>.Instance.itemType = ItemType.BulletItem;
        if (Singleton<GameData>.Instance.bullets.ContainsKey(SuperFireId))
        {
            Skinrate curCannon = Singleton<GameData>.Instance.bullets[SuperFireId];
            Debug.Log("curCannon.cannonState" + curCannon.cannonState);
            switch (curCannon.cannonState)
            {
                // Equipping stores the id both in the live GameData and in the saved data, then
                // lets the menu update its other items.
                case (int)CannonState.Install:
                    Singleton<GameData>.Instance.CurrentSuperFireId = SuperFireId;
                    GameEntry.gameEntry.gameDataController.SavedData.SuperFireId = SuperFireId;
                    ImgSelected.gameObject.SetActive(true);
                    superFireMenu.OnSelectedItem();
                    break;
                case (int)CannonState.Video:
                    // If no rewarded video is ready, a not-connected message appears with
                    // callbacks that do nothing.
                    if (Advertisement.isRewardedVideoAvailable())
                    {
                        PlayADVideo();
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
        else
        {
            // Without a saved record the state is only ever Install or OpenButNotBuy: an Unlocked
            // type equips at once, and any other type shows the requirements.
            int state;
            if (UnlockInfo.UnlockType == UnlockType.Unlocked)
            {
                state = (int)CannonState.Install;
            }
            else
            {
                state = (int)CannonState.OpenButNotBuy;
            }
            switch (state)
            {
                case (int)CannonState.Install:
                    Singleton<GameData>.Instance.CurrentSuperFireId = SuperFireId;
                    GameEntry.gameEntry.gameDataController.SavedData.SuperFireId = SuperFireId;
                    ImgSelected.gameObject.SetActive(true);
                    superFireMenu.OnSelectedItem();
                    break;
                case (int)CannonState.Video:
                    if (Advertisement.isRewardedVideoAvailable())
                    {
                        PlayADVideo();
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
    /// Callbacks for the not-connected message box; both are empty.
    /// </summary>
    public void MessageOk(params object[] args)
    {

    }
    public void MessageCancel(params object[] args)
    {

    }
    /// <summary>
    /// With too few diamonds the unlock tips appear instead; for example, Money 50 against price 80
    /// shows "50/80". A zero price skips the confirm panel and unlocks at once.
    /// </summary>
    public void WantBuyThis()
    {
        if (Singleton<GameData>.Instance.Money < UnlockInfo.UnlockDiamond)
        {
            ShowUnlockTips();
        }
        else
        {
            // The callback is set before the panel opens, so confirming runs buyok.
            WantBuyPanel.buy = buyok;
            if (UnlockInfo.UnlockDiamond != 0)
            {
                WantBuyPanel.ShowTips(WantBuy, UnlockInfo.UnlockDiamond.ToString());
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
    /// Subtracts the price, which may be 0, and equips the bullet. It updates the existing record,
    /// or creates and adds one that is bought and installed, and passes it to ModifyBulletSkin
    /// before saving. The GoldUpdate and ShowTips events are sent after the save.
    /// </summary>
    public void UseMoneyUnlock()
    {
        bg.gameObject.SetActive(false);
        Singleton<GameData>.Instance.Money -= UnlockInfo.UnlockDiamond;
        // Logs an analytics event whose id and label both include SuperFireId.
        TalkingData.LogCustomEvent("3560"+SuperFireId, string.Format("特殊子弹{0}的获得人数", SuperFireId), "1");
        fulock = 1;
        ImgSelected.gameObject.SetActive(true);
        unlcok.fillAmount = 0;
        zuanshiObj.SetActive(false);
        Singleton<GameData>.Instance.CurrentSuperFireId = SuperFireId;
        if (Singleton<GameData>.Instance.bullets.ContainsKey(SuperFireId))
        {	
            Singleton<GameData>.Instance.bullets[SuperFireId].cannonState = (int)CannonState.Install;
            Singleton<GameData>.Instance.bullets[SuperFireId].isBuy = 1;
            Singleton<GameData>.Instance.bullets[SuperFireId].redPoint = 0;
            Singleton<GameData>.Instance.ModifyBulletSkin(Singleton<GameData>.Instance.bullets[SuperFireId]);
        }
        else
        {
            Skinrate skin = new Skinrate();
            skin.id = SuperFireId;
            skin.videoCount = 0;
            skin.firstGet = 0;
            skin.isBuy = 1;
            skin.redPoint = 0;
            skin.cannonState = (int)CannonState.Install;
            Singleton<GameData>.Instance.bullets.Add(skin.id, skin);
            Singleton<GameData>.Instance.ModifyBulletSkin(skin);
        }
        Singleton<GameData>.Instance.SaveData();
        gettips.gameObject.SetActive(false);
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.GoldUpdate);
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.ShowTips);
    }
    /// <summary>
    /// Builds "current/required" strings for the level and the diamonds, using "0" for an absent
    /// requirement. For example, Checkpoints 6 with UnlockLevel 10 gives "6/10", and price 0 gives
    /// "0".
    /// </summary>
    public void ShowUnlockTips()
    {
        string progress = UnlockInfo.UnlockLevel != 0 ? 
            string.Format("{0}/{1}", Singleton<GameData>.Instance.Checkpoints, UnlockInfo.UnlockLevel) : "0";
        string diamond = UnlockInfo.UnlockDiamond != 0 ? 
            string.Format("{0}/{1}", Singleton<GameData>.Instance.Money, UnlockInfo.UnlockDiamond) : "0";
        mainMessageBox.ShowTips(progress, diamond);
    }
    /// <summary>
    /// Tells the menu which item is selected and sets the ad and item types, then starts the
    /// rewarded video with Advertisement.CallBackOnAdReward as its reward callback.
    /// </summary>
    void PlayADVideo()
    {
        superFireMenu.SelectBulletSkin(this);
        GameEntry.gameEntry.adType = AdType.AT_Shop;
        Singleton<GameData>.Instance.itemType = ItemType.BulletItem;
        Advertisement.ShowRewardedVideo(Advertisement.CallBackOnAdReward);
    }
}
