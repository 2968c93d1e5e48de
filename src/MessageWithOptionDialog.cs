/*
 * Two-button message dialog: Setup copies text and callbacks from MessageWithOptionDialogParams
 * and wires the option button; each button plays a click, hides the dialog, then runs its callback
 * if one is set.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class MessageWithOptionDialog : BaseDialog
{
    public Text msg;
    public Text optionText;
    public Text okText;
    public Text adsText;
    public Button optionButton;
    Action OnOptionButton;
    Action OnBackButton;

    public override void Setup(DialogParams dialogParams)
    {
        MessageWithOptionDialogParams param = dialogParams as MessageWithOptionDialogParams;
        msg.text = param.msg;
        OnOptionButton = param.OnOptionButton;
        OnBackButton = param.OnBackButton;
        // Clears listeners added by an earlier Setup, so one click doesn't also fire callbacks
        // from past uses.
        optionButton.onClick.RemoveAllListeners();
        optionButton.onClick.AddListener(()=> 
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            DialogManager.Hide();
            if (OnOptionButton != null)
                OnOptionButton();
        });
        optionText.text = param.option;

        // Without a default option the OK label keeps its current text.
        if (!string.IsNullOrEmpty(param.defaultOption))
            okText.text = param.defaultOption;

        optionButton.image.color = new Color(0.2f, 1f, 0.0f, 1f);
        // The ads label shows only when isWatchAds is true.
        adsText.gameObject.SetActive(param.isWatchAds);
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
        if (OnBackButton != null)
            OnBackButton();
    }
}
