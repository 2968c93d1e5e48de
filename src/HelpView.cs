/*
 * Closes the help screen: plays the back sound, then returns to the previous view.
 */
using Framework.EventSystems;
using UnityEngine;

public class HelpView : View
{
    public void OnClose()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        ViewManager.SwitchPrevious();
    }
}
