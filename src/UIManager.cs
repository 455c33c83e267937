/*
 * Tracks open forms by asset name. Opening reuses a registered form, or instantiates the
 * ResourceManager object under the UI root, then calls OnInit, calls OnOpen and registers it.
 * Closing calls OnClose, unregisters the form and queues it. The next Update recycles the queue
 * first and then updates every open form. SetRoot must run before any form is created.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager
{
    private readonly Dictionary<string, IUIForm> m_UIForm;
    private Transform uiRoot;
    private readonly LinkedList<IUIForm> m_RecycleQueue;
    public UIManager()
    {
        m_UIForm = new Dictionary<string, IUIForm>();
        m_RecycleQueue = new LinkedList<IUIForm>();
    }

    public void SetRoot(Transform trans)
    {
        uiRoot = trans;
    }


    public void Update(float elapseSeconds, float realElapseSeconds)
    {
        // Forms closed since the last Update are recycled before the update pass, so they get no
        // further OnUpdate.
        while (m_RecycleQueue.Count > 0)
        {
            IUIForm uiForm = m_RecycleQueue.First.Value;
            m_RecycleQueue.RemoveFirst();
            uiForm.OnRecycle();
        }
        // A copy is walked, so an OnUpdate may open or close forms.
        foreach (IUIForm uiForm in new List<IUIForm>(m_UIForm.Values))
        {
            uiForm.OnUpdate(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }

    public void OpenUIForm(string uiFormAssetName, object userData = null)
    {
        if (m_UIForm.ContainsKey(uiFormAssetName))
        {
            m_UIForm[uiFormAssetName].OnOpen(userData);
        }
        else
        {
            InternalOpenUIForm(uiFormAssetName, ResourceManager.GetUIFormObj(uiFormAssetName), userData);
        }
    }

    public void CloseUIForm(string uiFormAssetName, object userData = null)
    {
        if (!m_UIForm.ContainsKey(uiFormAssetName))
        {
            return;
        }
        m_UIForm[uiFormAssetName].OnClose(userData);
        // Recycling waits for the next Update. Because the entry is removed now, reopening the
        // same name creates a new instance.
        m_RecycleQueue.AddLast(m_UIForm[uiFormAssetName]);
        m_UIForm.Remove(uiFormAssetName);
    }

    public void LoadAssetCallbacks(string assetName, object asset, object userData)
    {
        InternalOpenUIForm(assetName, asset, userData);
    }
    /// <summary>
    /// 数据经过处理， 打开窗体
    /// </summary>
    void InternalOpenUIForm(string uiFormAssetName, object uiFormInstance, object userData)
    {
        IUIForm uiForm = CreateUIForm(uiFormInstance, userData);
        uiForm.OnInit(uiFormAssetName, userData);
        uiForm.OnOpen(userData);
        // Registration comes after OnInit and OnOpen; this path runs only when the name is not yet
        // registered.
        m_UIForm.Add(uiFormAssetName, uiForm);
    }

    public IUIForm CreateUIForm(object uiFormInstance, object userData)
    {
        // An instance that is not a GameObject casts to null, which logs an error and returns
        // null.
        GameObject gameObject = Object.Instantiate(uiFormInstance as Object) as GameObject;

        if (gameObject == null)
        {
            Debuger.LogError("UI form instance is invalid.");
            return null;
        }

        Transform transform = gameObject.transform;
        transform.SetParent(uiRoot.transform);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        // Adds UIForm when the instance lacks one.
        return gameObject.GetOrAddComponent<UIForm>();
    }

    public UIFormLogic GetUIByName(string uiName)
    {
        if (m_UIForm.ContainsKey(uiName))
        {
            return m_UIForm[uiName].OnGetUILogic();
        }
        else
            return null;
    }

    public void SetUIRootParent(Transform trans)
    {
        trans.parent = uiRoot;
    }
}
