/*
 * Shared fields describing one platform achievement or leaderboard: its ID, name, value,
 * incremental flag and result callback.
 */
using UnityEngine;

namespace ElmeNex.HeadSoccer.Social.Gaming
{
    public abstract class Achievement
    {
        public string AchievementID;
        public string CommonName;
        public bool IsIncremental;
        public long Value;
        public System.Action<bool> AchievementUnlockCallback;
    }
}
