/*
 * Loads prize textures from Resources into the assigned UITextures and later unloads them. Awake
 * builds the path list, and path i goes with textures[i]. WinnerElementsTextureLoader fills each
 * texture from its path. WinnerElementsTextureUnloader clears and unloads the textures 0.3 seconds
 * later, unless OnDestroy cancels that first.
 */
using System.Collections.Generic;
using UnityEngine;

public class WinnerElementAssetsController : MonoBehaviour
{
    public List<UITexture> textures;
    private List<string> texturesPaths;
	
    void Awake ()
    {
        TexturesPathsLoader ();
    }

    void Start ()
    {		
    }

    void OnDestroy ()
    {
        CancelInvoke ("WinnerElementsTextureUnloaderDelayed");
    }
	
    private void TexturesPathsLoader ()
    {
        texturesPaths = new List<string>();
        texturesPaths.Add ("Prize/winner_element01");
        texturesPaths.Add ("Prize/winner_element02");
        texturesPaths.Add ("Prize/winner_element03");
        texturesPaths.Add ("Prize/winner_element03");
        texturesPaths.Add ("Prize/winner_element03");
        texturesPaths.Add ("Prize/winner_element03");
    }

    public void WinnerElementsTextureLoader ()
    {		
        // Only six paths exist, so more than six assigned textures would index past the end of the
        // list.
        for (int i = 0; i < textures.Count; i++) {
            textures [i].mainTexture = Resources.Load (texturesPaths [i], typeof(Texture)) as Texture;
        }
    }

    public void WinnerElementsTextureUnloader ()
    {
        Invoke ("WinnerElementsTextureUnloaderDelayed", 0.3f);
    }
	
    private void WinnerElementsTextureUnloaderDelayed ()
    {
        foreach (UITexture texture in textures) {
            // The texture is kept before the field is cleared so that it can still be unloaded.
            Texture loaded = texture.mainTexture;
            texture.mainTexture = null;
            Resources.UnloadAsset (loaded);
        }
    }
}
