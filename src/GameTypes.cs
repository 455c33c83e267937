/// 超级火力类型
public enum SuperFireType
{
    /// <summary>
    /// The explicit 0 start makes Hole equal 3.
    /// </summary>
    HuoJianBullet = 0,
    BigBullet,
    ManyBullets,
    Hole,
}

/// 解锁方式
public enum UnlockType
{
    /// <summary>
    /// Unlocked is 0, the default for an unset field.
    /// </summary>
    Unlocked = 0,
    Level,
    Diamond,
    LevelAndDiamond,
    LevelDiamondAndAd,
    Ad,
}

/// 视频类型
public enum VideoType
{
    None = 0,
    Extra,
    OneceMore,
}

public enum game_type
{
    GT_1 = 0,
    GT_2,
}
