/*
 * Pre-match dialog that, on Next, turns on all three boosts without checking or spending saved
 * booster stock and then starts play; Back only closes it.
 */
using Function;
using UnityEngine.UI;

public class BoosterDialogAfterBuyIAP : BaseDialog
{
	public void OnBack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public override void Setup(DialogParams dialogParams)
	{
	}

	public void OnNext()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		SingletonMono<GameManager>.I.BoostPower = true;
		SingletonMono<GameManager>.I.BoostHp = true;
		SingletonMono<GameManager>.I.BoostKi = true;
		SingletonMono<GameManager>.I.OnPlay();
		DialogManager.Hide();
	}
}
