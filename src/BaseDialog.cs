/*
 * Base for dialogs: on Awake it finds the child named Content, and it gives subclasses empty
 * Setup, WalkIn and WalkOut hooks plus a back handler that clicks and hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseDialog : CachedMonoBehaviour
{
    public DialogIndex dialogID;
    public List<Texture2D> texturesUnloadWhenDestroy;
    protected RectTransform contentRect;

    void Awake()
    {
        // If no child is named Content, Find returns null and this line throws.
        contentRect = transform_.Find("Content").GetComponent<RectTransform>();
    }

    public virtual void Setup(DialogParams dialogParams)
    {
    }

    public virtual void WalkIn()
    {
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }

    public virtual void WalkOut()
    {
    }
}
