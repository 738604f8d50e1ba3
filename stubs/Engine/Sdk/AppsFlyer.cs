// Stand-in for JALNEDOR.AppsFlyerManager (AppsFlyer attribution wrapper): records and prints purchases.
using System.Collections.Generic;
using UnityEngine;

namespace JALNEDOR
{
    public static class AppsFlyerManager
    {
        public static readonly List<string> Calls = new List<string>();

        public static void Purchase(string currency, string price)
        {
            string call = "Purchase " + currency + " " + price;
            Calls.Add(call);
            Debug.Log("AppsFlyerManager." + call);
        }
    }
}
