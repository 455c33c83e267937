/*
 * Handles rewarded video ads: load and show go to Advertisement, and the OnAd methods log to
 * MachbirdLog and TalkingData and raise game events. OnAdReward sets mRewarded and sends the
 * rewarded event; OnAdClosed sends the closed event only while mRewarded is false, so the flag
 * decides which of the two events ends a viewing.
 */
using UnityEngine;
//激院广告
public class RewardAd : Singleton<RewardAd>{

    /// <summary>
    /// 激励视频加载
    /// </summary>
    public void LoadRewardAd()
    {
        Advertisement.LoadRewardAd();
    }

    /// <summary>
    /// 激励视屏展示
    /// </summary>
    public void ShowRewardAd()
    {
        Advertisement.ShowRewardedVideo();
    }

    /// <summary>
    /// Set to true by OnAdReward; nothing in this class sets it back to false, so after one reward
    /// OnAdClosed stops sending the closed event unless other code clears the flag.
    /// </summary>
    public bool mRewarded = false;

    /// <summary>
    /// 激励视频展示成功   
    /// </summary>
    public void OnAdShowed()
    {
        TalkingData.LogCustomEvent("3001","收益展示次数", "1");
        Singleton<MachbirdLog>.Instance.LogAdvContentShow(GameEntry.gameEntry.adType.ToString(), ADVType.REWARD);
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.onRewardedVideoAdOpenedEvent);
    }

    /// <summary>
    /// 激励视频被点击  
    /// </summary>
    public void OnAdClicked()
    {
        Singleton<MachbirdLog>.Instance.LogAdvContentClick(GameEntry.gameEntry.adType.ToString(), ADVType.REWARD);
        TalkingData.LogCustomEvent("2004", "视频按钮点击次数", "1");
    }

    /// <summary>
    /// 激励视频被关闭 
    /// </summary>
    public void OnAdClosed()
    {
        Singleton<MachbirdLog>.Instance.LogAdvClose(GameEntry.gameEntry.adType.ToString(), ADVType.REWARD);

        // If OnAdReward already ran, the closed event is skipped; if it has not, as when the ad is
        // closed before any reward, the closed event is sent.
        if (!mRewarded)
        {
            GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.onRewardedVideoAdClosedEvent);
        }


    }

    /// <summary>
    /// 激励视频获取奖励成功 
    /// </summary>
    public void OnAdReward()
    {
        mRewarded = true;

        Singleton<MachbirdLog>.Instance.LogAdvRewarded(GameEntry.gameEntry.adType.ToString());

        TalkingData.LogCustomEvent("3005", "视频播放完毕次数", "1");

        if (GameEntry.gameEntry.adType == AdType.AT_Extra)
        {
            TalkingData.LogCustomEvent("21003", "玩家点击（revive），播放视频的次数", "1");
        }
        else if (GameEntry.gameEntry.adType == AdType.AT_Again)
        {
            TalkingData.LogCustomEvent("21002", "玩家再来1次后，播放视频的次数", "1");
        }
        else if (GameEntry.gameEntry.adType == AdType.AT_Clearance)
        {
            TalkingData.LogCustomEvent("21006", "在操作界面，返回主界面的视频播放次数", "1");
        }
        else if (GameEntry.gameEntry.adType == AdType.AT_NextLV)
        {
            TalkingData.LogCustomEvent("21001", "玩家通关后，播放视频的次数", "1");
        }
        else if (GameEntry.gameEntry.adType == AdType.AT_Shop)
        {
            if (GameData.Instance.itemType == ItemType.SkinItem)
            {
                TalkingData.LogCustomEvent("21004", "大炮皮肤购买的视频播放次数", "1");
                
            }
            else if (GameData.Instance.itemType == ItemType.SceneItem)
            {
                TalkingData.LogCustomEvent("21005", "场景皮肤购买的视频播放次数", "1");
            }
            else if (GameData.Instance.itemType == ItemType.BulletItem)
            {

            }
        }
        else if (GameEntry.gameEntry.adType == AdType.AT_HardLV)
        {
            TalkingData.LogCustomEvent("23002", "操作界面，玩家点击购买额外球的广告出现次数", "1");
        }


        // Sent for every adType after the logging, including values the chain above does not
        // match.
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.onRewardedVideoAdRewardedEvent);


    }

}
