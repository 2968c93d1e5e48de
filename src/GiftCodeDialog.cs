/*
 * Lets the player enter a gift code, passes it to GiftCodeManager and reports any failing return
 * code in a MessageDialog; Setup shows the device's short ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftCodeDialog : BaseDialog
{
    public InputField GiftCodeField;
    public Text DeviceIDText;

    public override void Setup(DialogParams dialogParams)
    {
        DeviceIDText.text = string.Format("User ID: {0}", SingletonMono<GiftCodeManager>.I.GetShortUDID());
    }

    public void OnClose()
    {
        DialogManager.Hide();
    }

    public void OnUse()
    {
        string giftCode = GiftCodeField.text;

        GiftCodeManager.eReturnCode returnCode = SingletonMono<GiftCodeManager>.I.SendGiftCode(giftCode);
        // Cleared whatever the result, so a failed code must be retyped.
        GiftCodeField.text = string.Empty;

        // None counts as success and needs no message.
        if (returnCode == GiftCodeManager.eReturnCode.None)
            return;

        DialogManager.Show(DialogIndex.MessageDialog, new MessageDialogParams
        {
            msg = string.Format("Giftcode error: {0}!!", returnCode.ToString())
        });
    }
}
