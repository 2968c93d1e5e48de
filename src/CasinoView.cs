/*
 * Runs a prize wheel screen where the player spins for Zeni, Diamond or fighter rewards. Each spin
 * path (free with a 900-second cooldown, 30 Zeni while that cooldown runs, 10 Diamond, or a
 * rewarded video) sets isWaitingForSpinResult and calls SpinReward. SpinReward picks a weighted
 * slot from the shared static spinRewardDatas table and tweens the wheel to it. When the tween
 * finishes, RewardCoroutine may offer a video to double the reward, and GetCasinoReward grants it
 * and clears the waiting flag. UpdateState re-syncs the currency labels and button states after
 * each of these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public partial class CasinoView : View
{
    /// <summary>
    /// Only entry 0 is read here: Setup shows a fixed avatar sprite instead of the config image
    /// when the fighter slot holds that fighter.
    /// </summary>
    private static string[] availableVideoFighterName = new string[]
    {
       "Ultra Instinct Goku","Boss9","FU"
    };

    /// <summary>
    /// Indexed by the integer value of CasinoRewardType, so its order must follow the enum.
    /// </summary>
    public Sprite[] RewardImageSprites;
    public Text zenie;
    public Text diamond;

    public GameObject RotateObject;
    /// <summary>
    /// Parallel to spinRewardDatas: slot i of the wheel uses RewardImages[i] and RewardTexts[i], so
    /// both arrays need at least as many entries as the table.
    /// </summary>
    public Image[] RewardImages;
    public Text[] RewardTexts;

    public Button FreeButton;
    public Button BuyButton;
    public Button AdsButton;

    public Text FreeText;
    public Text FreeCooldownText;
    public Text ZeniText;
    public Text BuyText;
    public Text AdsText;

    /// <summary>
    /// Only shown on the buy button label; BuySpin charges its own literal 10 Diamond.
    /// </summary>
    const int SpinDigonal = 10;
    /// <summary>
    /// Total weight scale for the draw. The draw value is in [0, 100000), and any value not covered
    /// by the slot chances falls through to the last slot.
    /// </summary>
    const int Chance_Multiplier = 100000;

    /// <summary>
    /// True from the start of a spin until GetCasinoReward finishes, and it blocks every spin entry
    /// point and disables all three buttons meanwhile.
    /// </summary>
    bool isWaitingForSpinResult = false;

    /// <summary>
    /// Config record index of the fighter offered on the wheel; -1 after it has been granted. Setup
    /// and GetCasinoReward index the config with it, so it must be valid whenever a FIGHTER slot
    /// exists.
    /// </summary>
    int newUnlockFighterIndex = -1;

    /// <summary>
    /// Static, so the table is shared by every instance and kept while the view is disabled.
    /// </summary>
    static RewardSlot[] spinRewardDatas = null;

    private class RewardSlot
    {
        public CasinoRewardType type;
        public int amount;
        /// <summary>
        /// Weight out of Chance_Multiplier; the slots' chances are consumed in array order by
        /// SpinReward.
        /// </summary>
        public int chance;

        public RewardSlot(CasinoRewardType _type, int _amount, int _chance)
        {
            this.type = _type;
            this.amount = _amount;
            this.chance = _chance;
        }
    }

    /// <summary>
    /// The enum name is sent as the "Type" parameter of the tracking event.
    /// </summary>
    enum SpinType
    {
        FreeSpin,
        DiamondSpin,
        VideoSpin,
        ZenniSpin,
    }

    /// <summary>
    /// Shows the cooldown and Zeni-cost labels, then ticks once per second until the 900-second
    /// free-spin cooldown has passed. The loop tests the value from the previous tick, so it exits
    /// one tick after the remaining time drops below zero, then restores the free label.
    /// </summary>
    IEnumerator CasinoCountdown()
    {
        FreeText.gameObject.SetActive(false);
        FreeCooldownText.gameObject.SetActive(true);
        ZeniText.gameObject.SetActive(true);
        // lastFreeCasino is read from saveData, so the loop waits until save data has loaded.
        yield return new WaitUntil(() => SingletonMono<DataManager>.I.saveData != null);
        double countingTime = 0;
        while (true)
        {
            if (countingTime < 0)
            {
                yield return null;
                break;
            }
            else
            {
                countingTime = 900 - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds;
                FreeCooldownText.text = string.Format("Free on {0}", ConvertTimeToString((int)countingTime));
                yield return new WaitForSeconds(1);
            }
        }

        FreeText.gameObject.SetActive(true);
        FreeCooldownText.gameObject.SetActive(false);
        ZeniText.gameObject.SetActive(false);

        UpdateState();
    }
    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView();
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    /// <summary>
    /// Brings up the shop 2D overlay before the base pre-walk-in logic runs.
    /// </summary>
    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.SHOP);
        return base.PreWalkIn();
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        // The menu switch happens in the callback once the loading view has started.
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(GotoMenuViewcallBack);
    }

    static void GotoMenuViewcallBack()
    {
        ViewManager.BackEmptyWithView(ViewIndex.MenuView);
    }

    /// <summary>
    /// Runs after the wheel stops. The 0.5 s pause lets the result be seen before a dialog appears.
    /// Fighter rewards are granted directly; others may be doubled by a video.
    /// </summary>
    IEnumerator RewardCoroutine(CasinoRewardType type, int amount)
    {
        yield return new WaitForSeconds(0.5f);
        //Show DialogReward
        if (type != CasinoRewardType.FIGHTER)
        {
            // The video offer is made only while fewer than 20 reward videos have been viewed and
            // one is available.
            if (SingletonMono<DataManager>.I.saveData.rewardVideoView < 20 && SingletonMono<AdsManager>.I.IsVideoAvaiable())
            {
                MessageWithOptionDialogParams messageDialogParams = new MessageWithOptionDialogParams();
                messageDialogParams.isWatchAds = true;
                messageDialogParams.option = "Watch";
                messageDialogParams.defaultOption = "Claim";
                messageDialogParams.OnBackButton = () =>
                {
                    GetCasinoReward(type, amount);
                };
                messageDialogParams.OnOptionButton = () =>
                {
                    SingletonMono<AdsManager>.I.ShowVideo((error) =>
                    {
                        // Only a video that ends with no error doubles the reward, e.g. 500
                        // becomes 1000. The view counter is still incremented either way.
                        int multiply = 1;
                        if (error == AdsManager.AdsVideoEndError.None)
                        {
                            Singleton<GameDataManager>.I.WatchAds("CASINO_REWARD");
                            multiply = 2;
                        }
                        SingletonMono<DataManager>.I.ViewRewaredAds();
                        GetCasinoReward(type, amount * multiply);
                    });
                };
                messageDialogParams.msg = string.Format("Watch ads to x2 your reward ({0} {1})!!", amount * 2, type == CasinoRewardType.CASH ? "Zeni" : "Diamond");
                DialogManager.Show(DialogIndex.MessageWithOptionDialog, messageDialogParams);
            }
            else
            {
                GetCasinoReward(type, amount);
            }
        }
        else
        {
            GetCasinoReward(type, amount);
        }
    }

    /// <summary>
    /// Applies the reward to DataManager, shows a congratulation dialog, and ends the spin by
    /// clearing the waiting flag and refreshing buttons.
    /// </summary>
    public void GetCasinoReward(CasinoRewardType type, int amount)
    {
        MessageDialogParams messageDialogParams = new MessageDialogParams();

        if (type == CasinoRewardType.CASH)
        {
            SingletonMono<DataManager>.I.AddZeni(amount);
            messageDialogParams.msg = string.Format("Congratulations! You get {0} Zeni from Lucky Spin!!", amount);
        }
        else if (type == CasinoRewardType.DIAMOND)
        {
            SingletonMono<DataManager>.I.AddDiamond(amount);
            messageDialogParams.msg = string.Format("Congratulations! You get {0} Diamond from Lucky Spin!!", amount);
        }
        else if (type == CasinoRewardType.FIGHTER)
        {
            SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.ZENI, 0, ConfigDataManager.configFighter.records[newUnlockFighterIndex].name);
            // The message is built before the index is reset to -1, because the reset would make
            // this lookup invalid.
            messageDialogParams.msg = string.Format("Congratulations! You unlock {0}!!", ConfigDataManager.configFighter.records[newUnlockFighterIndex].display_name);
            newUnlockFighterIndex = -1;
            // The shared table is nulled and rebuilt after the unlock, and Setup redraws the wheel
            // slots for the new table.
            spinRewardDatas = null;
            InitializeSpinRewards();
            Setup(null);
        }
        DialogManager.Show(DialogIndex.MessageDialog, messageDialogParams);
        isWaitingForSpinResult = false;
        UpdateState();
    }

    void HandleAdsAvailable(bool adsAvailable)
    {
        UpdateState();
    }

    /// <summary>
    /// Pairs with the registration in OnEnable so a disabled view is not refreshed by ads
    /// callbacks.
    /// </summary>
    private void OnDisable()
    {
        SingletonMono<AdsManager>.I.UnRegisterAdsAvailableCallback(HandleAdsAvailable);
    }

    public void FreeSpin()
    {
        if (isWaitingForSpinResult)
            return;
        // While the cooldown is still running, the button acts as a paid spin costing 30 Zeni;
        // with less Zeni it does nothing. The cooldown timestamp is left untouched on this path.
        if (900 - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds > 0)
        {
            if (SingletonMono<DataManager>.I.zeni >= 30)
            {
                SingletonMono<DataManager>.I.SpendZeni(30);
                isWaitingForSpinResult = true;
                SpinReward(SpinType.ZenniSpin);
                UpdateState();
                SingletonMono<DataManager>.I.SaveGameData();
            }
            return;
        }
        isWaitingForSpinResult = true;
        SpinReward(SpinType.FreeSpin);
        UpdateState();
        // Only a real free spin restarts the 900-second cooldown and its on-screen countdown.
        SingletonMono<DataManager>.I.saveData.lastFreeCasino = DateTimeHelper.GetTimeNow();
        StartCoroutine(CasinoCountdown());
        SingletonMono<DataManager>.I.SaveGameData();
    }

    public void AdsSpin()
    {
        if (isWaitingForSpinResult)
            return;
        if (!SingletonMono<AdsManager>.I.IsVideoAvaiable() || SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20)
        {
            MessageDialogParams messageDialogParams = new MessageDialogParams();
            messageDialogParams.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, messageDialogParams);
            return;
        }
        MessageWithOptionDialogParams messageDialogParams2 = new MessageWithOptionDialogParams();
        messageDialogParams2.isWatchAds = true;
        messageDialogParams2.option = "Watch";
        messageDialogParams2.defaultOption = "Back";
        messageDialogParams2.OnBackButton = () => 
        {
            
        };
        messageDialogParams2.OnOptionButton = () =>
        {
            // Set before the video so no other spin can start while it plays. The callback spins
            // whatever the error result is.
            isWaitingForSpinResult = true;
            SingletonMono<AdsManager>.I.ShowVideo((error) =>
            {
                Singleton<GameDataManager>.I.WatchAds("CASINO");
                SingletonMono<DataManager>.I.ViewRewaredAds();
                SpinReward(SpinType.VideoSpin);
                UpdateState();
            });
        };
        messageDialogParams2.msg = string.Format("Watch ads video to spin casion for free!!");
        DialogManager.Show(DialogIndex.MessageWithOptionDialog, messageDialogParams2);
    }

    /// <summary>
    /// Weighted draw: the random value subtracts each slot's chance until it falls inside one.
    /// Example with chances 50000, 30000, 20000 and a draw of 65000: 65000 is not below 50000,
    /// which leaves 15000, and that is below 30000, so slot 1 is picked.
    /// </summary>
    void SpinReward(SpinType spinType)
    {
        TeleportCoroutine(spinType.ToString());
        int rewardId = 0;
        int randomResult = UnityEngine.Random.Range(0, Chance_Multiplier);
        for (int i = 0; i < spinRewardDatas.Length; i++)
        {
            rewardId = i;
            if (randomResult < spinRewardDatas[i].chance)
                break;
            else
                randomResult -= spinRewardDatas[i].chance;
        }
        // Slots sit 45 degrees apart. The offset is an integer in [-10, 10), since
        // Chance_Multiplier / 10000 is 10, and the wheel makes 12 to 17 full turns.
        float rotateToAngle = -rewardId * 45;
        float offset = UnityEngine.Random.Range(-10, Chance_Multiplier / 10000);
        int rotTimes = UnityEngine.Random.Range(12, 18);
        // Example: slot 2, offset 3 and 14 turns give -(-90 + 3 + 5040) = -4953, which is 87
        // degrees after removing the full turns, close to slot 2's 90.
        float destination = -(rotateToAngle + offset + 360 * rotTimes);
        float duration = 5.5f;
        Quaternion rotation = RotateObject.transform.rotation;
        Ease[] eases = new Ease[]
            {
                Ease.OutSine, Ease.OutQuad, Ease.OutCubic, Ease.OutQuart,
                Ease.OutQuint, Ease.OutExpo, Ease.OutCirc
            };
        // The end value is passed as a Vector3 of Euler angles, and SetOptions(false) makes the
        // tween rotate through the full angle rather than the shortest quaternion path.
        DOTween.To(() => { return RotateObject.transform.rotation; }, x => RotateObject.transform.rotation = x, new Vector3(rotation.x, rotation.y, destination), duration: duration)
            .SetOptions(false).SetEase(eases[UnityEngine.Random.Range(0, eases.Length)]).OnComplete(() =>
           {
               // rewardId is captured by the closure, so the reward matches the slot the wheel
               // stopped on.
               StartCoroutine(RewardCoroutine(spinRewardDatas[rewardId].type, spinRewardDatas[rewardId].amount));
           });
        // The daily mission is counted when the spin starts, not when the reward is granted.
        SingletonMono<DataManager>.I.UpdateDailyMission(MissionName.USE_CASINO, 1);
    }

    /// <summary>
    /// Sends a "USE_CASINO" tracking event whose "Type" is the spin type name, e.g. "DiamondSpin".
    /// </summary>
    void TeleportCoroutine(string source)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["Type"] = source;
        SingletonMono<TrackingManager>.I.TrackEvent("USE_CASINO", parameters);
    }

    /// <summary>
    /// Formats as hh:mm:ss, with hours not wrapped at 24; e.g. 754 becomes "00:12:34".
    /// </summary>
    string ConvertTimeToString(int totalSeconds)
    {
        int seconds = totalSeconds % 60;
        int minutes = (totalSeconds / 60) % 60;
        int hoursRaw = (totalSeconds / 3600);
        return $"{hoursRaw:D2}:{minutes:D2}:{seconds:D2}";
    }

    public void BuySpin()
    {
        if (isWaitingForSpinResult)
            return;
        if (SingletonMono<DataManager>.I.diamond < 10)
        {
            MessageDialogParams messageDialogParams = new MessageDialogParams();
            messageDialogParams.msg = "You don't have enough resources to spin!!";
            DialogManager.Show(DialogIndex.MessageDialog, messageDialogParams);
            return;
        }
        isWaitingForSpinResult = true;
        SingletonMono<DataManager>.I.SpendDiamond(10);
        SpinReward(SpinType.DiamondSpin);
        UpdateState();
    }

    /// <summary>
    /// Called after every state change. It mirrors currencies, disables all spin buttons during a
    /// spin, and grays the ads button (a null material restores the default) when no video is
    /// available.
    /// </summary>
    void UpdateState()
    {
        zenie.text = SingletonMono<DataManager>.I.zeni.ToString();
        diamond.text = SingletonMono<DataManager>.I.diamond.ToString();

        BuyButton.interactable = !isWaitingForSpinResult;
        AdsButton.interactable = !isWaitingForSpinResult;
        FreeButton.interactable = !isWaitingForSpinResult;

        AdsButton.image.material = SingletonMono<AdsManager>.I.IsVideoAvaiable() ? null : SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
    }


    /// <summary>
    /// Requires spinRewardDatas to be initialized. It fills each wheel slot with either the fighter
    /// avatar (larger, lower) or the reward sprite with its amount.
    /// </summary>
    public override void Setup(ViewParams viewParams)
    {
        for (int i = 0; i < spinRewardDatas.Length; i++)
        {
            if (spinRewardDatas[i].type == CasinoRewardType.FIGHTER)
            {
                if (ConfigDataManager.configFighter.records[newUnlockFighterIndex].name == availableVideoFighterName[0])
                {
                    RewardImages[i].sprite = Resources.Load<Sprite>(string.Format("UI/MenuAvatar/{0}", "SSj7"));
                }
                else
                {
                    RewardImages[i].sprite = Resources.Load<Sprite>(string.Format("UI/MenuAvatar/{0}", ConfigDataManager.configFighter.records[newUnlockFighterIndex].image));
                }
                RewardImages[i].rectTransform.anchoredPosition = new Vector2(0, -50);
                RewardImages[i].rectTransform.sizeDelta = new Vector2(80, 80);
                RewardTexts[i].text = string.Empty;
            }
            else
            {
                RewardImages[i].sprite = RewardImageSprites[(int)spinRewardDatas[i].type];
                RewardImages[i].rectTransform.anchoredPosition = new Vector2(0, -40);
                RewardImages[i].rectTransform.sizeDelta = new Vector2(60, 60);
                RewardTexts[i].text = spinRewardDatas[i].amount.ToString();
            }
            // Aspect is preserved only for the Diamond icon; other sprites stretch to the 60x60
            // box.
            RewardImages[i].preserveAspect = spinRewardDatas[i].type == CasinoRewardType.DIAMOND;
        }

        BuyText.text = "x" + SpinDigonal;

        UpdateState();
    }

    void OnEnable()
    {
        // Builds the reward table before anything reads it. The free label is shown directly only
        // when save data exists and the cooldown has passed; otherwise the countdown coroutine
        // handles waiting for the data.
        InitializeSpinRewards();
        SingletonMono<AdsManager>.I.RegisterAdsAvailableCallback(HandleAdsAvailable);
        if (SingletonMono<DataManager>.I.saveData != null && (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds >= 900)
        {
            FreeText.gameObject.SetActive(true);
            FreeCooldownText.gameObject.SetActive(false);
            ZeniText.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(CasinoCountdown());
        }
    }
}
