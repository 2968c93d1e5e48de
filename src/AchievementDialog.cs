/*
 * Shows progress toward a goal of 30 watched ads as a count label and fill bar, read from save
 * data, and closes with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDialog : BaseDialog
{
    public Text CurrentAdsWatched;
    public Image ProgressBar;

    public override void Setup(DialogParams dialogParams)
    {
        var currentSet = SingletonMono<DataManager>.I.saveData.totalAdsWatched;
        // Clamping keeps the label at most 30/30 and fillAmount at most 1; 45 ads shows 30/30 and
        // a full bar.
        if (currentSet > 30)
        {
            currentSet = 30;
        }
        CurrentAdsWatched.text = string.Format("{0}/30", currentSet);
        ProgressBar.fillAmount = (float)currentSet / 30;
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }
}
