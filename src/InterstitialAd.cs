/*
 * Wraps interstitial ads: ShowInterstitialAd asks Advertisement for one, and the OnAd methods log
 * analytics and raise game events. OnAdShowed and OnAdClosed send the opened and closed events
 * through GameEntry's gameEvent, and OnAdClosed also picks a custom event from the current adType
 * and, for shop ads, from GameData's itemType.
 */
using UnityEngine;

// 插页式广告展示
public class InterstitialAd : Singleton<InterstitialAd>{

	public void LoadInterstitialAd()
	{
		Debuger.Log("加载插屏广告");
		Advertisement.LoadInterstitialAd();
	}
    public void ShowInterstitialAd()
    {
        if (Advertisement.isInterstitialReady())
        {
            Advertisement.ShowTableScreen();
            // Readiness is logged after the show request and only when ready, so this method never
            // records a false result.
            TalkingData.LogAdvReady(GameEntry.gameEntry.adType.ToString(), ADVType.INTERSTITIAL, true);
        }         
    }

    /// <summary>
    /// 插屏视频展示成功
    /// </summary>
    public void OnAdShowed()
    {
        TalkingData.LogAdvContentShow(GameEntry.gameEntry.adType.ToString(), ADVType.INTERSTITIAL);

        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.onInterstialVideoAdOpenedEvent);
    }

    /// <summary>
    /// 插屏视频被点击
    /// </summary>
    public void OnAdClicked()
    {
        TalkingData.LogAdvContentClick(GameEntry.gameEntry.adType.ToString(),ADVType.INTERSTITIAL);

        // Click counts use the same custom event as the rewarded video click in RewardAd.
        TalkingData.LogCustomEvent("2004", "视频按钮点击次数", "1");
    }
    /// <summary>
    /// 插屏视频被关闭
    /// </summary>
    public void OnAdClosed()
    {
        TalkingData.LogAdvClose(GameEntry.gameEntry.adType.ToString(), ADVType.INTERSTITIAL);
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.onInterstialVideoAdClosedEvent);

        TalkingData.LogCustomEvent("3005", "视频播放完毕次数", "1");

        // Only the first matching adType logs an extra event; any other adType value logs only the
        // generic event above.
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
            // BulletItem and any other item type log nothing extra.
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
        else if (GameEntry.gameEntry.adType == AdType.AT_PlanA)
        {
            TalkingData.LogCustomEvent("24002", "插屏视频方案1使用次数", "1");
        }
        else if (GameEntry.gameEntry.adType == AdType.AT_PlanB)
        {
            TalkingData.LogCustomEvent("24004", "插屏视频方案2使用次数", "1");
            // The plan-two branch also resets GameData's playTime to 0, the only GameData field
            // this method writes.
            GameData.Instance.playTime = 0;
        }
    }

}
