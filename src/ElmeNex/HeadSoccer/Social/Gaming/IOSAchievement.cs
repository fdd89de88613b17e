/*
 * iOS version of an achievement; unlike the Google one, the full constructor needs a common name
 * and there is no default callback.
 */
using UnityEngine;

namespace ElmeNex.HeadSoccer.Social.Gaming
{
    public class IOSAchievement : Achievement
    {
        public IOSAchievement() { }
        public IOSAchievement(string ID, string commonName, long value = 0, bool isIncremental = false)
        {
            AchievementID = ID;
            CommonName = commonName;
            IsIncremental = isIncremental;
            Value = value;
        }
    }
}
