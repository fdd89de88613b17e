// Stands in for NGUI 3.x: UIProgressBar, UISlider, UIPopupList and UIInput (values kept as set; an input's label
// shows its value, a submitted input runs its onSubmit list).
using System;
using System.Collections.Generic;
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
    string text = "";
    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    /// <summary>The text typed; its label shows it.</summary>
    public string value { get { return text; } set { text = value; if (label != null) label.text = value; } }
}
