/*
 * Connects the game to Google Play Games: it signs the user in, unlocks achievements, submits
 * leaderboard scores and opens the leaderboard UI. Callers pass a common name, and the code turns
 * it into a Google ID by looking it up in the config entries that the base class loads from local
 * storage and the server. Every achievement or leaderboard call does nothing until
 * SocialDataLoaded is true and the platform reports an authenticated user. The base constructor
 * runs first, so the save may already be loaded when this constructor activates the platform.
 */
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System;
using System.Linq;

namespace ElmeNex.HeadSoccer.Social.Gaming
{
    public class GooglePlayServices : SocialGamingDataInitializer, ISocialGaming
    {
        /// <summary>
        /// True only between the start of a LoginToService() call and its Authenticate callback;
        /// the overload that takes a callback leaves it untouched.
        /// </summary>
        protected bool isUserLoginIn;

        public GooglePlayServices(bool enableLogging = false)
        {
            PlayGamesPlatform.DebugLogEnabled = enableLogging;
            isUserLoginIn = false;

            // Activation has to come before any PlayGamesPlatform.Instance call made by the other
            // methods.
            PlayGamesPlatform.Activate();

            OnSocialDataLoaded += DataLoaded; // Suscribe to event to have information when social data has been retrieved        
        }

        public SocialGamingSave GetSocialGamingSave()
        {
            return socialGamingSave;
        }

        public void SetSocialGamingSave(SocialGamingSave socialGamingSave)
        {
            this.socialGamingSave = socialGamingSave;
        }

        public void DataLoaded(string data)
        {
            UnityEngine.Debug.Log("ElmeNex.HeadSoccer.Social.Gaming - Google Play Games Services correctly initialized.");
        }

        public bool LoginToService()
        {
            // While an earlier sign-in is still pending, a second call returns false at once
            // instead of starting another Authenticate.
            if (isUserLoginIn)
                return false;

            UnityEngine.Debug.Log("ElmeNex.HeadSoccer.Social.Gaming - Logging to Service");
            bool baux = false;
            try
            {
                isUserLoginIn = true;
                PlayGamesPlatform.Instance.Authenticate((success) =>
                {
                    baux = success;
                    isUserLoginIn = false;
                });
                UnityEngine.Debug.Log("ElmeNex.HeadSoccer.Social.Gaming - Succesfully logged: " + baux);
                // This returns whatever the callback has set in baux by the time Authenticate
                // returns; if the callback has not run yet, the value is still false.
                return baux;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.Message);
                return false;
            }
        }

