/*
 * Field-only record of three integer ids and four strings, with no behavior.
 */
using System;

public class CHTravelEvtDesc22  {

    public int evtId;
    public int group;
    public int beautyId;
    public String evtName;
    public String img_src;
    public String evtExplan;
    public String evtDesc;
}
