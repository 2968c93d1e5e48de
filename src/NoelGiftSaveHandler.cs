/*
 * Keeps one NoelGiftManager.SaveData record for the save system. RegisterSaveData lists this
 * object under the "noel_gift" key as mandatory data, SetData builds the record from JSON text,
 * GetData hands it back, and Init and SaveProgress ask SaveGameManager to save.
 */
using RalraLia;
using UnityEngine;

public class NoelGiftSaveHandler : ISaveData
{
	public static string sNoelGiftFighter = "Boss61";

	private NoelGiftManager.SaveData saveData;

	public bool CanClaimGift()
	{
		return true;
	}
	public void RegisterSaveData()
	{
		SaveGameManager.I.RegisterMandatoryData("noel_gift", this);
	}
	public void Init()
	{
		SaveGameManager.I.Save(true, true);
	}
	public bool IsClaimedGift()
	{
		return true;
	}
	/// <summary>
	/// Null until SetData has been called.
	/// </summary>
	public object GetData()
	{
		return this.saveData;
	}
	public void SetData(string data)
	{
		// Null or empty text gets a fresh default record instead of being parsed.
		if (string.IsNullOrEmpty(data))
		{
			this.saveData = new NoelGiftManager.SaveData();
		}
		else
		{
			this.saveData = JsonUtility.FromJson<NoelGiftManager.SaveData>(data);
		}
	}

	public void SaveProgress()
	{
		SaveGameManager.I.Save(true, true);
	}
}
