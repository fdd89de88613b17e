/*
 * Google Play version of an achievement that can fill its fields in one call and log whether a
 * report succeeded.
 */
using UnityEngine;

namespace ElmeNex.HeadSoccer.Social.Gaming
{
    public class GoogleAchievement : Achievement
    {
        public GoogleAchievement() { }
        public GoogleAchievement(string ID, string commonName = null, long value = 0, bool isIncremental = false)
        {
            AchievementID = ID;
            CommonName = commonName;
            IsIncremental = isIncremental;
            Value = value;
        }

        /// <summary>
        /// When an entry has no AchievementUnlockCallback, GooglePlayServices passes this method as
        /// the result handler, so the outcome is only logged.
        /// </summary>
        public void DefaultCallback(bool success)
        {
            if (success)
            {
                Debug.Log("GoogleAchievement: " + AchievementID + " - Succesfully submited");
            }
            else
            {
                Debug.Log("GoogleAchievement: " + AchievementID + " - Failed submission");
            }
        }
    }
}
