/*
 * Loads flag textures from Resources into the UITexture slots when language selection opens and
 * releases them 0.2 s after it closes. Slots and paths pair by index, and isInLanguageSelection
 * keeps the unloader from running when nothing was loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageSelectorController : MonoBehaviour {

	public List<UITexture> flagsTextures;
	List<string> texturesPaths;
	bool isInLanguageSelection;
	
	void Awake() {
		isInLanguageSelection = false;
		LanguagesTexturesPathLoader();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnDestroy() {
		CancelInvoke("FlagsTexturesUnloaderDelayer");
	}
	
	/// <summary>
	/// Order must match flagsTextures; that list must not have more than these twelve entries,
	/// since slots index this list.
	/// </summary>
	void LanguagesTexturesPathLoader() {
		texturesPaths = new List<string>();
		
		texturesPaths.Add("Flags/Settings_Flag_Eng");
		texturesPaths.Add("Flags/Settings_Flag_Fra");
		texturesPaths.Add("Flags/Settings_Flag_Ita");
		texturesPaths.Add("Flags/Settings_Flag_Chi");
		texturesPaths.Add("Flags/Settings_Flag_Spa");
		texturesPaths.Add("Flags/Settings_Flag_Ger");
		texturesPaths.Add("Flags/Settings_Flag_Jap");
		texturesPaths.Add("Flags/Settings_Flag_Por");
		texturesPaths.Add("Flags/Settings_Flag_Rus");
		texturesPaths.Add("Flags/Settings_Flag_Heb");
		texturesPaths.Add("Flags/Settings_Flag_Ara");
		texturesPaths.Add("Flags/Settings_Flag_Kor");
	}

	public void FlagsTexturesLoader() {
		isInLanguageSelection = true;
		
		for (int i = 0; i < flagsTextures.Count; i++ ) {
			flagsTextures[i].mainTexture = (Texture)Resources.Load(texturesPaths[i], typeof(Texture));		
		}
	}
	
	public void FlagsTexturesUnloader() {
		if (!isInLanguageSelection) return;
		// Delayed release; OnDestroy cancels a pending call so it cannot run on a destroyed
		// object.
		Invoke("FlagsTexturesUnloaderDelayer",0.2f);
	}
	
	void FlagsTexturesUnloaderDelayer() {
		foreach (UITexture texture in flagsTextures) {
			Texture loadedTexture = texture.mainTexture;
			// The slot's reference is cleared before the asset is unloaded.
			texture.mainTexture = null;
			if (loadedTexture != null)
				Resources.UnloadAsset(loadedTexture);
		}
		isInLanguageSelection = false;
	}
	
}
