/*
 * Sets one shop entry's visuals. SetUnlocked switches between the unlock button plus store link
 * and an unlocked marker. SetPrice picks the currency icon, the text and the button sprite from a
 * CurrencyType.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public Sprite NormalSprite, AdsSprite;

    public Text DisplayText;
    public Button BTN_UNLOCK;
    public SkeletonGraphic IMG_FIGHTER;
    public Text LBL_PRICE;
    public Image IMG_ZENIE, IMG_DIAMOND;
    public GameObject OBJ_UNLOCKED, OBJ_GOTOSTORE;
    public Text VIEWADS;

    [HideInInspector]
    public int fighterIndex;

    public void SetUnlocked(bool isUnlocked)
    {
        // When unlocked, only OBJ_UNLOCKED shows; otherwise the button and OBJ_GOTOSTORE show.
        BTN_UNLOCK.gameObject.SetActive(!isUnlocked);
        OBJ_UNLOCKED.SetActive(isUnlocked);
        OBJ_GOTOSTORE.SetActive(!isUnlocked);
    }

    public void SetPrice(CurrencyType type, int amount, int currentAmong)
    {
        // Both ad types hide both icons, since neither matches ZENI or DIAMOND.
        IMG_ZENIE.gameObject.SetActive(type == CurrencyType.ZENI);
        IMG_DIAMOND.gameObject.SetActive(type == CurrencyType.DIAMOND);

        if (type == CurrencyType.ADS)
        {
            Vector3 tempPos = LBL_PRICE.transform.localPosition;
            // The shifted x stays when a later call takes the else branch, because that branch
            // never resets it.
            tempPos.x = 19f;

            LBL_PRICE.transform.localPosition = tempPos;
            LBL_PRICE.gameObject.SetActive(false);
            VIEWADS.gameObject.SetActive(true);
            VIEWADS.text = string.Format("View total {0} Ads\nto unlock", amount);

            BTN_UNLOCK.image.sprite = AdsSprite;
        }
        else if (type == CurrencyType.DIRECT_ADS)
        {
            Vector3 tempPos = LBL_PRICE.transform.localPosition;
            tempPos.x = 19f;
            LBL_PRICE.transform.localPosition = tempPos;

            LBL_PRICE.gameObject.SetActive(false);
            VIEWADS.gameObject.SetActive(true);
            // Only this branch uses currentAmong; for example, 2 and 5 give "View 2/5 Ads".
            VIEWADS.text = string.Format("View {0}/{1} Ads\nto unlock", currentAmong, amount);

            BTN_UNLOCK.image.sprite = AdsSprite;
        }
        else
        {
            LBL_PRICE.gameObject.SetActive(true);
            VIEWADS.gameObject.SetActive(false);
            // For example, amount 500 shows "x500".
            LBL_PRICE.text = string.Format("x{0}", amount);

            BTN_UNLOCK.image.sprite = NormalSprite;
        }
    }
}
