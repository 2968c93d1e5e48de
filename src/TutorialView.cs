/*
 * Pages through the tutorial step objects, keeping only the one at currentStep active, with Next
 * and Previous wrapping at both ends. Main music plays while the view is shown, and Back returns
 * to the menu behind the loading view.
 */
using UnityEngine;
public class TutorialView : View
{
    public GameObject[] tutorialStep;

    /// <summary>
    /// Setup does not reset this, so showing the view again starts from the step it holds.
    /// </summary>
    int currentStep = 0;

    void updateCurrentStep()
    {
        for (int i = 0, iCount = tutorialStep.Length; i < iCount; i++)
        {
            tutorialStep[i].SetActive(i == currentStep);
        }
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }

    public override void Setup(ViewParams viewParams)
    {
        updateCurrentStep();
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    public void OnNext()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        currentStep++;
        // Wraps forward: with 3 steps, Next from step 2 returns to step 0.
        if (currentStep >= tutorialStep.Length) currentStep = 0;
        updateCurrentStep();
    }

    public void OnPre()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        currentStep--;
        // Wraps backward: with 3 steps, Previous from step 0 goes to step 2.
        if (currentStep < 0) currentStep = tutorialStep.Length - 1;
        updateCurrentStep();
    }

    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.MAIN);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate
        {
            ViewManager.BackEmptyWithView(ViewIndex.MenuView, null, null);
        });
    }
}
