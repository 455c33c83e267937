/// <summary>
/// bulletConsumption
/// </summary>
[System.Serializable]
public class bulletConsumption
{
    /// <summary>
    /// id
    /// </summary>
	public int id;
    /// <summary>
    /// 关卡名称
    /// </summary>
	public string levelName;
    /// <summary>
    /// 数量
    /// </summary>
	public int mNum;
 }
