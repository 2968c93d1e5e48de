using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one view at a time. A view comes from the prefab Resources/Views/<ViewIndex name>: the old
/// view walks out (PreWalkOut, WalkOut, then WalkedOut after its duration) and is destroyed, then
/// the new one is set up and walks in (Setup, PreWalkIn, WalkIn, then WalkedIn after its duration).
/// Each switch remembers the view it left, so SwitchPrevious can go back.
/// </summary>
public class ViewManager : SingletonMono<ViewManager>
{
    public ViewIndex currentViewIndex = ViewIndex.EmptyView;

    private View currentView;

    private readonly List<ViewIndex> history = new List<ViewIndex>();

    public static void SwitchView(ViewIndex viewIndex)
    {
        SwitchView(viewIndex, null);
    }

    public static void SwitchView(ViewIndex viewIndex, Action callback)
    {
        I.history.Add(I.currentViewIndex);
        I.StartCoroutine(I.Switch(viewIndex, null, callback));
    }

    public static void SwitchPrevious()
    {
        SwitchPrevious(null, null);
    }

    /// <summary>
    /// Goes back to the view the last switch left; with none left, to EmptyView.
    /// </summary>
    public static void SwitchPrevious(ViewParams viewParams, Action callback)
    {
        ViewIndex previous = GetPreviousView();
        if (I.history.Count > 0)
        {
            I.history.RemoveAt(I.history.Count - 1);
        }
        I.StartCoroutine(I.Switch(previous, viewParams, callback));
    }

    public static void BackEmptyWithView(ViewIndex viewIndex)
    {
        BackEmptyWithView(viewIndex, null, null);
    }

    /// <summary>
    /// Forgets the views behind and switches to viewIndex.
    /// </summary>
    public static void BackEmptyWithView(ViewIndex viewIndex, ViewParams viewParams, Action callback)
    {
        I.history.Clear();
        I.StartCoroutine(I.Switch(viewIndex, viewParams, callback));
    }

    public static void RefreshView()
    {
        if (I.currentView != null)
        {
            I.currentView.Refresh();
        }
    }

    public static ViewIndex GetPreviousView()
    {
        return I.history.Count > 0 ? I.history[I.history.Count - 1] : ViewIndex.EmptyView;
    }

    private IEnumerator Switch(ViewIndex viewIndex, ViewParams viewParams, Action callback)
    {
        View oldView = currentView;
        if (oldView != null)
        {
            if (!oldView.PreWalkOut())
            {
                yield break;
            }
            float duration = oldView.WalkOut();
            if (duration > 0)
            {
                yield return new WaitForSeconds(duration);
            }
            oldView.WalkedOut();
            Destroy(oldView.gameObject);
        }

        GameObject prefab = Resources.Load<GameObject>("Views/" + viewIndex);
        View view = Instantiate(prefab, transform).GetComponent<View>();
        view.viewID = viewIndex;
        currentView = view;
        currentViewIndex = viewIndex;
        view.Setup(viewParams);
        if (view.PreWalkIn())
        {
            float duration = view.WalkIn();
            if (duration > 0)
            {
                yield return new WaitForSeconds(duration);
            }
            view.WalkedIn();
        }
        if (callback != null)
        {
            callback();
        }
    }
}
