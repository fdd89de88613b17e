/*
 * Copies a render texture into a new texture at the end of a frame, shows it on the attached
 * UITexture at a fixed height, then raises a static event.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class ScreenShotForBlur : MonoBehaviour
{
	private const int height = 1550;

	private Texture2D screenshotTexture;

	public static event Action OnScreenshotForBlurBlurDone;

	public void TakeScreenshot(RenderTexture rt)
	{
		this.StartCoroutine(this.ScreenshotFrame(rt));
	}

	private IEnumerator ScreenshotFrame(RenderTexture rt)
	{
		yield return new WaitForEndOfFrame();
		this.Screenshot(rt);
		yield break;
	}

	private void Screenshot(RenderTexture rt)
	{
		UITexture component = base.GetComponent<UITexture>();
		int width = rt.width;
		int height = rt.height;
		Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGB24, false);
		RenderTexture.active = rt;
		texture2D.ReadPixels(new Rect(0f, 0f, (float)width, (float)height), 0, 0, false);
		texture2D.Apply();
		if (this.screenshotTexture != null)
		{
			UnityEngine.Object.Destroy(this.screenshotTexture);
		}
		this.screenshotTexture = texture2D;
		component.mainTexture = texture2D;
		// Keeps the source aspect ratio at a height of 1550 using integer math, e.g. a 1920x1080
		// texture gives 1550 * 1920 / 1080 = 2755 wide.
		component.width = 1550 * texture2D.width / texture2D.height;
		component.height = 1550;
		component.transform.localPosition = Vector3.zero;
		RenderTexture.active = null;
		// The render texture passed in is destroyed here, so callers must not reuse it.
		UnityEngine.Object.Destroy(rt);
		if (ScreenShotForBlur.OnScreenshotForBlurBlurDone != null)
		{
			ScreenShotForBlur.OnScreenshotForBlurBlurDone();
		}
	}
}
