/*
 * Pairs banner calls into Advertisement with logging through TalkingData, tagging each record with
 * the current GameEntry adType as a string and the BANNER type. ShowBannerAd logs an open attempt,
 * then logs whether a banner is ready and shows it only when it is; HideBanner logs the close
 * before hiding.
 */
using UnityEngine;
//Banner 广告
public class BannerAd : Singleton<BannerAd>{
 
    /// <summary>
    /// 加载Banner 
    /// </summary>
    public void LoadBannerAd()
    {
        Advertisement.LoadBannerAd();
    }

    /// <summary>
    /// 展示Banner 广告
    /// </summary>
    public void ShowBannerAd()
    {
        TalkingData.LogAdvOpen(GameEntry.gameEntry.adType.ToString(), ADVType.BANNER);
        // The ready flag logged in each branch mirrors this check, so each show attempt records
        // exactly one ready result.
        if (Advertisement.IsBannerAdReady())
        {
            TalkingData.LogAdvReady(GameEntry.gameEntry.adType.ToString(), ADVType.BANNER,true);
            Advertisement.ShowBannerAd();
        }
        else
        {
            TalkingData.LogAdvReady(GameEntry.gameEntry.adType.ToString(), ADVType.BANNER,false);
        }
    }

    /// <summary>
    /// Banner 被生成（展示）会回调该方法
    /// </summary>
    public void OnAdImpressed()
    {
        TalkingData.LogAdvContentShow(GameEntry.gameEntry.adType.ToString(), ADVType.BANNER);
    }

    /// <summary>
    /// Banner 被用户点击
    /// </summary>
    public void OnAdClicked()
    {
        TalkingData.LogAdvContentClick(GameEntry.gameEntry.adType.ToString(), ADVType.BANNER);
    }

    /// <summary>
    /// 隐藏Banner
    /// </summary>
    public void HideBanner()
    {
        TalkingData.LogAdvClose(GameEntry.gameEntry.adType.ToString(), ADVType.BANNER);
        Debug.Log("Hide Banner AD");
        Advertisement.HideBannerAd();
    }

}
