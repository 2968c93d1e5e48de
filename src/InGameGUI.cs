/*
 * Drives the in-match HUD effects: ready, fight and KO banners shown by timed coroutines with
 * DOTween scale pops, one combo counter per player that grows with each hit and fades out after a
 * quiet spell, and end-of-match camera sequences that lead to a reward view or a scene change. The
 * public Excute and Act methods only start coroutines, so callers never wait on them. Combo state
 * lives in comboP1/comboP2 together with whether each counter's parent panel is active.
 * ActShowNewEnemy's coroutine stalls until other code sets startShowDeadOne to true.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InGameGUI : SingletonMono<InGameGUI>
{
    public Hub p1Hub;
    public Hub p2Hub;

    public Transform readyImg;
    public Transform fightImg;
    
    public Transform koImg;
    public Transform winImg;
    public Transform loseImg;

    public GameObject menuBtn;
    public GameObject pushBtn;

    public Text ComboTextP1;
    public Text ComboTextP2;
    
    private int comboP1;
    private int comboP2;

    /// <summary>
    /// Pops the ready banner in, holds it for about 1s, shrinks it, and deactivates it 0.5s later.
    /// Nothing here reactivates or resets it.
    /// </summary>
    private IEnumerator ShowFight()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.READY);
        //DoScale
        readyImg.DOScale(1, 0.2f);
        yield return new WaitForSeconds(1f);
        readyImg.DOScale(0, 0.2f);
        yield return new WaitForSeconds(0.5f);
        readyImg.gameObject.SetActive(false);
    }
    
    private IEnumerator ShowFightStart()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.FIGHT);
        fightImg.gameObject.SetActive(true);
        // Zeroing the scale first makes the banner grow from nothing on every call, even if an
        // earlier tween left it at full size.
        fightImg.transform.localScale = Vector3.zero;
        fightImg.DOScale(1, 0.2f);
        yield return new WaitForSeconds(1f);
        fightImg.gameObject.SetActive(false);
    }

    private IEnumerator ShowLose()
    {
        // The KO image is visible at its current scale for 1s before the sound and the scale
        // tween. The lose banner then replaces it after 2s.
        koImg.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.KO);
        koImg.DOScale(1, 0.2f);
        yield return new WaitForSeconds(2f);
        koImg.gameObject.SetActive(false);
        loseImg.gameObject.SetActive(true);
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.YOU_LOSE);
    }

    private IEnumerator ShowWin()
    {
        // Same timing as ShowLose, but ends on the win banner and sound.
        koImg.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.KO);
        koImg.DOScale(1, 0.2f);
        yield return new WaitForSeconds(2f);
        koImg.gameObject.SetActive(false);
        winImg.gameObject.SetActive(true);
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.YOU_WIN);
    }

    /// <summary>
    /// Only deactivates the three objects and leaves their scale as the tweens set it.
    /// </summary>
    public void HideAll()
    {
        koImg.gameObject.SetActive(false);
        loseImg.gameObject.SetActive(false);
        winImg.gameObject.SetActive(false);
    }
    
    public void ExcuteFightFX()
    {
        StartCoroutine(ShowFightStart());
    }

    public void ExcuteReadyFX()
    {
        StartCoroutine(ShowFight());
    }
    
    public void ExcuteLoseFX()
    {
        StartCoroutine(ShowLose());
    }
    
    public void ExcuteWinFX()
    {
        StartCoroutine(ShowWin());
    }

    public void OnPause()
    {
        ViewManager.SwitchView(ViewIndex.PauseView);
    }

    /// <summary>
    /// A hit on P1 advances the counter in ComboTextP2. Killing that text's tweens first cancels a
    /// pending fade-out and hide, so a hit inside the fade window keeps the combo going.
    /// </summary>
    public void OnP1GetHit()
    {
        DOTween.Kill(ComboTextP2.transform, false);
        DOTween.Kill(ComboTextP2, false);

        // An active panel means the previous fade chain has not finished, so the hit extends the
        // combo. Otherwise a new combo starts at 1.
        if (ComboTextP2.transform.parent.gameObject.activeSelf)
        {
            comboP2++;
        }
        else
        {
            ComboTextP2.transform.parent.gameObject.SetActive(true);
            comboP2 = 1;
        }

        var scale = 1f;

        if (comboP2 > 10)
        {
            scale = 2.5f;
        }
        else if (comboP2 > 6)
        {
            scale = 2f;
        }
        else if (comboP2 > 4)
        {
            scale = 1.5f;
        }
        else
        {
            // Scale grows linearly up to the 4-hit mark: 1 hit gives 1.0, 2 gives about 1.17, 3
            // about 1.33 and 4 gives 1.5. Then it steps to 1.5 for 5–6 hits, 2 for 7–10 hits and
            // 2.5 above 10.
            scale = 1f + (comboP2 - 1) / 3f * 0.5f;
        }

        
        ComboTextP2.text = $"{comboP2}";
        // Starts the text at 80% of its target size and eases out to the target, so every hit
        // produces a small overshooting bounce.
        ComboTextP2.transform.localScale = Vector3.one * scale * 0.8f;
        ComboTextP2.transform.DOScale(scale, 0.3f).SetEase(Ease.OutBack);
        // Fades in over 0.1s, then waits `delay` seconds and fades out over 0.1s. Only when that
        // finishes does the counter reset to 0 and the panel hide.
        ComboTextP2.DOFade(1, 0.1f).OnComplete(()=>
        {
            ComboTextP2.DOFade(0, 0.1f).SetDelay(delay).OnComplete(() =>
            {
                comboP2 = 0;
                ComboTextP2.transform.parent.gameObject.SetActive(false);
            });
        });
    }

    /// <summary>
    /// Mirror of OnP1GetHit: a hit on P2 advances the counter in ComboTextP1, with the same scale
    /// steps and fade timing.
    /// </summary>
    public void OnP2GetHit()
    {
        DOTween.Kill(ComboTextP1.transform, false);
        DOTween.Kill(ComboTextP1, false);

        if (ComboTextP1.transform.parent.gameObject.activeSelf)
        {
            comboP1++;
        }
        else
        {
            ComboTextP1.transform.parent.gameObject.SetActive(true);
            comboP1 = 1;
        }

        var scale = 1f;

        if (comboP1 > 10)
        {
            scale = 2.5f;
        }
        else if (comboP1 > 6)
        {
            scale = 2f;
        }
        else if (comboP1 > 4)
        {
            scale = 1.5f;
        }
        else
        {
            scale = 1f + (comboP1 - 1) / 3f * 0.5f;
        }

        
        ComboTextP1.text = $"{comboP1}";
        ComboTextP1.transform.localScale = Vector3.one * scale * 0.8f;
        ComboTextP1.transform.DOScale(scale, 0.3f).SetEase(Ease.OutBack);
        ComboTextP1.DOFade(1, 0.1f).OnComplete(()=>
        {
            ComboTextP1.DOFade(0, 0.1f).SetDelay(delay).OnComplete(() =>
            {
                comboP1 = 0;
                ComboTextP1.transform.parent.gameObject.SetActive(false);
            });
        });
    }

    /// <summary>
    /// Resetting startShowDeadOne here keeps a pending wait in Co from resuming.
    /// </summary>
    public void ActEndFight(bool isPlayerWin)
    {
        startShowDeadOne = false;
        menuBtn.SetActive(false);
        if (isPlayerWin)
        {
            StartCoroutine(ShowWin_P2_Lose());
        }
        else
        {
            StartCoroutine(ShowLose_P1_Lose());
        }
    }

    /// <summary>
    /// Shows each fighter for 3s. A tutorial match clears its flag and returns to the main menu. A
    /// tournament reports GameManager.isWin, not ActEndFight's argument, before changing scene. Any
    /// other mode opens the reward view.
    /// </summary>
    private IEnumerator ShowWin_P2_Lose()
    {
        SingletonMono<CameraFxHandle>.I.ShowP2();
        yield return new WaitForSeconds(3f);
        SingletonMono<CameraFxHandle>.I.ShowP1();
        yield return new WaitForSeconds(3f);
        if (SingletonMono<GameManager>.I.IsTutorialMatch)
        {
            SingletonMono<GameManager>.I.IsTutorialMatch = false;
            SingletonMono<GameManager>.I.ClearToMainMenu();
            SingletonMono<InGameManager>.I.ChangeScene();
        }
        else
        {
            if (SingletonMono<GameManager>.I.gameMode == GameMode.TOURNAMENT)
            {
                TournamentManager.I.PlayerEndGame(SingletonMono<GameManager>.I.isWin);
                SingletonMono<GameManager>.I.ClearToTournament();
                SingletonMono<InGameManager>.I.ChangeScene();
            }
            else
            {
                ViewManager.SwitchView(ViewIndex.RewardView);
            }
        }
    }

    /// <summary>
    /// After the same 6s camera sequence, a tournament opens its own reward view rather than
    /// changing scene.
    /// </summary>
    private IEnumerator ShowLose_P1_Lose()
    {
        SingletonMono<CameraFxHandle>.I.ShowP1();
        yield return new WaitForSeconds(3f);
        SingletonMono<CameraFxHandle>.I.ShowP2();
        yield return new WaitForSeconds(3f);
        if (SingletonMono<GameManager>.I.gameMode == GameMode.TOURNAMENT)
        {
            ViewManager.SwitchView(ViewIndex.TournamentRewardView);
        }
        else
        {
            ViewManager.SwitchView(ViewIndex.RewardView);
        }
    }
    
    public bool startShowDeadOne;

    public void ActShowNewEnemy()
    {
        startShowDeadOne = false;
        StartCoroutine(Co());
    }

    private IEnumerator Co()
    {
        SingletonMono<CameraFxHandle>.I.ShowP2();
        // Polls once per frame until outside code sets startShowDeadOne. The new enemy is then
        // created 1s later.
        while (!startShowDeadOne)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1f);
        SingletonMono<InGameManager>.I.CreateNewNpcEnemy();
    }

    /// <summary>
    /// One hold time before fading, shared by both combo counters.
    /// </summary>
    private static float delay = 1.5f;
}
