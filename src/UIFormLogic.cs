/*
 * Base behaviour for form logic that subclasses override. By default, opening and closing toggle
 * the GameObject's active state, recycling destroys it, and the init, update and InitStyle hooks
 * do nothing.
 */
using UnityEngine;

public class UIFormLogic : MonoBehaviour
{
    public UIForm UIForm
    {
        get
        {
            // Looks up the component on each access.
            return GetComponent<UIForm>();
        }
    }
    protected internal virtual void OnOpen(object userData)
    {
        gameObject.SetActive(true);
    }
    protected internal virtual void OnClose(object userData)
    {
        gameObject.SetActive(false);
    }
    protected internal virtual void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
    }

    protected internal virtual void OnInit(object userData)
    {
    }
    protected internal virtual void OnRecycle()
    {
        Destroy(gameObject);
    }

    public virtual void InitStyle(MessageBoxCallback ok, MessageBoxCallback cancel, params object[] args)
    {

    }
}
