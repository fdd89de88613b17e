/*
 * Picks a high- or low-detail HUD atlas at startup by pointing the reference atlas's replacement
 * at one of two Resources prefabs, based on the screen's larger pixel side and on server settings.
 */
using UnityEngine;

public class AtlasQualitySelector : MonoBehaviour
{
    public UIAtlas referenceAtlas;

    public int resolutionCutInPixels = 800;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake ()
    {
        // Uses the larger side so orientation does not matter; a 1920x1080 screen gives 1920.
        float resolution = Mathf.Max(Camera.main.pixelHeight,Camera.main.pixelWidth);

        if (LoadServerData.Instance.serverDataSave != null && LoadServerData.Instance.serverDataSave.atlasQualityDinamicChange) 
        {
            // A server value of zero or less keeps the inspector value of the cut.
            resolutionCutInPixels = LoadServerData.Instance.serverDataSave.atlasQualityResolutionCutInPixels > 0 ? LoadServerData.Instance.serverDataSave.atlasQualityResolutionCutInPixels : resolutionCutInPixels;

            // Only strictly greater goes HD, so with a cut of 800 a screen of exactly 800 pixels
            // loads the SD atlas.
            if(resolution > resolutionCutInPixels)
                referenceAtlas.replacement = Resources.Load<UIAtlas>("Prefabs/Atlas/AtlasHUD_HD");
            else
                referenceAtlas.replacement = Resources.Load<UIAtlas>("Prefabs/Atlas/AtlasHUD_SD");
            
            Debug.Log("Selected atlas for this device: "+referenceAtlas.name);
        }
    }

    /// <summary>
    /// Raises the application quit event.
    /// </summary>
    void OnApplicationQuit()
    {
    }
}
