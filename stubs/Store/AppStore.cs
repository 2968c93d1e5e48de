// Stand-in for the app store's billing service (no store can be reached here): every purchase
// answers failed, unpaid. Only a test's own call to PayPurchases(true) makes it answer paid.
using System;

namespace Store
{
    public static class AppStore
    {
        static bool pays;

        /// <summary>For tests only: makes the following purchases answer paid (or unpaid again).</summary>
        public static void PayPurchases(bool paid) { pays = paid; }

        public static void Purchase(string productId, Action<bool> onResult)
        {
            Console.WriteLine("[Store] purchase " + productId + (pays ? ": paid" : ": not paid"));
            onResult(pays);
        }
    }
}
