/*
 * Keeps a stack of pooled UI dialogs on a singleton. New dialogs are shown on top, and hiding the
 * top one brings back the one below it. Start waits one frame, then InitializeDialogs gets the
 * "DialogManager" spawn pool and fills the id-to-prefab-name table that ShowInternal reads, so
 * Show needs that step done first. Show spawns the prefab, parents it under this object, pushes it
 * on listView and makes it currentView before it walks in. Hide and HideAndRun accept only
 * currentView: it walks out, is despawned and its listed textures are unloaded, then the dialog
 * below it becomes current again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using PathologicalGames;
using System;
public class DialogManager : SingletonMono<DialogManager>
{
    /// <summary>
    /// Maps each dialog id to the prefab name spawned from the pool; an id with no entry here makes
    /// the dictionary lookup in ShowInternal throw.
    /// </summary>
    Dictionary<DialogIndex, string> viewPrefabFileDictionary;
    /// <summary>
    /// Open dialogs in the order they were shown; the last element is the top one.
    /// </summary>
    List<BaseDialog> listView;
    /// <summary>
    /// Top dialog, or null when listView is empty; HideInternal compares against it to refuse
    /// hiding any other dialog.
    /// </summary>
    BaseDialog currentView;

    /// <summary>
    /// Lay ve dialog dang active cua DialogManager
    /// </summary>
    public static BaseDialog CurrentDialog()
    {
        // Returns null before the first Show and after the last open dialog is hidden.
        return I.currentView;
    }

    SpawnPool poolManager;

    void InitializeDialogs()
    {
        poolManager = PoolManager.Pools["DialogManager"];

        viewPrefabFileDictionary = new Dictionary<DialogIndex, string>();

#region Origin prefab
        viewPrefabFileDictionary[DialogIndex.MessageDialog] = "MessageDialog";
        viewPrefabFileDictionary[DialogIndex.ExitGameDialog] = "ExitGameDialog";
        viewPrefabFileDictionary[DialogIndex.DailyLoginDialog] = "DailyLoginDialog";
        viewPrefabFileDictionary[DialogIndex.BuyZeniDialog] = "BuyZeniDialog";
        viewPrefabFileDictionary[DialogIndex.MessageWithOptionDialog] = "MessageWithOptionDialog";
        viewPrefabFileDictionary[DialogIndex.BuyDiamondDialog] = "BuyDiamondDialog";
        viewPrefabFileDictionary[DialogIndex.BuyStarterPackDialog] = "BuyStarterPackDialog";
        viewPrefabFileDictionary[DialogIndex.BuyComboPack1Dialog] = "BuyComboPack1Dialog";
        viewPrefabFileDictionary[DialogIndex.BuyComboPack2Dialog] = "BuyComboPack2Dialog";
        viewPrefabFileDictionary[DialogIndex.YesNoDialog] = "YesNoDialog";
        viewPrefabFileDictionary[DialogIndex.BoosterDialog] = "BoosterDialog";
        viewPrefabFileDictionary[DialogIndex.AchievementDialog] = "AchievementDialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPack1Dialog] = "BuyFighterPack1Dialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPack2Dialog] = "BuyFighterPack2Dialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPack3Dialog] = "BuyFighterPack3Dialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPack4Dialog] = "BuyFighterPack4Dialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPack50Dialog] = "BuyFighterPack50Dialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPackAllDialog] = "BuyFighterPackAllDialog";
        viewPrefabFileDictionary[DialogIndex.RatingDialog] = "RatingDialog";
        viewPrefabFileDictionary[DialogIndex.GiftCodeDialog] = "GiftCodeDialog";
        viewPrefabFileDictionary[DialogIndex.NoelPackDialog] = "NoelPackDialog";
        viewPrefabFileDictionary[DialogIndex.NoelGiftDialog] = "NoelGiftDialog";
        viewPrefabFileDictionary[DialogIndex.BoosterDialogAfterBuyIAP] = "BoosterDialogAfterBuyIAP";
        viewPrefabFileDictionary[DialogIndex.DailyRewardDialog] = "DailyRewardDialog";
        viewPrefabFileDictionary[DialogIndex.HelpDialog] = "HelpDialog";
        viewPrefabFileDictionary[DialogIndex.ShowIAPCharacterDialog] = "ShowIAPCharacterDialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPack5Dialog] = "BuyFighterPack5Dialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPack6Dialog] = "BuyFighterPack6Dialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPack7Dialog] = "BuyFighterPack7Dialog";
        viewPrefabFileDictionary[DialogIndex.BuyFighterPack8Dialog] = "BuyFighterPack8Dialog";
        viewPrefabFileDictionary[DialogIndex.PremiumVersionDialog] = "PremiumVersionDialog";
        viewPrefabFileDictionary[DialogIndex.BuyNewFighterPackD1] = "BuyNewFighterPackD1";
        viewPrefabFileDictionary[DialogIndex.BuyNewFighterPackD2] = "BuyNewFighterPackD2";
        viewPrefabFileDictionary[DialogIndex.BuyNewFighterPackD3] = "BuyNewFighterPackD3";
        viewPrefabFileDictionary[DialogIndex.BuyNewFighterPackD4] = "BuyNewFighterPackD4";
        // The four trial-fight ids reuse the fighter-pack prefabs, so their spawned views differ
        // only by the dialogID assigned in ShowInternal.
        viewPrefabFileDictionary[DialogIndex.TrialFightDialog] = "BuyFighterPack1Dialog";
        viewPrefabFileDictionary[DialogIndex.TrialFightDialog2] = "BuyFighterPack2Dialog";
        viewPrefabFileDictionary[DialogIndex.TrialFightDialog3] = "BuyFighterPack3Dialog";
        viewPrefabFileDictionary[DialogIndex.TrialFightDialog4] = "BuyFighterPack4Dialog";
#endregion


        listView = new List<BaseDialog>();
        currentView = null;
    }
    public static void Show(DialogIndex dialogID)
    {
        Show(dialogID, null);
    }

    public static void Show(DialogIndex dialogID, DialogParams @params)
    {
        I.ShowInternal(dialogID, @params);
    }
    void ShowInternal(DialogIndex dialogID, DialogParams @params)
    {
        // Showing an id that is already open spawns another instance and pushes it on top as well.
        BaseDialog view = poolManager.Spawn(viewPrefabFileDictionary[dialogID]).GetComponent<BaseDialog>();
        if (view == null)
        {
            Debug.LogError("View prefab not found " + dialogID.ToString());
            return;
        }
        // SetParent keeps world position by default, so local scale and position are reset
        // afterwards to put the dialog at this object's origin at unit scale.
        view.transform_.SetParent(gameObject.transform);
        view.transform_.localScale = Vector3.one;
        view.transform_.localPosition = Vector3.zero;
        view.dialogID = dialogID;
        // The parameters are null when the one-argument Show was used, so Setup receives null for
        // dialogs opened that way.
        view.Setup(@params);
        // Moving it to the last sibling draws it above earlier dialogs under the same parent,
        // which matches its place at the end of listView.
        view.transform.SetAsLastSibling();
        listView.Add(view);
        currentView = view;
        // The coroutine reads currentView when it runs, which is the view just assigned.
        StartCoroutine("ExecuteWalkIn");
    }

    /// <summary>
    /// Initialization waits for the end of the first frame, so Show calls made before then find
    /// poolManager and the prefab table still unset.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        this.InitializeDialogs();
    }

    /// <summary>
    /// Ẩn dialog đang active
    /// </summary>
    public static void Hide()
    {
        HideAndRun(I.currentView, null);
    }

    /// <summary>
    /// Ẩn dialog truyền vào
    /// </summary>
    public static void Hide(BaseDialog dialog)
    {
        HideAndRun(dialog, null);
    }

    /// <summary>
    /// Ẩn dialog truyền vào (phải là dialog đang active), hiển thị lại dialog trước đó
    /// và gọi callback sau khi ẩn xong.
    /// </summary>
    public static void HideAndRun(BaseDialog dialog, System.Action callback)
    {
        I.HideInternal(dialog, callback);
    }

    IEnumerator ExecuteWalkIn()
    {
        if (currentView != null)
        {
            currentView.WalkIn();
        }
        yield break;
    }
    IEnumerator ExecuteWalkOut()
    {
        if (currentView != null)
        {
            currentView.WalkOut();
        }
        yield break;
    }
    void HideInternal(BaseDialog dialog, System.Action callback)
    {
        if (dialog == null)
        {
            return;
        }
        // Only the top dialog can be hidden; any other request is logged and ignored, which leaves
        // the stack unchanged.
        if (dialog != currentView)
        {
            Debug.LogError("[DialogManager] Hide wrong dialog!!!");
            Debug.LogError("Current dialog: " + (currentView != null ? currentView.dialogID : DialogIndex.None));
            Debug.LogError("Hide dialog: " + dialog.dialogID);
            return;
        }
        // StartCoroutine runs ExecuteWalkOut up to its first yield at once, so WalkOut is called
        // on the dialog while it is still current and before it is despawned.
        StartCoroutine(ExecuteWalkOut());
        listView.Remove(dialog);
        if (poolManager.IsSpawned(dialog.gameObject.transform))
        {
            poolManager.Despawn(dialog.gameObject.transform);
        }
        Resources.UnloadUnusedAssets();
        // currentView still refers to the dialog being hidden here, so these are its own textures
        // being unloaded.
        if(currentView != null){
            for(int i = 0; i < currentView.texturesUnloadWhenDestroy.Count; i++)
            {
                if(currentView.texturesUnloadWhenDestroy[i] != null)
                {
                    Resources.UnloadAsset(currentView.texturesUnloadWhenDestroy[i]);
                }
            }
            Resources.UnloadUnusedAssets();
        }
        if (listView.Count > 0)
        {
            // Example: with A then B open, hiding B leaves listView as [A], so A becomes current
            // and walks in again.
            currentView = listView[listView.Count - 1];
            StartCoroutine("ExecuteWalkIn");
        }
        else
        {
            currentView = null;
        }
        // The callback runs after the previous dialog is restored, so it already sees the new
        // currentView.
        if (callback != null)
        {
            callback();
        }
    }
}
