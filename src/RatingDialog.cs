/*
 * Asks the player to rate the game: Yes tracks a RATING event, stores a fixed ratingCounter value
 * and opens the store page; No only closes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class RatingDialog : BaseDialog
{
    public Text msg;
    Action OnYesOption;
    Action OnNoOption;

    public void OnYes()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
        SingletonMono<TrackingManager>.I.TrackEvent("RATING");
        SingletonMono<DataManager>.I.saveData.ratingCounter = 12;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stickfighter");
    }

    /// <summary>
    /// Setup ignores dialogParams, so the message text is not set here.
    /// </summary>
    public override void Setup(DialogParams dialogParams)
    {
    }

    public void OnNo()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }
}