        /// <summary>
        /// A true result only means the request was issued without throwing; the sign-in result
        /// reaches loginCallback.
        /// </summary>
        public bool LoginToService(Action<bool> loginCallback)
        {
            UnityEngine.Debug.Log("ElmeNex.HeadSoccer.Social.Gaming - Logging to Service");

            try
            {
                PlayGamesPlatform.Instance.Authenticate(loginCallback);
                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.Message);
                return false;
            }
        }

        public void UnlockAchievement(string achievementCommonName)
        {
            if (!SocialDataLoaded || !IsUserAuthenticated())
            {
                UnityEngine.Debug.LogWarning("ElmeNex.HeadSoccer.Social.Gaming - Trying to UNLOCK ACHIEVEMENT, but user or socialdata are not logged in");
                return;
            }

            UnityEngine.Debug.Log("ElmeNex.HeadSoccer.Social.Gaming - Unlocking Achievement " + achievementCommonName);
            // The name must match a config entry whose type is exactly "Achievement"; if none
            // matches, null is returned and the error below is logged.
            GoogleAchievement achievement = GetSpecificPlatformAchievement(achievementCommonName, "Achievement");
            if (achievement != null)
            {
                // The value passed is the entry's configured value, not a caller-supplied amount.
                // Entries built by GetSpecificPlatformAchievement never set
                // AchievementUnlockCallback, so on this path DefaultCallback is what gets used.
                PlayGamesPlatform.Instance.ReportProgress(achievement.AchievementID, achievement.Value, achievement.AchievementUnlockCallback != null ? achievement.AchievementUnlockCallback : achievement.DefaultCallback);
                UnityEngine.Debug.Log("ElmeNex.HeadSoccer.Social.Gaming - Unlocking Achievement " + achievementCommonName + " reported.");
            }
            else
            {
                UnityEngine.Debug.LogError("ElmeNex.HeadSoccer.Social.Gaming - Trying to unlock an invalid Google Achievement. Please use GoogleAchievement type");
            }
        }

        /// <summary>
        /// Takes the first entry matching both the name and the type and builds a fresh
        /// GoogleAchievement from its googleID, value and isIncremental; CommonName is left unset.
        /// </summary>
        protected GoogleAchievement GetSpecificPlatformAchievement(string achievementCommonName, string type)
        {
            return socialGamingSave.socialGamingConfig.Where(p => p.commonName == achievementCommonName && p.type == type)
                                                      .Select(p => new GoogleAchievement
                                                      {
                                                          AchievementID = p.googleID,
                                                          Value = p.value,
                                                          IsIncremental = p.isIncremental
                                                      }).FirstOrDefault();
        }

        public void ShowLeaderBoard(string leaderBoard)
        {
            if (!SocialDataLoaded || !IsUserAuthenticated())
            {
                UnityEngine.Debug.LogWarning("ElmeNex.HeadSoccer.Social.Gaming - Trying to SHOW LEADERBOARD, but user or socialdata are not logged in");
                return;
            }

            UnityEngine.Debug.Log("ElmeNex.HeadSoccer.Social.Gaming - Showing LeaderBoard " + leaderBoard);
            // Only the exact empty string selects the no-argument overload; any other value,
            // including null, goes to the single-leaderboard call.
            if (leaderBoard != string.Empty)
                PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoard);
            else
                PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }

        public bool IsUserAuthenticated()
        {
            try
            {
                // Only a NullReferenceException is caught here; any other exception still reaches
                // the caller.
                return PlayGamesPlatform.Instance.IsAuthenticated();
            }
            catch (NullReferenceException e)
            {
                UnityEngine.Debug.LogError(e.Message);
                return false;
            }
        }

        public void SubmitToLeaderBoard(string leaderBoardID, object value, Action<bool> submitCallback = null)
        {
            if (!SocialDataLoaded || !IsUserAuthenticated())
            {
                UnityEngine.Debug.LogWarning("ElmeNex.HeadSoccer.Social.Gaming - Trying to SUBMIT LEADERBOARD, but user or socialdata are not logged in");
                return;
            }

            UnityEngine.Debug.Log("ElmeNex.HeadSoccer.Social.Gaming - Submitting to LeaderBoard " + leaderBoardID);
            // The leaderBoardID argument is a common name, looked up with type "LeaderBoard"; if
            // nothing matches, the method returns without logging.
            var leaderboard = GetSpecificPlatformAchievement(leaderBoardID, "LeaderBoard");
            if (leaderboard != null)
            {
                // This is a hack...This way we save a lot of time since we haven't to change the API of the ISocialGaming
                long result = 0;
                // The value goes through its string form: an int 1500 becomes "1500" and parses to
                // 1500, while 12.5 gives "12.5", which fails to parse and is only logged.
                if (long.TryParse(value.ToString(), out result))
                {
                    PlayGamesPlatform.Instance.ReportScore(result, leaderboard.AchievementID, submitCallback);
                    UnityEngine.Debug.Log("ElmeNex.HeadSoccer.Social.Gaming - Submitted to LeaderBoard " + leaderBoardID);
                }
                else
                {
                    UnityEngine.Debug.LogError("ElmeNex.HeadSoccer.Social.Gaming - Wrong value for Report Progress. It must be long");
                }
            }
        }

        public bool IsUserLoginIn()
        {
            return isUserLoginIn;
        }

        public string GetServiceName()
        {
            return "Google Play Games";
        }

        public string GetUserNickName()
        {
            // This returns the platform's user id, not a display name; GetUserFullName returns the
            // userName.
            return PlayGamesPlatform.Instance.localUser.id;
        }

        public string GetUserFullName()
        {
            return PlayGamesPlatform.Instance.localUser.userName;
        }

        public void ResetAchievement(string achievementCommonName = null)
        {
        }

        public void ShowBanner(string title, string message)
        {
        }
    }
}
