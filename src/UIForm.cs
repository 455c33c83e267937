/*
 * Sits on each instantiated form and forwards UIManager's IUIForm lifecycle calls to the
 * UIFormLogic on the same GameObject. That logic is found once in OnInit.
 */
using UnityEngine;

public class UIForm : MonoBehaviour, IUIForm
{
    private string m_UIFormAssetName;
    private UIFormLogic m_UIFormLogic;
    public void OnOpen(object userData)
    {
        // Only OnOpen tolerates a missing logic; the other forwards need OnInit to have found one.
        if(m_UIFormLogic!=null)
            m_UIFormLogic.OnOpen(userData);
    }
    public void OnClose(object userData)
    {
        m_UIFormLogic.OnClose(userData);
    }
    public void OnInit(string uiFormAssetName, object userData)
    {
        m_UIFormAssetName = uiFormAssetName;
        m_UIFormLogic = GetComponent<UIFormLogic>();
        if (m_UIFormLogic == null)
        {
            Debuger.LogError("UI form '{0}' can not get UI form logic.", uiFormAssetName);
            return;
        }

        m_UIFormLogic.OnInit(userData);
    }
    public void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        m_UIFormLogic.OnUpdate(elapseSeconds, realElapseSeconds);
    }

    public void OnRecycle()
    {
        m_UIFormLogic.OnRecycle();
    }

    public UIFormLogic OnGetUILogic()
    {
        return m_UIFormLogic;
    }
}
