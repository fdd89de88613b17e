using System;

namespace ElmeNex.HeadSoccer.Social.Gaming
{
    /// <summary>
    /// Platform-neutral sign-in, achievements and leaderboards. Names given are common names,
    /// turned into platform IDs by the implementation.
    /// </summary>
    public interface ISocialGaming
    {
        bool LoginToService();
        bool IsUserAuthenticated();
        void UnlockAchievement(string achievementCommonName);
        void SubmitToLeaderBoard(string leaderBoardID, object value, Action<bool> submitCallback = null);
        string GetUserFullName();
    }
}
