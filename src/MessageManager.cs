/*
 * Shows the shared MessageFrom box. It reuses the form if it is already open, or opens it by name,
 * and if the lookup succeeds it passes both callbacks and the message arguments to it.
 */
using UnityEngine;

/// <summary>
/// Description:信息管理
/// </summary>
public class MessageManager : Singleton<MessageManager>
{
    public void ShowMessageBox(MessageBoxCallback boxOk, MessageBoxCallback boxCancel, params object[] args)
    {
        MessageFrom form = GameEntry.uIManager.GetUIByName("MessageFrom") as MessageFrom;
        if (form == null)
        {
            GameEntry.uIManager.OpenUIForm("MessageFrom");
            form = GameEntry.uIManager.GetUIByName("MessageFrom") as MessageFrom;
        }
        if (form != null)
        {
            form.InitStyle(boxOk, boxCancel, args);
        }
    }
}
