/*
 * Promotes a separate premium app: OK closes, and the buy button closes, then opens the store page
 * for AppPackageName.
 */
using UnityEngine;

public class PremiumVersionDialog : BaseDialog
{
    public string AppPackageName;

    public override void Setup(DialogParams dialogParams)
    {
    }

    public void OnOK()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }

    public void OnBuyIAPPack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
        // Uses the market URI scheme, built from the serialized AppPackageName field.
        Application.OpenURL(string.Format("market://details?id={0}", AppPackageName));
    }

    public override void WalkIn()
    {
        base.WalkIn();
    }
}
