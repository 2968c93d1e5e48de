/*
 * On enable, splits the semicolon-separated pack IDs and hides this object if any pack is owned;
 * the component then disables itself.
 */
using UnityEngine;

public class CheckIAP : MonoBehaviour
{
	public string IAPPackageIDs;

	void OnEnable()
	{
		var ids = IAPPackageIDs.Split(';');

		for (int i = 0; i < ids.Length; i++)
		{
			if (GameDataManager.I.IsBoughtIAPPack(ids[i]) || (ids[i] == "com.dragon.removeads" && AdsManager.I.IsBoughtRemoveAds()))
			{
				this.enabled = false;
				this.gameObject.SetActive(false);
				break;
			}
		}

		this.enabled = false;
	}
}
