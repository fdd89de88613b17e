/*
 * Creates one GooglePlayServices lazily and hands back that same instance on every Build call.
 */
namespace ElmeNex.HeadSoccer.Social.Gaming
{
    public class SocialGamingFactory
    {
        private static GooglePlayServices googlePlayServices;

        protected SocialGamingFactory() { }

        /// <summary>
        /// enableLogging only matters on the first call, because later calls return the existing
        /// instance unchanged.
        /// </summary>
        public static ISocialGaming Build(bool enableLogging = false)
        {
            if (googlePlayServices == null)
            {
                googlePlayServices = new GooglePlayServices(enableLogging);
            }

            return googlePlayServices;
        }
    }
}
