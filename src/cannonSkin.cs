/// <summary>
/// cannonSkin
/// </summary>
[System.Serializable]
public class cannonSkin
{
    /// <summary>
    /// id
    /// </summary>
	public int id;
    /// <summary>
    /// 炮口索引
    /// </summary>
	public int paoIndex;
    /// <summary>
    /// 炮台名称
    /// </summary>
	public string cannonName;
    /// <summary>
    /// 图标
    /// </summary>
	public string cannonIconName;
    /// <summary>
    /// 积分
    /// </summary>
	public int mPoint;
    /// <summary>
    /// 金币
    /// </summary>
	public int mMoney;
    /// <summary>
    /// 广告解锁
    /// </summary>
	public int mAdcout;
 }
