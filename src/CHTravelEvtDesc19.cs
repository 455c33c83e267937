/*
 * A plain data record whose public fields describe one event entry; it has no behavior.
 */
using UnityEngine;

public class CHTravelEvtDesc19
{
    public int evtId;
    public int group;
    public int beautyId;
    public string evtName;
    public string img_src;
    public string evtExplan;
    public string evtDesc;
}
