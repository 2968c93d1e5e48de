/*
 * Plays a repeating flash on a child image named "UIFlashFX": after a random 0–1 s delay, each
 * cycle fades it from transparent to 0.8 alpha and back, slides it from its start position to the
 * mirrored position, and pulses this object's scale to 1.1 and back, all over Duration, then waits
 * Interval.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class UIFlashFX : MonoBehaviour
{
    public float Duration;
    public float Interval;
    Image FXImage;
    Vector2 Pos;

    void OnEnable()
    {
        
        // The child is looked up only once; later enables reuse the cached image and start
        // position.
        if (FXImage == null)
        {
            Transform t = transform.Find("UIFlashFX");
            if (t != null)
            {
                FXImage = t.GetComponent<Image>();
                Pos = (t as RectTransform).anchoredPosition;
            }
        }

        if (FXImage != null)
        {
            StartCoroutine(DoFXt());
        }
    }
    IEnumerator DoFXt()
    {
        yield return new WaitForSeconds(Random.Range(0f, 1f));
        while (true)
        {
            // Killing earlier tweens first lets a new cycle restart cleanly when Interval is
            // shorter than Duration.
            DOTween.Kill(FXImage);
            FXImage.color = new Color(1f, 1f, 1f, 0f);
            FXImage.DOFade(0.8f, Duration / 2f).SetLoops(2, LoopType.Yoyo);

            DOTween.Kill(FXImage.rectTransform);
            FXImage.rectTransform.anchoredPosition = Pos;
            FXImage.rectTransform.DOAnchorPos(-Pos, Duration);

            DOTween.Kill(this.transform);
            transform.DOScale(1.1f, Duration / 2f).SetEase(Ease.OutCubic).SetLoops(2, LoopType.Yoyo);

            yield return new WaitForSeconds(Interval);
        }
    }
}
