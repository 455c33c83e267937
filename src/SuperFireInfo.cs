/// <summary>
/// 特殊子弹信息
/// </summary>
public class SuperFireInfo
{
    /// <summary>
    ///ID
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///子弹名字
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    ///子弹缩略图
    /// </summary>
    public string Icon { get; set; }

    /// <summary>
    /// 解锁方式
    /// </summary>
    public UnlockType UnlockType { get; set; }

    /// <summary>
    /// 解锁需求等级
    /// </summary>
    public int UnlockLevel { get; set; }

    /// <summary>
    /// 解锁需要钻石
    /// </summary>
    public int UnlockDiamond { get; set; }

    /// <summary>
    /// 视频解锁需要看的视频次数
    /// </summary>
    public int UnlockAd { get; set; }

    /// <summary>
    /// Config entry for a special bullet; UnlockAd is the total ad views needed and is compared
    /// with the views left in bulletVideoDic.
    /// </summary>
    public SuperFireType SuperFireType { get; set; }
}
