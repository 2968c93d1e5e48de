/*
 * Time-limited offer for shop pack 6 that stays valid for 86400 seconds (24 hours) after the saved
 * starterPackTime. WalkIn closes the dialog once that window has passed. Otherwise, while the
 * dialog object is active, it starts a once-a-second countdown coroutine that closes the dialog
 * itself when the remaining time goes negative.
 */
using System.Collections;
using Platform.GameData;
using UnityEngine;
using UnityEngine.UI;

public class BuyStarterPackDialog : BaseDialog
{
	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public override void Setup(DialogParams dialogParams)
	{
	}

	/// <summary>
	/// Follows the same loop as the 48-hour offer, but runs over 86400 seconds and hides the whole
	/// dialog at expiry rather than only the label.
	/// </summary>
	private IEnumerator CUpdateTextLimit()
	{
		double second = 0.0;
		for (;;)
		{
			if (second < 0.0)
			{
				break;
			}
			second = 86400.0 - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds;
			this.LBL_LIMIT.text = "Limit times: " + this.GetStringFromTime((int)second);
			yield return new WaitForSeconds(1f);
		}
		yield return null;
		DialogManager.Hide();
		yield break;
	}

	public override void WalkIn()
	{
		base.WalkIn();
		double totalSeconds = (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds;
		if (totalSeconds >= 86400.0)
		{
			DialogManager.Hide();
		}
		else if (base.gameObject.activeSelf)
		{
			this.LBL_LIMIT.gameObject.SetActive(true);
			base.StartCoroutine(this.CUpdateTextLimit());
		}
		this.LBL_LIMIT.gameObject.SetActive(false);
	}

	/// <summary>
	/// Example: 3725 seconds gives 01:02:05.
	/// </summary>
	private string GetStringFromTime(int inputTime)
	{
		int num = inputTime % 60;
		int num2 = inputTime / 60 % 60;
		int num3 = inputTime / 3600;
		return string.Format("{0:D2}:{1:D2}:{2:D2}", num3, num2, num);
	}

	public void OnBuyIAPPack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
		SingletonMono<ShopManager>.I.BuyAGamePack(this.curPackID);
	}

	public Text LBL_LIMIT;

	private int curPackID = 6;
}
