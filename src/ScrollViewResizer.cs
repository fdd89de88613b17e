/*
 * On awake, sets the panel's clip width to the main camera's view width times 100 and keeps its
 * clip height.
 */
using UnityEngine;

public class ScrollViewResizer : MonoBehaviour
{
	private void Awake()
	{
		float height = 200f * Camera.main.orthographicSize;
		float width = height * Camera.main.aspect;
		UIPanel panel = base.gameObject.GetComponent<UIPanel>();
		panel.baseClipRegion = new Vector4(0f, 0f, width, panel.baseClipRegion.w);
	}
}
