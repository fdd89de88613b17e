/*
 * Loads the save that maps common names to platform IDs, first from local storage and then from a
 * server copy.
 */
using System;
using UnityEngine.SocialPlatforms;

namespace ElmeNex.HeadSoccer.Social.Gaming
{
    public abstract class SocialGamingDataInitializer
    {
        public const string SAVE_NAME = "SocialGamingSave";
        private DataStore<SocialGamingSave> dataStore;
        protected SocialGamingSave socialGamingSave;

        public bool SocialDataLoaded = false;
        public Action<string> OnSocialDataLoaded;
        public string serverURL = @"https://socialgaming.example/v2/app/SocialGamingSave.json";

        /// <summary>
        /// StartCoroutine runs LoadServerFile up to its first yield, so the download starts before
        /// the local save is read. The server result always arrives after the local load. Base
        /// constructors run before derived ones, so handlers a subclass adds in its own constructor
        /// are not attached yet when the local branch below raises the event.
        /// </summary>
        public SocialGamingDataInitializer()
        {
            dataStore = new DataStore<SocialGamingSave>();

            LoadServerData.Instance.StartCoroutine(LoadServerFile());

            // Load local SocialGamingSave
            socialGamingSave = dataStore.Retrieve(SAVE_NAME);
            if (socialGamingSave != null)
            {
                SocialDataLoaded = true;
                if (OnSocialDataLoaded != null)
                    OnSocialDataLoaded(null);
            }
            else
            {
                UnityEngine.Debug.LogWarning("Unable to load SocialGamingSave from resources...");
            }
        }

        private System.Collections.IEnumerator LoadServerFile()
        {
            UnityEngine.Debug.Log("Fetching Social Gaming Save...");
            // Fetch server SocialGamingSave
            UnityEngine.WWW www = new UnityEngine.WWW(serverURL);
            yield return www;
            string downloadedData = www.text;

            SocialGamingSave socialGamingSaveAux = dataStore.RetrieveDirecltyFormTextFile(downloadedData);
            if (socialGamingSaveAux != null)
            {
                // The server copy replaces the local one and is stored when its version is the
                // same or newer. For example, local 3 and server 3 are replaced, while server 2
                // keeps local 3. In both cases the data is marked loaded and the event fires with
                // the downloaded text.
                if (socialGamingSave == null || socialGamingSaveAux.version >= socialGamingSave.version)
                {
                    socialGamingSave = socialGamingSaveAux;
                    dataStore.Store(socialGamingSave, SAVE_NAME);
                }
                SocialDataLoaded = true;
                if (OnSocialDataLoaded != null)
                    OnSocialDataLoaded(www.text);
            }
            else
            {
                UnityEngine.Debug.LogWarning("Unable to fetch SocialGamingSave from the internet...");
            }
        }
    }
}
