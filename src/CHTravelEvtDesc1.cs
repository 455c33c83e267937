/// <summary>
/// 旅行事件描述
/// </summary>
public class CHTravelEvtDesc1
{
    /// <summary>
    /// 事件编号
    /// </summary>
    public int evtId;

    /// <summary>
    /// 事件对应的配置值
    /// </summary>
    public int group;
    /// <summary>
    /// 事件对应的美女编号
    /// </summary>
    public int beautyId;

    /// <summary>
    /// 事件配置表名称
    /// </summary>
    public string evtName;
    /// <summary>
    /// 旅行背景图片地址
    /// </summary>
    public string img_src;
    /// <summary>
    /// 事件描述
    /// </summary>
    public string evtExplan;
    /// <summary>
    /// 事件效果描述
    /// </summary>
    public string evtDesc;
}
