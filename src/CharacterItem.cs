/*
 * Draws one character slot in a menu. ShowData loads the avatar by name and greys out the slot for
 * a locked character. ShowLock hides the avatar behind the unknown background, and SetChoosed
 * swaps between the active, normal and trial backgrounds. The unlocked flag that ShowData stores
 * is later read by SetChoosed and IsUnlocked, so ShowData should run first.
 */
using Framework.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class CharacterItem : MonoBehaviour
{
    public Sprite SPR_ACTIVE;
    public Sprite SPR_NORMAL;
    public Sprite SPR_UNKNOW;
    public Sprite SPR_TRIAL;
    public Button BTN_CHOOSE;

    public Image IMG_BG;
    public Image IMG_AVATAR;

    bool isUnlocked;
    /// <summary>
    /// Static, so one setting covers every slot; ShowData and SetChoosed read it only when they
    /// run, so changing it does not restyle slots already drawn.
    /// </summary>
    public static bool TRIAL_MODE = false;

    public void ShowData(string image, bool isUnlocked)
    {
        // Loads from the Resources folder path UI/MenuAvatar/<image>.
        IMG_AVATAR.sprite = Resources.Load<Sprite>(string.Format("UI/MenuAvatar/{0}", image));
        IMG_AVATAR.preserveAspect = true;
        IMG_AVATAR.gameObject.SetActive(true);
        this.isUnlocked = isUnlocked;
        if (isUnlocked || TRIAL_MODE)
        {
            IMG_AVATAR.material = null;
            IMG_BG.material = null;
        }
        else
        {
            IMG_AVATAR.material = GlobalGUI.I.GrayscaleMaterial;
            IMG_BG.material = GlobalGUI.I.GrayscaleMaterial;
        }
    }

    public void ShowLock()
    {
        IMG_AVATAR.gameObject.SetActive(false);
        IMG_BG.sprite = SPR_UNKNOW;
    }

    public void SetChoosed(bool isChoosed)
    {
        if (isChoosed)
        {
            // Choosing a slot removes the grayscale even when the character is locked.
            IMG_AVATAR.material = null;
            IMG_BG.material = null;
            IMG_BG.sprite = SPR_ACTIVE;
        }
        else
        {
            // The trial background appears only for a locked slot while TRIAL_MODE is on;
            // otherwise the normal background is used.
            IMG_BG.sprite = TRIAL_MODE && !isUnlocked ? SPR_TRIAL : SPR_NORMAL;
        }
    }

    public bool IsUnlocked
    {
        get
        {
            return isUnlocked;
        }
    }
}
