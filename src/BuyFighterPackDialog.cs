/*
 * Offer dialog for the pack whose index is held in PackIndex; buying closes the dialog first, then
 * asks ShopManager to buy that pack, and OK only closes it.
 */
using UnityEngine.UI;

public class BuyFighterPackDialog : BaseDialog
{
	public override void WalkIn()
	{
		base.WalkIn();
	}

	public void OnBuyIAPPack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
		SingletonMono<ShopManager>.I.BuyAGamePack(this.PackIndex);
	}

	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public override void Setup(DialogParams dialogParams)
	{
	}

	public int PackIndex;
}
