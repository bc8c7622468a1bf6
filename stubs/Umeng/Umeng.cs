// Stand-in for the Umeng analytics SDK (Umeng.Analytics and Umeng.GA): nothing is sent; each call
// is written to the log with its arguments. Written from the game's calls; it is not Umeng's code.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void Start() { Debug.Log("Umeng.Analytics.Start()"); }

        public static void Event(string eventId) { Debug.Log("Umeng.Analytics.Event(" + eventId + ")"); }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            string attrs = string.Join(", ", attributes.Select(kv => kv.Key + "=" + kv.Value));
            Debug.Log("Umeng.Analytics.Event(" + eventId + ", {" + attrs + "}, " + value + ")");
        }
    }

    public static class GA
    {
        public enum PaySource { AppStore = 1, 支付宝 = 2, Paypal = 9 }

        public static void SetUserLevel(int level) { Debug.Log("Umeng.GA.SetUserLevel(" + level + ")"); }

        public static void Use(string item, int amount, double price)
        {
            Debug.Log("Umeng.GA.Use(" + item + ", " + amount + ", " + price.ToString(CultureInfo.InvariantCulture) + ")");
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Debug.Log("Umeng.GA.Pay(" + cash.ToString(CultureInfo.InvariantCulture) + ", " + source + ", " + coin.ToString(CultureInfo.InvariantCulture) + ")");
        }
    }
}
