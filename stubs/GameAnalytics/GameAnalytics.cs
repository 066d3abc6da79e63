// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK, old shape with nested enums): records one line per
// event in GameAnalytics.Recorded and logs it; nothing is sent. Plain; not the real SDK.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GA_Progression
    {
        public enum GAProgressionStatus
        {
            GAProgressionStatusStart,
            GAProgressionStatusComplete,
            GAProgressionStatusFail
        }
    }

    public class GA_Resource
    {
        public enum GAResourceFlowType
        {
            GAResourceFlowTypeSource,
            GAResourceFlowTypeSink
        }
    }

    public class GA_Setup
    {
        public enum GAGender
        {
            male,
            female
        }
    }

    public static class GameAnalytics
    {
        /// <summary>
        /// Stand-in only: one line per event given, oldest first, e.g. "Progression:Complete:pack1:level2:3".
        /// </summary>
        public static readonly List<string> Recorded = new List<string>();

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01,
            string progression02)
        {
            Record("Progression", Status(status), progression01, progression02);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01,
            string progression02, int score)
        {
            Record("Progression", Status(status), progression01, progression02, score);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01,
            string progression02, string progression03, int score)
        {
            Record("Progression", Status(status), progression01, progression02, progression03, score);
        }

        public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount,
            string itemType, string itemId)
        {
            string flow = flowType.ToString().Replace("GAResourceFlowType", "");
            Record("Resource", flow, currency, amount, itemType, itemId);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId,
            string cartType)
        {
            Record("Business", currency, amount, itemType, itemId, cartType);
        }

        public static void NewDesignEvent(string eventName)
        {
            Record("Design", eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Record("Design", eventName, eventValue);
        }

        public static void SetFacebookId(string facebookId)
        {
            Record("User", "FacebookId", facebookId);
        }

        public static void SetGender(GA_Setup.GAGender gender)
        {
            Record("User", "Gender", gender);
        }

        public static void SetBirthYear(int birthYear)
        {
            Record("User", "BirthYear", birthYear);
        }

        private static string Status(GA_Progression.GAProgressionStatus status)
        {
            return status.ToString().Replace("GAProgressionStatus", "");
        }

        /// <summary>
        /// Unlike the SDK, which checks each event's fields and drops an invalid event, this stub
        /// records every call as given, with its parts joined by colons and numbers written in
        /// invariant culture, so an amount of 2.5 gives "2.5" and never "2,5".
        /// </summary>
        private static void Record(params object[] parts)
        {
            string[] texts = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                texts[i] = System.Convert.ToString(parts[i], CultureInfo.InvariantCulture);
            }
            string line = string.Join(":", texts);
            Recorded.Add(line);
            Debug.Log("GameAnalytics: " + line);
        }
    }
}
