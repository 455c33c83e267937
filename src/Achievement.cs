/// <summary>
/// Unity serializes these public fields by name, so renaming one loses stored values.
/// </summary>
[System.Serializable]
public class achievement
{
    /// <summary>
    /// id
    /// </summary>
	public int id;
    /// <summary>
    /// 解锁数量
    /// </summary>
	public int mNum;
    /// <summary>
    /// 字符
    /// </summary>
	public string evaluate;
    /// <summary>
    /// 奖励数量
    /// </summary>
	public int mRewardNum;
    /// <summary>
    /// logo图标名称
    /// </summary>
	public string evaluateIcon;
 }
