/*
 * Drives one "more apps" button. Once the manager reports that its app list is loaded, the button
 * picks the entry whose position matches its own enum index, takes that entry's icon, store URL
 * and bundle id, and shows its name. The icon is downloaded when the manager flags an update or no
 * cached copy exists, and otherwise read from persistent storage; either path then enables
 * presses. A press sends an analytics event and launches the installed Android app, or opens the
 * store URL instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class AlleRoAppButton : MonoBehaviour
{

    public Position position;
    public string appURL;
    public string appScheme;
    public string bundleId;

    int _position;
    int remotePosition;
    string iconURL;
    bool buttonEnabled;

    AlleRoAppButton[] apps = new AlleRoAppButton[8];

    private void Awake()
    {
        apps = FindObjectsOfType<AlleRoAppButton>();
        // Enum order gives the index, so Position.One becomes 0 and Three becomes 2; this number
        // is compared as text with each entry's "position" value.
        _position = (int)position;

        Singleton<SingletonAlleRoMoreAppsManager>.Instance.onLoadedMoreApps += CanLoadAppIcon;
    }

    private void Start()
    {
        // The event handler added in Awake only catches loads that finish later, so data that is
        // already loaded is handled here.
        if (Singleton<SingletonAlleRoMoreAppsManager>.Instance.moreAppsDataLoaded)
            CanLoadAppIcon();
    }

    private void OnDestroy()
    {
        if (Singleton<SingletonAlleRoMoreAppsManager>.Instance != null)
            Singleton<SingletonAlleRoMoreAppsManager>.Instance.onLoadedMoreApps -= CanLoadAppIcon;

    }

    string GetIconName()
    {
        // For example, ".../img/foo.png" gives "foo.png", which is also the cache file name in
        // persistentDataPath.
        return iconURL.Split('/').Last();
    }

    string GetAppName()
    {
        // Keeps the text before the first dot, so "foo.png" gives "foo" for the analytics event.
        return GetIconName().Split('.').First();
    }

    bool ResourceNotFetched()
    {
        return !File.Exists(Application.persistentDataPath + "/" + GetIconName());
    }

    IEnumerator LoadAppIcon()
    {
        // After a successful download, the texture is saved back as PNG so that later loads can
        // read it from disk.
        if (Singleton<SingletonAlleRoMoreAppsManager>.Instance.moreAppsUpdated || ResourceNotFetched()) {
            Debug.Log("<color=green>[LALIGAAPPBUTTON] - Loading icon from remote: " + iconURL + "</color>");
            WWW request = new WWW(iconURL);
            yield return request;

            if (string.IsNullOrEmpty(request.error))
            {
                GetComponent<UITexture>().mainTexture = request.texture;
                Debug.Log("<color=green>[LALIGAAPPBUTTON] - WRITING icon to: " + Application.persistentDataPath + "/MoreApps/" + GetIconName() + "</color>");
                File.WriteAllBytes(Application.persistentDataPath + "/" + GetIconName(), request.texture.EncodeToPNG());
            }
        } else {
            try
            {
                Debug.Log("<color=green>[LALIGAAPPBUTTON] - READING icon from: " + Application.persistentDataPath + "/MoreApps/" + GetIconName() + "</color>");
                byte[] imageBytes = File.ReadAllBytes(Application.persistentDataPath + "/" + GetIconName());
                if (imageBytes != null)
                {
                    // LoadImage replaces this starting size and format with those of the decoded
                    // image.
                    Texture2D image = new Texture2D(152, 152, TextureFormat.RGB24, false);
                    image.LoadImage(imageBytes);
                    GetComponent<UITexture>().mainTexture = image;
                } else
                {
                    Debug.Log("<color=green>[LALIGAAPPBUTTON] - Icon: " + iconURL + " does not exist in local storage.</color>");
                }
                
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("[LALIGAAPPBUTTON] - There was an error reading from Docs the" + GetIconName() + "app icon. Error: " + e.Message);
            }
        }
        // Reached even when the download or the file read fails, so the button becomes pressable
        // with whatever texture it already had.
        buttonEnabled = true;
    }

    public void AppPressed()
    {
        // Presses are ignored until LoadAppIcon has finished.
        if (!buttonEnabled)
            return;

        Singleton<SingletonAnalyticsManager>.Instance.DesignMoreAppsButtonPressed(GetAppName());
        TryOpenAppInAndroid();
    }

    void TryOpenAppInAndroid()
    {
        bool openedURL = false;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            // A null intent or an exception both lead to opening appURL instead of launching the
            // app.
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId);
        }
        catch (System.Exception)
        {
            openedURL = true; //Game not installed, open URL
        }

        if (openedURL || launchIntent == null)
        {
            Application.OpenURL(appURL);
        }
        else
        {
            currentActivity.Call("startActivity", launchIntent);
        }
    }

    public void CanLoadAppIcon()
    {
        Dictionary<string, string> thisApp = new Dictionary<string, string>();
        // Takes the first entry whose "position" matches this button; if there is none, the button
        // is hidden, otherwise the entry's values replace the inspector's appURL and bundleId.
        thisApp = Singleton<SingletonAlleRoMoreAppsManager>.Instance.moreAppsData.apps.Where(app => app["position"] == (_position).ToString()).FirstOrDefault();
       
        if (thisApp != null)
        {
            iconURL = thisApp["icon"];
            appURL = thisApp["urlStore"];
            bundleId = thisApp["bundleId"];
            GetComponentInChildren<UILabel>().text = thisApp["name"];
            StartCoroutine(LoadAppIcon());
        }
        else
            gameObject.SetActive(false);
    }

    public enum Position
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten
    }
}
