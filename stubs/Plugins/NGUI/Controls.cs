// Stands in for NGUI 3.x: UIProgressBar, UISlider, UIPopupList and UIInput (values kept as set).
using System;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    float progress;

    public float value { get { return progress; } set { progress = Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar { }

public class UIPopupList : MonoBehaviour
{
    /// <summary>The list whose selection is being reported (set by whoever reports it).</summary>
    public static UIPopupList current;
    public string value;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}
