/*
 * Shows a received zeni amount as "x<amount>" read from BuyZeniDialogParams and closes on OK; with
 * any other params type, Setup throws.
 */
using Platform.GameData;
using UnityEngine;
using UnityEngine.UI;

public class BuyZeniDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
		this.LBL_ZENI.text = string.Format("x{0}", (dialogParams as BuyZeniDialogParams).zeni);
	}

	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public Text LBL_ZENI;
}
