// Stand-in for IGAWorksManager and the IGAWorks Adbrix plugin's currency enum: records and prints purchases.
using System.Collections.Generic;
using UnityEngine;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public class Adbrix
        {
            public enum Currency
            {
                JP_JPY
            }
        }
    }
}

public static class IGAWorksManager
{
    public static readonly List<string> Calls = new List<string>();

    public static void Purchase(string orderId, string productId, string productName, int price, int quantity, IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency currency, string category)
    {
        string call = "Purchase " + string.Join(" ", orderId, productId, productName, price, quantity, currency, category);
        Calls.Add(call);
        Debug.Log("IGAWorksManager." + call);
    }
}
