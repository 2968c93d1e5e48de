using Store;

namespace RalraLia.IAP
{
	/// <summary>
	/// Buys a package from the app store and answers the result to the caller.
	/// </summary>
	public class IAPManager : Singleton<IAPManager>
	{
		public delegate void CallbackDelegate(bool success, string packageID);

		public void PurchaseItem(string packageID, CallbackDelegate callback)
		{
			AppStore.Purchase(packageID, success => callback(success, packageID));
		}
	}
}
