using System;
using DG.Tweening;
using UnityEngine;

public class LoadUIView : MonoBehaviour
{
    public CanvasGroup canv;

    /// <summary>
    /// Fades a plain overlay in or out over 0.3 seconds and runs an optional callback when each
    /// fade completes.
    /// </summary>
    public void StartoadView(Action _callback = null)
    {
        gameObject.SetActive(true);

        canv.DOFade(1f, 0.3f).OnComplete(() =>
        {
            if (_callback != null) _callback();
        });
    }

    public void EndLoadView(Action _callback = null)
    {
        canv.DOFade(0f, 0.3f).OnComplete(() =>
        {
            if (_callback != null) _callback();
            // Deactivated only after the callback has run.
            gameObject.SetActive(false);
        });
    }
}
