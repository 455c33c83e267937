/// <summary>
/// 旅行事件4描述
/// </summary>
public class CHTravelEvtDesc4
{

    /// <summary>
    /// Same seven fields as the other travel event records; no logic, and strings default to null.
    /// </summary>
    public int evtId;
    public int group;
    public int beautyId;
    public string evtName;
    public string img_src;
    public string evtExplan;
    public string evtDesc;
}
