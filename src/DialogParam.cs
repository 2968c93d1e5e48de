using UnityEngine;
using System;

/// <summary>
/// This is an empty base type. Each dialog's Setup receives it and is expected to cast it to its
/// own subclass.
/// </summary>
public class DialogParams
{

}

public class ShowIAPCharacterDialogParams : DialogParams
{
    public string SkinName;
    public int IAPIndex;
    /// <summary>
    /// This holds the dialog id to go back to or open alongside this character's purchase.
    /// </summary>
    public DialogIndex PackDialog;
}

/// <summary>
/// Lop dialog hien thi thong tin trong game trong quá trình chay.
/// </summary>
public class MessageDialogParams : DialogParams
{
    public string msg;
    public Action OnButtonOK;
}

public class MessageWithOptionDialogParams : DialogParams
{
    public string msg;
    public Action OnOptionButton;
    public Action OnBackButton;
    public string option;
	public string defaultOption;
    /// <summary>
    /// This flag selects the ad-watching form of the option button.
    /// </summary>
    public bool isWatchAds;
}

public class BuyZeniDialogParams : DialogParams
{
    public int zeni;
}

public class BuyDiamondDialogParams : DialogParams
{
    public int diamond;
}

public class BuyStarterPackDialogParams : DialogParams
{
    public int zeni;
    public int diamond;
    public string fighter;
}

/// <summary>
/// Lop dialog hien thi Yes, No.
/// </summary>
public class YesNoDialogParams : DialogParams
{
    public string msg;
    /// <summary>
    /// Either action may be left null when that button needs no handler.
    /// </summary>
    public Action OnYesOption;
    public Action OnNoOption;
}
