// Stand-in for the in-app purchase store (SIS): only the members the game calls, written from its callers. Plain: no
// store is reached, so every purchase request is refused as not paid; only a test's own call marks a product bought.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SIS
{
    /// <summary>
    /// The products bought, kept in memory only (a restart forgets them).
    /// </summary>
    public static class DBManager
    {
        private static readonly HashSet<string> _purchased = new HashSet<string>();

        static DBManager()
        {
            EngineHost.Restarted += _purchased.Clear;
        }

        public static bool isPurchased(string id)
        {
            return _purchased.Contains(id);
        }

        /// <summary>
        /// A test's own call: records the product as bought, then reports it as the store does for a paid purchase
        /// (purchaseSucceededEvent, then purchaseProcessed).
        /// </summary>
        public static void SetPurchase(string id)
        {
            _purchased.Add(id);
            IAPManager.ReportPurchase(id);
        }
    }

    /// <summary>
    /// Sends purchase requests and reports what becomes of them through its static events.
    /// </summary>
    public static class IAPManager
    {
        public static event Action<string> purchaseRequestSent;
        public static event Action<string> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        public static event Action<string> purchaseProcessed;

        static IAPManager()
        {
            EngineHost.Restarted += () => purchaseRequestSent = purchaseSucceededEvent = purchaseFailedEvent = purchaseProcessed = null;
        }

        /// <summary>
        /// Announces the request (purchaseRequestSent), then refuses it (purchaseFailedEvent): nothing is ever paid.
        /// </summary>
        public static void PurchaseProduct(string id)
        {
            purchaseRequestSent?.Invoke(id);
            purchaseFailedEvent?.Invoke("The purchase of " + id + " was not paid.");
        }

        internal static void ReportPurchase(string id)
        {
            purchaseSucceededEvent?.Invoke(id);
            purchaseProcessed?.Invoke(id);
        }
    }
}
