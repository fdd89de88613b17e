// Stands in for NGUI 3.x: UICamera (touch state, screen-resize event), UIRoot and NGUITools.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public GameObject current;
        public GameObject last;
    }

    public delegate void OnScreenResize();

    /// <summary>The touch being reported (set by whoever delivers the input).</summary>
    public static MouseOrTouch currentTouch;

    /// <summary>Raised when the screen size changes; empty until someone listens.</summary>
    public static OnScreenResize onScreenResize = delegate { };
}

public class UIRoot : MonoBehaviour { }

public static class NGUITools
{
    /// <summary>The first live camera on that layer, else the main camera.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera cam in Camera.allCameras)
            if (cam.gameObject.layer == layer) return cam;
        return Camera.main;
    }
}
