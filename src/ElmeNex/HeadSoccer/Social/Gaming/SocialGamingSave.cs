/*
 * Versioned set of config entries, compared against the server copy.
 */
namespace ElmeNex.HeadSoccer.Social.Gaming
{
    public class SocialGamingSave
    {
        public int version;
        public SocialGamingConfig[] socialGamingConfig;
    }
}
