/*
 * Grants 15 zeni every time the dialog is set up, whether or not the player taps OK, which only
 * closes it.
 */
using Platform.GameData;

public class DailyLoginDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
		SingletonMono<DataManager>.I.AddZeni(15);
	}

	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}
}
