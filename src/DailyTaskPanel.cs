/*
 * Shows the daily missions as a sliding panel, pairing each row of dailyTaskList with the config
 * mission record at the same index. CheckDailyTask must run first: it caches the RectTransform
 * that Open and Close animate, wires the claim buttons once, and redraws the rows. Claiming a
 * mission pays its currency reward. Two rewarded-ad actions set the double and refresh flags in
 * save data. Every change ends in SyncData, which redraws all rows and both ad buttons and reports
 * whether any mission is ready to claim.
 */
using Framework.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Holds the widgets of one mission row; DailyTaskPanel fills them in and hooks up BTN_CLAIM.
/// </summary>
public class DailyTaskItem : MonoBehaviour
{
    public GameObject OBJ_ZENIE;
    public GameObject OBJ_DIAMOND;
    public Text LBL_TASK_DESCRIPTION;
    public Text LBL_TASK_PROGRESS;
    public Text LBL_REWARD;
    public Text LBL_CLAIM;
    public Button BTN_CLAIM;
}

public class DailyTaskPanel : MonoBehaviour
{
    public DailyTaskItem[] dailyTaskList;
    public Button BTN_DAILY_TASK_X2;
    public Button BTN_DAILY_TASK_REFRESH;

    /// <summary>
    /// Slide positions: CheckDailyTask parks the panel at x = isArrivedBound (230), y = openBound
    /// (-255); Open tweens x to closeBound (-230) and Close tweens it back to 230, each over
    /// moveTime seconds.
    /// </summary>
    private float openBound = -255.0f;
    private float isArrivedBound = 230.0f;
    private float closeBound = -230.0f;
    private float moveTime = 0.3f;
    private RectTransform rectTransformThis;
    /// <summary>
    /// Makes SetClaimEvent run only on the first CheckDailyTask.
    /// </summary>
    private bool initialized = false;

    /// <summary>
    /// Relies on rectTransformThis, which stays null until CheckDailyTask has run.
    /// </summary>
    public void Open()
    {
        rectTransformThis.DOAnchorPosX(closeBound, moveTime);
    }

    public void Close()
    {
        rectTransformThis.DOAnchorPosX(isArrivedBound, moveTime);
    }

