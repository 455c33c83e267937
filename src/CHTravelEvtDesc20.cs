/// <summary>
/// Plain data record for an event: numeric ids, a name, an image path and two text fields.
/// </summary>
public class CHTravelEvtDesc20 {
    public int evtId;
    public int group;
    public int beautyId;
    public string evtName;
    public string img_src;
    public string evtExplan;
    public string evtDesc;
}
