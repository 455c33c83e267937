/*
 * A modal message box: InitStyle stores the OK and Cancel callbacks and shows the first argument
 * as its text. Each button runs its callback, if one is set, and then closes the form named
 * MessageFrom.
 */
using UnityEngine;

public class MessageFrom : UIFormLogic
{
    public MessageBoxCallback callOK;
    public MessageBoxCallback callCancel;
    public UILabel uILabel;

    public override void InitStyle(MessageBoxCallback ok, MessageBoxCallback cancel, params object[] args)
    {
        callOK = ok;
        callCancel = cancel;
        // Requires args to hold at least one element that is not null.
        uILabel.text = args[0].ToString();
    }

    public void OnStyleClick_OK()
    {
        if (callOK != null)
        {
            callOK();
        }
        GameEntry.uIManager.CloseUIForm("MessageFrom");
    }

    public void OnClick_Cancel()
    {
        if (callCancel != null)
        {
            callCancel();
        }
        GameEntry.uIManager.CloseUIForm("MessageFrom");
    }
}
