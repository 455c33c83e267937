/// <summary>
/// UnlockingCondition
/// </summary>
[System.Serializable]
public class UnlockingCondition
{
    /// <summary>
    /// 解锁类型
    /// </summary>
	public int mType;
    /// <summary>
    /// 数量
    /// </summary>
	public int mNum;
 }
