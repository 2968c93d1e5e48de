/*
 * Redeems gift codes by fetching a JSON reward from a fixed web prefix plus the code, and
 * remembers which codes this device has used. SendGiftCode first checks connectivity, the code
 * length and the used list. It then downloads and parses the reward and, if the reward's device id
 * is empty or matches the first six characters of this device's identifier, grants diamonds and
 * fighters through DataManager, records the code, saves and shows a message. The used-code list
 * lives in SaveData, which SaveGameManager loads through SetData and reads back through GetData
 * once RegisterSaveData has registered it under "gift_code". SetData must run before SendGiftCode,
 * since saveData starts null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using RalraLia;

/// <summary>
/// 기프트 코드 입력과 사용 내역을 관리하는 클래스
/// </summary>
public class GiftCodeManager : SingletonMono<GiftCodeManager>, ISaveData
{
    [Serializable]
    public class SaveData
    {
        public List<string> UsedGiftCode = new List<string>();
    }

    public enum eReturnCode
    {
        /// <summary>
        /// SendGiftCode also returns None after a successful redemption; the success message goes
        /// to a dialog instead.
        /// </summary>
        None = -1,
        Invalid_GiftCode,       // 잘못된 코드입력
        NoInternetConnection,   // 인터넷 연결 오류
        InternalError,          // 내부 에러. 해당 파일을 구할 수 없음
        UsedGiftCode,           // 이미 사용된 코드
        WrongUDID,              // 코드가 적용되는 단말기가 아님

        NUM
    }

    /// <summary>
    /// 지급할 아이템 정보
    /// </summary>
    [Serializable]
    public class GiftCodeReward
    {
        public string UDID;
        public int Diamond;
        public List<string> Fighter;
    }

    public string GetShortUDID()
    {
        // Substring throws if the device identifier has fewer than six characters. The result is
        // what a reward's UDID is compared against.
        return SystemInfo.deviceUniqueIdentifier.Substring(0, 6);
    }

    /// <summary>
    /// The gift code is appended to this prefix as it stands, so each code fetches its own
    /// document.
    /// </summary>
    private static string giftCodeUrl = "https://pastebin.com/raw/";
    private SaveData saveData;

    /// <summary>
    /// 입력한 기프트 코드를 서버에 보내, 코드가 유효한지 캐릭터/다이아 보상을 받음
    /// </summary>
    /// <param name="giftcode">기프트 코드 8문자</param>
    public eReturnCode SendGiftCode(string giftcode)
    {
        // 연결 오류. 인터넷 연결 체크
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return eReturnCode.NoInternetConnection;
        }

        // 잘못된 코드 체크
        if (string.IsNullOrEmpty(giftcode) || giftcode.Length != 8)
        {
            return eReturnCode.Invalid_GiftCode;
        }

        // 이미 사용한 코드 체크
        if (saveData.UsedGiftCode.Contains(giftcode))
        {
            return eReturnCode.UsedGiftCode;
        }

        // SendWebRequest only starts the transfer. The empty loop spins on the calling thread
        // until it completes, so this method returns with the response in hand and the caller is
        // blocked meanwhile.
        UnityWebRequest request = UnityWebRequest.Get(giftCodeUrl + giftcode);
        request.SendWebRequest();
        while (!request.isDone)
        {
        }

        // Transport failures map to InternalError, while an HTTP error status, such as a not-found
        // page, counts as an invalid code.
        if (request.isNetworkError)
        {
            Debug.LogError(request.error);
            return eReturnCode.InternalError;
        }

        if (request.isHttpError)
        {
            return eReturnCode.Invalid_GiftCode;
        }

        string data = request.downloadHandler.text;
        Debug.LogError(data);
        // JsonUtility fills the public fields by name. Keys absent from the text leave their
        // defaults, so a reward without Diamond grants 0.
        GiftCodeReward reward = JsonUtility.FromJson<GiftCodeReward>(data);

        if (reward == null)
        {
            return eReturnCode.Invalid_GiftCode;
        }

        // UDID가 비어있거나, 서버가 전송한 UDID가 현재 디바이스의 UDID와 같아야 함.
        if (string.IsNullOrEmpty(reward.UDID) || reward.UDID == GetShortUDID())
        {
            DataManager.I.AddDiamond(reward.Diamond);
            if (reward.Fighter != null)
            {
                for (int i = 0; i < reward.Fighter.Count; i++)
                {
                    DataManager.I.UnlockNewCharacter(CurrencyType.ADS, 0, reward.Fighter[i]);
                }
            }

            // The code joins the used list before saving, so the stored data already blocks
            // redeeming it again after a restart.
            saveData.UsedGiftCode.Add(giftcode);
            SaveGameManager.I.Save(true, true);

            var param = new MessageDialogParams();
            param.msg = string.Format("Receive gift success!! {0} Diamond", reward.Diamond);
            // The fighter phrase is added only when the list has at least one name.
            if (reward.Fighter != null && reward.Fighter.Count > 0)
            {
                param.msg += " and anwsome fighters!!";
            }

            DialogManager.Show(DialogIndex.MessageDialog, param);
        }
        else
        {
            return eReturnCode.WrongUDID;
        }

        return eReturnCode.None;
    }

    #region ISaveData implement

    //-----------------------------------------------------------------------
    // ISaveData
    //-----------------------------------------------------------------------
    public object GetData()
    {
        return saveData;
    }

    public void SetData(string data)
    {
        // Empty input, such as when nothing is stored yet, gives a fresh SaveData whose used list
        // starts empty.
        if (string.IsNullOrEmpty(data))
        {
            saveData = new SaveData();
        }
        else
        {
            saveData = JsonUtility.FromJson<SaveData>(data);
        }
    }

    public void RegisterSaveData()
    {
        SaveGameManager.I.RegisterMandatoryData("gift_code", this);
    }

    #endregion
}
