/*
 * Offers a single IAP pack: buying closes the dialog and asks ShopManager for the pack at
 * PackIndex, while OK just closes.
 */
using UnityEngine;
using System;

public class NoelPackDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams) { }
	/// <summary>
	/// Settable in the Inspector; passed unchanged to BuyAGamePack.
	/// </summary>
	public Int32 PackIndex = 18;

    public void OnBuyIAPPack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();

        SingletonMono<ShopManager>.I.BuyAGamePack(PackIndex);
    }

    public void OnOK()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }

    public override void WalkIn()
    {
        base.WalkIn();
    }
}
