// Stands in for the GameAnalytics Unity SDK (GameAnalytics, GA_Design, GA_Progression, GA_Resource): events are kept in a list; nothing is sent.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Each call becomes one colon-joined entry in Events, for example a Start progression with
    /// "w1", "l2", "s3" gives "Progression:GAProgressionStatusStart:w1:l2:s3"; nothing reaches
    /// GameAnalytics.
    /// </summary>
    public class GameAnalytics
    {
        /// <summary>Every event, as "Kind:field:field:...".</summary>
        public static readonly List<string> Events = new List<string>();

        public static string CustomDimension01;

        public static void SetCustomDimension01(string customDimension)
        {
            CustomDimension01 = customDimension;
        }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string signature, string publicKey)
        {
            // The signature and publicKey arguments are dropped here, so the receipt validation
            // the real SDK does with them never happens.
            Add("Business", currency, amount.ToString(), itemType, itemId, cartType);
        }

        internal static void Add(params string[] fields)
        {
            Events.Add(string.Join(":", fields));
        }
    }

    public static class GA_Design
    {
        public static void NewEvent(string eventName)
        {
            GameAnalytics.Add("Design", eventName);
        }

        public static void NewEvent(string eventName, float eventValue)
        {
            GameAnalytics.Add("Design", eventName, eventValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public static class GA_Progression
    {
        public enum GAProgressionStatus
        {
            GAProgressionStatusStart,
            GAProgressionStatusComplete,
            GAProgressionStatusFail,
        }

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03)
        {
            GameAnalytics.Add("Progression", progressionStatus.ToString(), progression01, progression02, progression03);
        }

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            GameAnalytics.Add("Progression", progressionStatus.ToString(), progression01, progression02, progression03, score.ToString());
        }
    }

    public static class GA_Resource
    {
        public enum GAResourceFlowType
        {
            GAResourceFlowTypeSource,
            GAResourceFlowTypeSink,
        }

        public static void NewEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            GameAnalytics.Add("Resource", flowType.ToString(), currency, amount.ToString(System.Globalization.CultureInfo.InvariantCulture), itemType, itemId);
        }
    }
}
