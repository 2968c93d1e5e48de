/*
 * Counts down a 24-hour starter pack window that starts at the saved starterPackTime, refreshing a
 * label each second. The object hides itself once the pack is bought or the window has passed.
 * Start runs the first check, and each later enable runs it again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StarterPackCooldown : MonoBehaviour
{
    public Text CooldownText;

    private bool canPlay;

    // Start is called before the first frame update
    void Start()
    {
        canPlay = true;
        CheckStarterPackCooldown();
    }
    private void OnEnable()
    {
        // On the first enable OnEnable runs before Start, so canPlay is still false and the check
        // waits for Start instead of running twice.
        if (!canPlay)
        {
            return;
        }
        CheckStarterPackCooldown();
    }

    void CheckStarterPackCooldown()
    {
        if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.starterpack"))
        {
            gameObject.SetActive(false);
            return;
        }
        var touchDeltaTime = DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime;
        if (touchDeltaTime.TotalSeconds >= 86400d)
        {
            gameObject.SetActive(false);
            return;
        }
        StartCoroutine(StartStarterPackCountDown());
    }

    IEnumerator StartStarterPackCountDown()
    {
        // Starting at zero makes the loop run at least once, and it ends after the remaining time
        // turns negative.
        var coolDownTime = 0d;
        while (coolDownTime >= 0d)
        {
            coolDownTime = 86400d - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds;
            if (CooldownText != null)
            {
                CooldownText.text = FormatTimeFromSecond((int)coolDownTime);
            }
            yield return new WaitForSeconds(1);
        }
        yield return null;
    }

    string FormatTimeFromSecond(int number)
    {
        // For example, 3725 seconds becomes 01:02:05.
        int seconds = number % 60;
        int minutes = (number / 60) % 60;
        int hours = (number / 3600);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }
}
