/// <summary>
/// The numbers are explicit and not in order: 5 is unused and UnlockTech (8) is declared after 51.
/// Keep existing numbers when adding entries.
/// </summary>
public enum GameType
{
    None = 0,
    /// <summary>
    /// 名字布局
    /// </summary>
    LAYOUT = 1,
    /// <summary>
    /// 排行榜
    /// </summary>
    RANK = 2,
    /// <summary>
    /// 重生 数据记录在奖励类
    /// </summary>
    REBIRTH = 3,
    /// <summary>
    /// 三倍奖励
    /// </summary>
    REWARD = 4,

    /// <summary>
    /// 首页测试
    /// </summary>
    Fuel_HomeTest = 6,
    /// <summary>
    /// 解锁科技
    /// </summary>
    UNLOCK_Tech =7,

    /// <summary>
    /// 升级技能界面
    /// </summary>
    UpTech = 50,

    /// <summary>
    /// 迅速升级页面
    /// </summary>
    QuickUpTech = 51,

    /// <summary>
    /// 解锁科技
    /// </summary>
    UnlockTech = 8,
}
