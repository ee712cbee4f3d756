// Stand-in for the GameAnalytics SDK: it records and logs what it is sent; nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }

    public enum GAResourceFlowType { Source, Sink }

    public static class GameAnalytics
    {
        public static readonly List<string> Sent = new List<string>();

        static void Record(string what)
        {
            Sent.Add(what);
            Debug.Log("GameAnalytics: " + what);
        }

        public static void NewDesignEvent(string eventName) { Record("design " + eventName); }

        public static void NewDesignEvent(string eventName, float eventValue) { Record("design " + eventName + " " + eventValue); }

        public static void NewProgressionEvent(GAProgressionStatus status, string p1, string p2, string p3, int score)
        {
            Record("progression " + status + " " + p1 + "/" + p2 + "/" + p3 + " " + score);
        }

        /// <summary>
        /// The cart type, receipt and signature are dropped here; only currency, amount, item type
        /// and item id are recorded.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Record("business " + currency + " " + amount + " " + itemType + " " + itemId);
        }

        public static void NewResourceEvent(GAResourceFlowType flow, string currency, float amount, string itemType, string itemId)
        {
            Record("resource " + flow + " " + currency + " " + amount + " " + itemType + " " + itemId);
        }
    }
}
