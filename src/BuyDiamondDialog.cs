/*
 * Shows a received diamond amount as "x<amount>" and closes on OK.
 */
using Platform.GameData;
using UnityEngine;
using UnityEngine.UI;

public class BuyDiamondDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
		// The params must be BuyDiamondDialogParams; with any other type the as-cast yields null
		// and reading diamond throws.
		this.LBL_DIAMOND.text = string.Format("x{0}", (dialogParams as BuyDiamondDialogParams).diamond);
	}

	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public Text LBL_DIAMOND;
}