    public void RefreshTask()
    {
        // Once the saved rewarded-video count reaches 20, the message is shown and no ad is
        // attempted.
        if (SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20)
        {
            MessageDialogParams messageParams = new MessageDialogParams();
            messageParams.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, messageParams);
        }
        else
        {
            // ShowVideo returns false when no ad could be shown. The callback acts only when the
            // video ends with status None; it then marks the refresh as used, resets the missions,
            // counts the ad view, saves and redraws.
            bool showAdsSucess = SingletonMono<AdsManager>.I.ShowVideo((status) =>
            {
                if (status == AdsManager.AdsVideoEndError.None)
                {
                    Singleton<GameDataManager>.I.WatchAds("REFRESH_DAILY_REWARD");
                    SingletonMono<DataManager>.I.saveData.refreshDailyTaskReward = true;
                    SingletonMono<DataManager>.I.ResetDailyTask(false);
                    SingletonMono<DataManager>.I.ViewRewaredAds();
                    SingletonMono<DataManager>.I.SaveGameData();
                    SyncData();
                }
            });
            if (!showAdsSucess)
            {
                MessageDialogParams messageParams = new MessageDialogParams();
                messageParams.msg = "Ads not available! Please come back later!";
                DialogManager.Show(DialogIndex.MessageDialog, messageParams);
            }
        }
    }

    public void DoubleReward()
    {
        // Same ad flow as RefreshTask, but success only sets doubleDailyTaskReward, which SyncData
        // and OnClaim read to double every shown and paid reward.
        if (SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20)
        {
            MessageDialogParams messageParams = new MessageDialogParams();
            messageParams.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, messageParams);
        }
        else
        {
            bool showAdsSucess= SingletonMono<AdsManager>.I.ShowVideo((status) =>
            {
                if (status == AdsManager.AdsVideoEndError.None)
                {
                    Singleton<GameDataManager>.I.WatchAds("DOUBLE_DAILY_REWARD");
                    SingletonMono<DataManager>.I.saveData.doubleDailyTaskReward = true;
                    SingletonMono<DataManager>.I.ViewRewaredAds();
                    SingletonMono<DataManager>.I.SaveGameData();
                    SyncData();
                }
            });
            if (!showAdsSucess)
            {
                MessageDialogParams messageParams = new MessageDialogParams();
                messageParams.msg = "Ads not available! Please come back later!";
                DialogManager.Show(DialogIndex.MessageDialog, messageParams);
            }
        }
    }

    /// <summary>
    /// taskIndex is a row index and selects the config record at that index. A claimed or
    /// unfinished mission returns early with no redraw.
    /// </summary>
    private void OnClaim(int taskIndex)
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        ConfigDailyMissionRecord record = ConfigDataManager.configDailyMission.records[taskIndex];
        DailyTaskData data = SingletonMono<DataManager>.I.GetDailyMission(record.id);
        if (data.isClaimed)
        {
            return;
        }

        if (data.number >= record.target)
        {
            // Example: a diamond mission with reward 50 pays 100 diamonds once
            // doubleDailyTaskReward is set. A reward type other than ZENI or DIAMOND pays nothing
            // but is still marked claimed.
            bool doubleReward = SingletonMono<DataManager>.I.saveData.doubleDailyTaskReward;
            if (record.reward_type == CurrencyType.ZENI)
            {
                SingletonMono<DataManager>.I.AddZeni((doubleReward ? 2 : 1) * record.reward);
            }
            else if (record.reward_type == CurrencyType.DIAMOND)
            {
                SingletonMono<DataManager>.I.AddDiamond((doubleReward ? 2 : 1) * record.reward);
            }
            SingletonMono<DataManager>.I.ClaimedDailyMission(record.id);
            // Claiming also counts as progress on the NUMBER_OPEN_PANEL_DAILY_REWARD mission,
            // which the redraw below picks up.
            SingletonMono<DataManager>.I.UpdateDailyMission(MissionName.NUMBER_OPEN_PANEL_DAILY_REWARD, 1);
        }
        else
        {
            return;
        }

        SyncData();
    }

    /// <summary>
    /// Loops over the rows, not over the config records, so records must hold at least as many
    /// entries as dailyTaskList.
    /// </summary>
    private bool SyncData()
    {
        bool hasClaimableData = false;
        bool doubleReward = SingletonMono<DataManager>.I.saveData.doubleDailyTaskReward;
        bool refreshReward = SingletonMono<DataManager>.I.saveData.refreshDailyTaskReward;

        int claimedTaskNum = 0;
        int totalTaskNum = dailyTaskList.Length;
        for (int i = 0; i < totalTaskNum; i++)
        {
            ConfigDailyMissionRecord record = ConfigDataManager.configDailyMission.records[i];
            DailyTaskData data = SingletonMono<DataManager>.I.GetDailyMission(record.id);

            dailyTaskList[i].OBJ_ZENIE.SetActive(record.reward_type == CurrencyType.ZENI);
            dailyTaskList[i].OBJ_DIAMOND.SetActive(record.reward_type == CurrencyType.DIAMOND);
            // With reward 50 and doubling on, the label reads "x100".
            dailyTaskList[i].LBL_REWARD.text = "x"+record.reward * (doubleReward ? 2 : 1);
            if (data.isClaimed)
            {
                dailyTaskList[i].LBL_TASK_PROGRESS.text = $"PROGRESS: {record.target}/{record.target}";
                dailyTaskList[i].LBL_CLAIM.text = "CLAIMED";
                dailyTaskList[i].BTN_CLAIM.interactable = false;
                claimedTaskNum++;
            }
            else
            {
                // A finished but unclaimed mission shows its target twice rather than a count
                // above it, e.g. 7 done of 5 shows 5/5.
                if (data.number >= record.target)
                {
                    dailyTaskList[i].LBL_TASK_PROGRESS.text = $"PROGRESS: {record.target}/{record.target}";
                    dailyTaskList[i].BTN_CLAIM.interactable = true;
                    hasClaimableData = true;
                }
                else
                {
                    dailyTaskList[i].LBL_TASK_PROGRESS.text = $"PROGRESS: {data.number}/{record.target}";
                    dailyTaskList[i].BTN_CLAIM.interactable = false;
                }
                dailyTaskList[i].LBL_CLAIM.text = "CLAIM";
            }
        }
        // Buttons that cannot be pressed are also drawn with the grayscale material.
        BTN_DAILY_TASK_X2.interactable = !doubleReward;
        BTN_DAILY_TASK_X2.image.material = BTN_DAILY_TASK_X2.interactable ? null :GlobalGUI.I.GrayscaleMaterial;
        // Refresh is offered only when every row is claimed and it has not been used; with 4 rows
        // and 3 claimed it stays disabled.
        BTN_DAILY_TASK_REFRESH.interactable = (!refreshReward && claimedTaskNum == totalTaskNum);
        BTN_DAILY_TASK_REFRESH.image.material = BTN_DAILY_TASK_REFRESH.interactable ? null : GlobalGUI.I.GrayscaleMaterial;
        return hasClaimableData;
    }

    public bool CheckDailyTask()
    {
        rectTransformThis = gameObject.GetComponent<RectTransform>();
        // Snaps the panel back to its parked spot (230, -255) on every call.
        rectTransformThis.anchoredPosition = new Vector2(this.isArrivedBound, openBound);
        if (!initialized)
        {
            SetClaimEvent();
            initialized = true;
        }
        return SyncData();
    }

    private void SetClaimEvent()
    {
        for (int i = 0, length = dailyTaskList.Length; i < length; i++)
        {
            // Copies i so each listener keeps its own row index instead of the shared loop
            // variable.
            int index = i;
            ConfigDailyMissionRecord record = ConfigDataManager.configDailyMission.records[i];
            dailyTaskList[i].LBL_TASK_DESCRIPTION.text = record.desciption;
            // Clears earlier listeners so repeated wiring does not stack OnClaim calls.
            dailyTaskList[i].BTN_CLAIM.onClick.RemoveAllListeners();
            dailyTaskList[i].BTN_CLAIM.onClick.AddListener(() =>
            {
                OnClaim(index);
            });
        }
    }
}
