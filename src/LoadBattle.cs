/*
 * Fades in a loading overlay, sometimes shows an interstitial ad and waits for it to close, then
 * loads the battle scene asynchronously while showing percent progress. EnterBattle fades in,
 * starts LoadScene and runs the callback; HideLoadBattle fades out and deactivates the object.
 * OnEnable resets the progress display for each showing.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadBattle : MonoBehaviour
{
    public CanvasGroup canv;
    public Text progressTx;
    public Image ProgressImage;
    public Image LoadingImage;

    public void EnterBattle(Action _callback)
    {
        SingletonMono<AdsManager>.I.HideBanner();
        gameObject.SetActive(true);

        LoadingImage.DOFade(1f, 0.3f);
        canv.DOFade(1f, 0.3f).OnComplete(() =>
        {
            StartCoroutine(LoadScene());
            // Runs right after the coroutine starts, not after loading ends.
            _callback();
        });
    }

    IEnumerator LoadScene()
    {
        // Roughly half the time, and only when the pack isn't owned.
        if (!GameDataManager.I.IsBoughtIAPPack("com.dragon.removeads") && UnityEngine.Random.Range(0, 100) < 50)
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }

        yield return new WaitUntil(() => { return !SingletonMono<AdsManager>.I.IsShowInterstitial(); });

        AsyncOperation operation = SceneManager.LoadSceneAsync(SceneIndex.Battle);
        int i = 0;
        // The cast truncates, so progress 0.456 shows 45%; looping continues until progress
        // reaches 1.
        while (i < 100)
        {
            i = (int)(operation.progress * 100);
            ProgressImage.fillAmount = i / 100f;
            progressTx.text = string.Format("Loading... {0}%", i);
            yield return null;
        }
    }

    public void HideLoadBattle()
    {
        LoadingImage.DOFade(0f, 0.3f);
        canv.DOFade(0f, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
        progressTx.text = "Loading... 0%";
        ProgressImage.fillAmount = 0;
    }
}
