using UnityEngine;

/// <summary>
/// String keys naming why a video ad is shown. They are plain static fields, neither const nor
/// readonly, so any code can reassign them. Callers compare by value, so changing a string changes
/// every place that uses it.
/// </summary>
public class VideoAdType
{
    /// <summary>
    /// 签到3倍奖励
    /// </summary>
    public static string Sign = "sign";

    /// <summary>
    /// 免费领取钻石
    /// </summary>
    public static string FreeDiamond = "freediamond";

    /// <summary>
    /// 海怪进入奖励
    /// </summary>
    public static string GetReward = "getreward";

    /// <summary>
    /// 3倍领取阳光
    /// </summary>
    public static string TreeBonus = "treebonus";

    /// <summary>
    /// 3倍在线奖励
    /// </summary>
    public static string OnlineBonus = "onlinebonus";

    /// <summary>
    /// 看视频随机领取道具
    /// </summary>
    public static string GetPorp = "getprop";

    /// <summary>
    /// 成就领取奖励
    /// </summary>
    public static string Achievement = "achievement";

    /// <summary>
    /// 免费领取皮肤
    /// </summary>
    public static string Skin = "skin";

    /// <summary>
    /// 去掉广告
    /// </summary>
    public static string NoAd = "noad";

    /// <summary>
    /// 福袋
    /// </summary>
    public static string Sequin = "sequin";

    /// <summary>
    /// 烟花
    /// </summary>
    public static string Fireworks = "fireworks";

    /// <summary>
    /// 礼包
    /// </summary>
    public static string ThreeGift = "threegift";

    /// <summary>
    /// 超级炮弹
    /// </summary>
    public static string Foam = "foam";


}
