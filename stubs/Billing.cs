// Stand-in for the store's billing service: there is no store here, so a purchase answers unpaid.
// Only code among the tests sets Answer to anything else.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        /// <summary>Whether the purchase of a product id went through.</summary>
        public static Func<string, bool> Answer = productId => false;

        public static void Purchase(string productId, Action<bool> onPaid)
        {
            var paid = Answer(productId);
            Debug.Log("Billing: " + productId + (paid ? " paid" : " not paid"));
            onPaid(paid);
        }
    }
}
