/*
 * One config entry per achievement or leaderboard, with IDs for each platform.
 */
namespace ElmeNex.HeadSoccer.Social.Gaming
{
    public class SocialGamingConfig
    {
        public string commonName, googleID, iosID, type;
        public long value;
        public bool isIncremental;
    }
}
