/*
 * On Awake, gets the shared service from the factory and starts a sign-in.
 */
using UnityEngine;

namespace ElmeNex.HeadSoccer.Social.Gaming
{
    public class SocialGaming : Singleton<MonoBehaviour>
    {
        void Awake()
        {
            ISocialGaming socialGaming = SocialGamingFactory.Build();
            socialGaming.LoginToService();
        }
    }
}
