using UnityEngine;
/// <summary>
/// UI接口
/// </summary>
public interface IUIForm
{
    //界面打开
    void OnOpen(object userData);
    //界面初始化
    void OnInit(string uiFormAssetName, object userData);
    //界面关闭
    void OnClose(object userData);
    //界面更新
    void OnUpdate(float elapseSeconds, float realElapseSeconds);
    //界面回收
    void OnRecycle();
    UIFormLogic OnGetUILogic();
}
