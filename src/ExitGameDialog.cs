/*
 * Confirmation dialog: OK quits the application; Cancel plays a click and closes.
 */
using UnityEngine;

public class ExitGameDialog : BaseDialog
{
	public void OnOK()
	{
		Application.Quit();
	}

	public void OnCancel()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}
}
