/*
 * Fades in a loading overlay, then loads a scene by build index asynchronously while showing
 * percent progress, and shows the banner ad afterwards unless the index is 3. HideBackground fades
 * the overlay out and deactivates it; OnEnable resets the display for each showing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadMainMenu : MonoBehaviour
{
    public CanvasGroup canv;
    public Text progressTx;
    public Image ProgressImage;
    public Image LoadingImage;

    public void ShowBackground(int _insceneIndex)
    {
        gameObject.SetActive(true);

        LoadingImage.DOFade(1f, 0.3f);
        // Loading starts only once the fade-in completes.
        canv.DOFade(1f, 0.3f).OnComplete(() =>
        {
            StartCoroutine(LoadScene(_insceneIndex));
        });
    }

    IEnumerator LoadScene(int _index)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(_index);
        int i = 0;
        // The cast truncates, so 0.999 shows 99% and the loop keeps waiting.
        while (i < 100)
        {
            i = (int)(operation.progress * 100);
            ProgressImage.fillAmount = i / 100f;
            progressTx.text = string.Format("Loading... {0}%", i);
            yield return null;
        }

        if (_index != 3) SingletonMono<AdsManager>.I.ShowBanner();
    }

    public void HideBackground()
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
