/*
 * Offer dialog for shop pack 9: OK just closes it, while buying closes it first and then hands the
 * purchase to ShopManager.
 */
using Platform.GameData;
using UnityEngine.UI;

public class BuyComboPack2Dialog : BaseDialog
{
	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public void OnBuyIAPPack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
		SingletonMono<ShopManager>.I.BuyAGamePack(this.curPackID);
	}

	private int curPackID = 9;
}
