/*
 * Shows one message with an OK button whose optional callback runs before the dialog hides.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MessageDialog : BaseDialog
{
    public Text msg;

    public Action OnButtonOK;
    public override void Setup(DialogParams dialogParams)
    {
        // dialogParams must be a MessageDialogParams; any other type makes param null and the next
        // line throws.
        MessageDialogParams param = dialogParams as MessageDialogParams;
        msg.text = param.msg;
        OnButtonOK = param.OnButtonOK;
    }
    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        if (OnButtonOK != null)
            OnButtonOK();
        DialogManager.Hide();
    }
}
