/*
 * Offer dialog for shop pack 11: OK closes it, while buying closes it first and then hands the
 * purchase to ShopManager.
 */
using UnityEngine.UI;

public class BuyPoorComboPack2Dialog : BaseDialog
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

	private int curPackID = 11;
}
