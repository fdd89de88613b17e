/*
 * Sets the main camera's orthographic size once on wake, scaled from a 1024x640 reference at size
 * 3.2 by screen height and inversely by width.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	
	private const float baseHeight = 640f;
	private const float baseWidth = 1024f;
	private const float baseOrthoSize = 3.2f;	
	
	private void Awake(){	
		
		float width = UnityEngine.Camera.main.pixelWidth;
		float height = UnityEngine.Camera.main.pixelHeight;
		
		float yFactor = height/ baseHeight;
		float xFactor = baseWidth/width;		
		// Example: an 800 pixel tall, 1280 pixel wide screen gives 1.25 * 0.8 = 1.0, so the size
		// stays 3.2.
		float overDif = yFactor * xFactor;
		float newOrthoSize = overDif * baseOrthoSize;
		
		UnityEngine.Camera.main.orthographicSize = newOrthoSize;
		
	}
	
	
}
