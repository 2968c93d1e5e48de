/*
 * Daily reward calendar. Setup wires the claim button and draws each day slot from
 * DailyRewardManager, and the banner ad is hidden while the dialog is shown and restored on
 * walk-out. Claiming closes the dialog, claims through the manager, and then redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
		// The pooled dialog is set up again on each open, so the old listener goes first; one tap
		// claims one day.
		this.ClaimButton.onClick.RemoveAllListeners();
		this.ClaimButton.onClick.AddListener(delegate()
		{
			SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
			DialogManager.Hide();
			Singleton<DailyRewardManager>.I.ClaimReward();
			this.UpdateDailyRewardUI();
		});
		this.UpdateDailyRewardUI();
	}

	public override void WalkIn()
	{
		SingletonMono<AdsManager>.I.HideBanner();
	}

	public override void WalkOut()
	{
		SingletonMono<AdsManager>.I.ShowBanner();
	}

	/// <summary>
	/// The claim button is enabled only when the manager allows a claim. claimedDay serves as a day
	/// index: slots before it show the claimed marker and the slot equal to it is tinted green.
	/// Example: claimedDay 2 marks days 0 and 1 and highlights day 2.
	/// </summary>
	private void UpdateDailyRewardUI()
	{
		this.ClaimButton.interactable = Singleton<DailyRewardManager>.I.CanClaimReward();
		int claimedDay = Singleton<DailyRewardManager>.I.GetClaimedDay();
		for (int i = 0; i < this.DayText.Length; i++)
		{
			this.DayText[i].color = ((i != claimedDay) ? Color.white : Color.green);
			this.ClaimedObj[i].SetActive(i < claimedDay);
			// Reward labels may be missing for some slots, but ClaimedObj and the config records
			// must cover every DayText index.
			if (this.RewardAmountText[i] != null)
			{
				this.RewardAmountText[i].text = Singleton<DailyRewardManager>.I.Config.Record[i].Amount + "x";
			}
		}
	}

	public Button ClaimButton;

	public Text[] DayText;

	public GameObject[] ClaimedObj;

	public Text[] RewardAmountText;
}
