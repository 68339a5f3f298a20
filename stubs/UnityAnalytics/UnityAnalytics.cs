// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics): nothing is sent; every call is recorded
// in UnityAnalytics.RecordedEvents (for tests to read) and answers Ok.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
    public enum AnalyticsResult
    {
        /// <summary>
        /// Unity's AnalyticsResult also has failure values, such as NotInitialized, which these
        /// calls can return in Unity but never return here.
        /// </summary>
        Ok
    }

    public static class UnityAnalytics
    {
        // One call: the method's name and its arguments in order.
        public sealed class Record
        {
            public readonly string Call;
            public readonly object[] Args;

            public Record(string call, params object[] args)
            {
                Call = call;
                Args = args;
            }
        }

        public static readonly List<Record> RecordedEvents = new List<Record>();

        public static AnalyticsResult StartSDK(string appId)
        {
            return Add("StartSDK", appId);
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            return Add("CustomEvent", customEventName, eventData);
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
        {
            return Add("Transaction", productId, amount, currency);
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            return Add("Transaction", productId, amount, currency, receiptPurchaseData, signature);
        }

        public static AnalyticsResult SetUserBirthYear(int birthYear)
        {
            return Add("SetUserBirthYear", birthYear);
        }

        private static AnalyticsResult Add(string call, params object[] args)
        {
            RecordedEvents.Add(new Record(call, args));
            return AnalyticsResult.Ok;
        }
    }
}
