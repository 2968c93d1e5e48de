/*
 * Closes the credits screen behind the loading overlay: OnClose plays the back sound and starts
 * the overlay with a callback that returns to the previous view, and WalkedIn dismisses the
 * overlay once this view is shown.
 */
using Framework.EventSystems;
using System;

public class CreditView : View
{
    private static Action switchPreviousAction;

    public void OnClose()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        if (switchPreviousAction == null)
        {
            // The delegate is built once and kept in the static field, so later closes reuse it.
            switchPreviousAction = new Action(SwitchToPrevious);
        }
        GlobalGUI.I.loadUIView.StartoadView(switchPreviousAction);
    }

    public override void WalkedIn()
    {
        GlobalGUI.I.loadUIView.EndLoadView(null);
    }

    private static void SwitchToPrevious()
    {
        ViewManager.SwitchPrevious(null, null);
    }
}
