// Stands in for the Facebook SDK for Unity 7.x (FB): a local session; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Init and login succeed at once and call their callbacks synchronously, whereas the real SDK
    /// answers later, after a dialog or a network round trip.
    /// </summary>
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            IsLoggedIn = true;
            if (callback != null) callback(new Result("{\"user_id\":\"local\"}"));
        }

        /// <summary>Answers every request as done, with a post id.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
        {
            if (callback != null) callback(new Result("{\"id\":\"1\"}"));
        }

        class Result : ILoginResult, IGraphResult, IShareResult
        {
            public Result(string rawResult) { RawResult = rawResult; }

            public string Error { get { return null; } }

            public string RawResult { get; private set; }
        }
    }
}
