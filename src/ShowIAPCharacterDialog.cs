/*
 * Previews an IAP character on a Spine skeleton with two buttons, one switching to a sale pack
 * dialog and one buying the IAP pack, both taken from ShowIAPCharacterDialogParams.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class ShowIAPCharacterDialog : BaseDialog
{
    public SkeletonGraphic CharacterImage;
    public Button SalePackButton;
    public Button BuyButton;

    public override void Setup(DialogParams dialogParams)
    {
        ShowIAPCharacterDialogParams param = dialogParams as ShowIAPCharacterDialogParams;
        CharacterImage.Skeleton.SetSkin(param.SkinName);
        // Resets slot attachments so the newly set skin shows at once.
        CharacterImage.Skeleton.SetSlotsToSetupPose();
        // Integer Random.Range excludes 4, so one of idle_1_1, idle_2_1 or idle_3_1 loops on track
        // 0.
        CharacterImage.AnimationState.SetAnimation(0, string.Format("idle_{0}_1", Random.Range(1, 4)), true);

        SalePackButton.onClick.RemoveAllListeners();
        SalePackButton.onClick.AddListener(() =>
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            DialogManager.Hide();
            DialogManager.Show(param.PackDialog);
        });

        BuyButton.onClick.RemoveAllListeners();
        BuyButton.onClick.AddListener(() =>
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            DialogManager.Hide();
            SingletonMono<ShopManager>.I.BuyAGamePack(param.IAPIndex);
        });
    }
}
