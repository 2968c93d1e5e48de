/*
 * Pause screen shown over a running match: entering it notifies the in-game manager, sets
 * Time.timeScale to 0 and shows a banner ad. Each way out (resume, exit, home) sets the time scale
 * back to 1 before leaving. Exit and home clear game state and go back to the menu view, showing
 * an interstitial unless the remove-ads pack has been bought.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PauseView : View
{
    public Text ExitText;
    public Button HomeButton;

    public override bool PreWalkIn()
    {
        SingletonMono<InGameManager>.I.OnPause();

        // Zero stops time-scaled updates, so gameplay freezes while this view is up; every handler
        // below must restore 1.
        Time.timeScale = 0;

        // Tournament mode gets its own label because OnExit also calls PlayerEndGame there.
        ExitText.text = (SingletonMono<GameManager>.I.gameMode == GameMode.TOURNAMENT) ? "QUIT TOURNAMENT" : "EXIT";

        // The home button is hidden on every pause, so OnHome is not reachable from this view as
        // set up here.
        HomeButton.gameObject.SetActive(false);

        SingletonMono<AdsManager>.I.ShowBanner();

        return base.PreWalkIn();
    }

    public void OnHelp()
    {
        ViewManager.SwitchView(ViewIndex.HelpView);
    }

    public void OnExit()
    {
        Time.timeScale = 1;

        if (SingletonMono<GameManager>.I.gameMode == GameMode.TOURNAMENT)
        {
            // Tournament games call PlayerEndGame(false) and clear back to the tournament state;
            // every other mode clears straight to the menu.
            Singleton<TournamentManager>.I.PlayerEndGame(false);
            SingletonMono<GameManager>.I.ClearToTournament();
        }
        else
        {
            SingletonMono<GameManager>.I.ClearToMenu();
        }
        ViewManager.BackEmptyWithView(ViewIndex.MenuView, null, delegate
        {
            SingletonMono<GlobalGUI>.I.loadMainMenu.ShowBackground(SceneIndex.MainScene);
        });

        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads"))
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }
    }

    public void OnResume()
    {
        Time.timeScale = 1;
        SingletonMono<InGameManager>.I.OnResume();
        ViewManager.BackEmptyWithView(ViewIndex.EmptyView, null, null);

        SingletonMono<AdsManager>.I.HideBanner();
    }

    public void OnHome()
    {
        Time.timeScale = 1;
        SingletonMono<GameManager>.I.ClearToMenu();
        ViewManager.BackEmptyWithView(ViewIndex.MenuView, null, delegate
        {
            SingletonMono<GlobalGUI>.I.loadMainMenu.ShowBackground(SceneIndex.MainScene);
        });

        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads"))
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }
    }
}
