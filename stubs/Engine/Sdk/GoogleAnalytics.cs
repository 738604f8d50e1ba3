// Stand-in for JALNEDOR.GoogleAnalytics (Google Analytics wrapper): records and prints purchases.
using System.Collections.Generic;
using UnityEngine;

namespace JALNEDOR
{
    public static class GoogleAnalytics
    {
        public static readonly List<string> Calls = new List<string>();

        public static void LogPurchase(int id, string productId, string productName, string category, string price, string quantity, string transactionId, string currency)
        {
            string call = "LogPurchase " + string.Join(" ", id, productId, productName, category, price, quantity, transactionId, currency);
            Calls.Add(call);
            Debug.Log("GoogleAnalytics." + call);
        }
    }
}
