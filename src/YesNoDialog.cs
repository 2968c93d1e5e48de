/*
 * Yes/No confirmation: Setup takes the message and two optional callbacks from YesNoDialogParams,
 * and each button plays a click, hides the dialog, then runs its callback if one was given.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class YesNoDialog : BaseDialog
{
    public Text msg;
    Action OnYesOption;
    Action OnNoOption;

    public override void Setup(DialogParams dialogParams)
    {
        // Needs YesNoDialogParams; other types make param null.
        YesNoDialogParams param = dialogParams as YesNoDialogParams;
        msg.text = param.msg;
        OnYesOption = param.OnYesOption;
        OnNoOption = param.OnNoOption;
    }

    public void OnNo()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
        if (OnNoOption != null)
            OnNoOption();
    }

    public void OnYes()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
        if (OnYesOption != null)
            OnYesOption();
    }
}
