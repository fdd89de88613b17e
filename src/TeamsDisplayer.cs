/*
 * Builds the editor emblem grid from the "Prefabs/EditorEmblems" resource under the first child
 * when enabled while the static createEmblems flag is set. The flag is then cleared, so later
 * enables of any displayer skip it, and areEmblemsCreated keeps one instance from building twice.
 */
using UnityEngine;

public class TeamsDisplayer : EmblemFather
{
    #region Scene references & variables

    private bool areEmblemsCreated;

    #endregion

    #region Unity Callbacks

    private void Awake  ()                  
    {
        areEmblemsCreated = false;
    }

    private void Start  ()                  
    {
    }

    private void OnEnable()
    {
        if (EmblemFather.createEmblems)
        {
            TeamsEmblemLoader();
            EmblemFather.createEmblems = false;
        }
    }

    private void OnDestroy()                
    {
        this.CancelInvoke("TeamsEmblemUnloaderDelayer");
    }

    #endregion

    #region Lifecycle Methods

    public void TeamsEmblemLoader   ()      
    {
            if (this.areEmblemsCreated) return;
            GameObject EditorEmblems = Instantiate(Resources.Load<GameObject>("Prefabs/EditorEmblems"));
            EditorEmblems.transform.parent = this.transform.GetChild(0);
            EditorEmblems.transform.localScale = Vector3.one;
            EditorEmblems.transform.localPosition = EditorEmblems.transform.position;
            this.areEmblemsCreated = true;

            // Frees assets that are no longer referenced after the prefab load.
            Resources.UnloadUnusedAssets();
    }

    public void TeamsEmblemUnloader ()      
    {
            // Unloading runs through a call scheduled 0.2 seconds later, which OnDestroy cancels
            // if still pending.
            this.Invoke("TeamsEmblemUnloaderDelayer", 0.2f);
    }

    #endregion
}
