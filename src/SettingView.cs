/*
 * Shows and flips the sound, music and vibration flags held on DataManager. Each flag appears as
 * an ON or OFF label whose parent image is green when on and black when off. Setup draws all three
 * rows from the current flags, and each toggle handler flips one flag and redraws only its own
 * row. The other handlers open the gift code or help dialog, an external page or the credits view,
 * or return to the menu behind the loading overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingView : View
{
    public Text LBL_SOUND;
    public Text LBL_MUSIC;
    public Text LBL_VIBRATE;

    public override void Setup(ViewParams viewParams)
    {
        if (DataManager.I.isSoundOn)
        {
            LBL_SOUND.text="ON";
        }
        else {
            LBL_SOUND.text = "OFF";
        }

        if (DataManager.I.isMusicOn)
        {
            LBL_MUSIC.text="ON";
        }
        else {
            LBL_MUSIC.text = "OFF";
        }

        if (DataManager.I.isVibrateOn)
        {
            LBL_VIBRATE.text="ON";
        }
        else {
            LBL_VIBRATE.text = "OFF";
        }

        // The background colour is picked by comparing the label text, so it must come after the
        // text is set; green is red 17, green 171, blue 42, each out of 255.
        LBL_SOUND.transform.parent.GetComponent<Image>().color = LBL_SOUND.text == "ON" ? new Color(17f / 255f, 171f / 255f, 42f / 255f) : Color.black;
        LBL_MUSIC.transform.parent.GetComponent<Image>().color = LBL_MUSIC.text == "ON" ? new Color(17f / 255f, 171f / 255f, 42f / 255f) : Color.black;
        LBL_VIBRATE.transform.parent.GetComponent<Image>().color = LBL_VIBRATE.text == "ON" ? new Color(17f / 255f, 171f / 255f, 42f / 255f) : Color.black;
    }

    public override void WalkedIn()
    {
        GlobalGUI.I.loadUIView.EndLoadView();
    }

    public void OnSoundChange()
    {
        // The flag is flipped before the click sound plays, while the music and vibration handlers
        // play the sound first.
        DataManager.I.isSoundOn = !DataManager.I.isSoundOn;
        if (DataManager.I.isSoundOn)
        {
            LBL_SOUND.text="ON";
        }
        else {
            LBL_SOUND.text = "OFF";
        }
        LBL_SOUND.transform.parent.GetComponent<Image>().color = LBL_SOUND.text == "ON" ? new Color(17f / 255f, 171f / 255f, 42f / 255f) : Color.black;
        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);
    }

    public void OnMusicChange()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);
        // Only DataManager's flag changes here; the label and colour are then redrawn from it.
        DataManager.I.isMusicOn = !DataManager.I.isMusicOn;
        if (DataManager.I.isMusicOn)
        {
            LBL_MUSIC.text="ON";
        }
        else {
            LBL_MUSIC.text = "OFF";
        }
        LBL_MUSIC.transform.parent.GetComponent<Image>().color = LBL_MUSIC.text == "ON" ? new Color(17f / 255f, 171f / 255f, 42f / 255f) : Color.black;
    }

    public void OnVibrateChange()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);
        DataManager.I.isVibrateOn = !DataManager.I.isVibrateOn;
        if (DataManager.I.isVibrateOn)
        {
            LBL_VIBRATE.text="ON";
        }
        else {
            LBL_VIBRATE.text = "OFF";
        }
        LBL_VIBRATE.transform.parent.GetComponent<Image>().color = LBL_VIBRATE.text == "ON" ? new Color(17f / 255f, 171f / 255f, 42f / 255f) : Color.black;
    }

    public void OnClose()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.BACK);
        GlobalGUI.I.loadUIView.StartoadView(delegate
        {
            ViewManager.BackEmptyWithView(ViewIndex.MenuView);
        });
    }

    public void OnFB()
    {
        // Opens the page through Unity's URL handler.
        Application.OpenURL("https://www.facebook.com/example-page");
    }

    public void OnGiftCode()
    {
      // Opens the dialog without a click sound, as does OnControl.
      DialogManager.Show(DialogIndex.GiftCodeDialog);

    }

    public void OnControl()
    {
        DialogManager.Show(DialogIndex.HelpDialog);


    }

    public void OnCredit()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);
        // The switch to the credits view waits for the loading overlay.
        GlobalGUI.I.loadUIView.StartoadView(delegate
        {
            ViewManager.SwitchView(ViewIndex.CreditView);
        });

    }
}
