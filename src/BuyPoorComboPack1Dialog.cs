/*
 * Time-limited offer for shop pack 10 that stays open for 172800 seconds (48 hours) after the
 * saved starterPackTime. WalkIn closes the dialog once that window has passed. Otherwise it starts
 * a coroutine that rewrites the countdown label once a second until the remaining time goes
 * negative, and then hides the label.
 */
using System.Collections;
using Platform.GameData;
using UnityEngine;
using UnityEngine.UI;

public class BuyPoorComboPack1Dialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
	}

	public override void WalkIn()
	{
		base.WalkIn();
		double totalSeconds = (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds;
		// Example: 50 hours after starterPackTime the dialog is hidden at once and no countdown
		// starts.
		if (totalSeconds >= 172800.0)
		{
			DialogManager.Hide();
			this.LBL_LIMIT.gameObject.SetActive(false);
			return;
		}
		this.LBL_LIMIT.gameObject.SetActive(true);
		base.StartCoroutine(this.CUpdateTextLimit());
	}

	/// <summary>
	/// Each pass tests the value from the previous pass, so the label is written once more after
	/// time runs out; the loop then ends and the label is hidden.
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
			second = 172800.0 - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds;
			this.LBL_LIMIT.text = "Limit time: " + this.GetStringFromTime((int)second);
			yield return new WaitForSeconds(1f);
		}
		yield return null;
		this.LBL_LIMIT.gameObject.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Splits whole seconds into hours, minutes and seconds, with hours not wrapped at 24; for
	/// example, 90061 gives 25:01:01.
	/// </summary>
	private string GetStringFromTime(int inputTime)
	{
		int num = inputTime % 60;
		int num2 = inputTime / 60 % 60;
		int num3 = inputTime / 3600;
		return string.Format("{0:D2}:{1:D2}:{2:D2}", num3, num2, num);
	}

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

	public Text LBL_LIMIT;

	private int curPackID = 10;
}
