// Stands in for the Helpshift Unity SDK (help desk): calls are kept; nothing is sent.
using System.Collections.Generic;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        static HelpshiftSdk instance;

        /// <summary>Each call, by name ("registerDeviceToken:TOKEN" with its token).</summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>The last metadata given.</summary>
        public static Dictionary<string, object> MetaData;

        public static HelpshiftSdk getInstance()
        {
            return instance ?? (instance = new HelpshiftSdk());
        }

        public void install()
        {
            Calls.Add("install");
        }

        public void registerDeviceToken(string deviceToken)
        {
            Calls.Add("registerDeviceToken:" + deviceToken);
        }

        public void showFAQs()
        {
            Calls.Add("showFAQs");
        }

        public void updateMetaData(Dictionary<string, object> metaData)
        {
            Calls.Add("updateMetaData");
            MetaData = metaData;
        }
    }
}
