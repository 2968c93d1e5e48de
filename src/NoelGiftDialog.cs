/*
 * Shows the Noel gift either as claimable or on cooldown, based on NoelGiftManager's remaining
 * time; while on cooldown a coroutine polls each second, updates the countdown text and swaps to
 * the claim button once time runs out. Claiming unlocks the gift fighter through DataManager and
 * refreshes the view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NoelGiftDialog : BaseDialog
{
	public Button OKButton;
	public Button ClaimButton;
	public Text CooldownText;

	public override void Setup(DialogParams dialogParams)
	{
		int remainTime = (int)NoelGiftManager.I.GetRemainTime();
		if (remainTime > 0)
		{
			OKButton.gameObject.SetActive(true);
			ClaimButton.gameObject.SetActive(false);
			CooldownText.gameObject.SetActive(true);
			// The countdown text is first written after the coroutine's first one-second wait.
			StartCoroutine(TimeCountdown());
		}
		else
		{
			OKButton.gameObject.SetActive(false);
			ClaimButton.gameObject.SetActive(true);
			CooldownText.gameObject.SetActive(false);
		}
	}

	IEnumerator TimeCountdown()
	{
		while (true)
		{
			yield return new WaitForSeconds(1.0f);
			int remainTime = (int)NoelGiftManager.I.GetRemainTime();
			if (remainTime <= 0)
			{
				OKButton.gameObject.SetActive(false);
				ClaimButton.gameObject.SetActive(true);
				CooldownText.gameObject.SetActive(false);
				yield break;
			}
			else
			{
				CooldownText.text = "Cooldown: " + GetTimeFromSecond(remainTime);
			}
		}
	}

	/// <summary>
	/// Formats seconds as HH:MM:SS, e.g. 3725 gives 01:02:05; hours aren't wrapped, so 90000 gives
	/// 25:00:00.
	/// </summary>
	string GetTimeFromSecond(int totalSeconds)
	{
		int seconds = totalSeconds % 60;
		int minutes = totalSeconds / 60 % 60;
		int hours = totalSeconds / 3600;
		return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
	}

	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public void OnClaim()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);

		SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.ADS, 0, NoelGiftManager.sNoelGiftFighter);
		ViewManager.RefreshView();
		DialogManager.Hide();
	}
}
