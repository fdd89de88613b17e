// Stands in for the SponsorPay (Fyber) plugin's MonoBehaviour, which makes the plugin instance when added.
using UnityEngine;

namespace SponsorPay
{
    public class SponsorPayPluginMonoBehaviour : MonoBehaviour
    {
        public static SponsorPayPlugin PluginInstance { get; private set; }

        void Awake()
        {
            PluginInstance = new SponsorPayPlugin();
        }
    }
}
