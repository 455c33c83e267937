/// <summary>
/// sceneSkin
/// </summary>
[System.Serializable]
public class sceneSkin
{
    /// <summary>
    /// id
    /// </summary>
	public int id;
    /// <summary>
    /// 场景名称
    /// </summary>
	public string sceneName;
    /// <summary>
    /// 图标
    /// </summary>
	public string sceneIconName;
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
