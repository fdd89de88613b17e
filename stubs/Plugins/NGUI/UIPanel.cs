// Stands in for NGUI 3.x: UIPanel and the scrolling helpers UIScrollView, UIGrid, UICenterOnChild,
// UICenterOnClick and SpringPanel. A scrolled panel moves by d while its clipOffset moves by -d.
using System;
using UnityEngine;

public class UIPanel : UIRect
{
    float panelAlpha = 1f;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;

    public override float alpha { get { return panelAlpha; } set { panelAlpha = Math.Clamp(value, 0f, 1f); } }

    /// <summary>The clip width, or the screen width for a panel that does not clip.</summary>
    public float width { get { return baseClipRegion.z > 0f ? baseClipRegion.z : Screen.width; } }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>Scrolls back to the start: the panel returns by its clip offset, which becomes zero.</summary>
    public void ResetPosition()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel == null) return;
        transform.localPosition = transform.localPosition + (Vector3)panel.clipOffset;
        panel.clipOffset = Vector2.zero;
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;

    public void Update()
    {
        if (repositionNow) Reposition();
    }

    /// <summary>Lays the active children out in one row, cellWidth apart (NGUI's default arrangement).</summary>
    public void Reposition()
    {
        repositionNow = false;
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(cellWidth * i++, 0f, child.localPosition.z);
    }
}

public class UICenterOnChild : MonoBehaviour
{
    /// <summary>Springs the nearest panel at or above this object so that target sits at the clip centre.</summary>
    public void CenterOn(Transform target)
    {
        UIPanel panel = null;
        for (Transform t = transform; t != null && panel == null; t = t.parent) panel = t.GetComponent<UIPanel>();
        if (panel == null || target == null) return;
        Vector3 inPanel = Vector3.zero;
        for (Transform t = target; t != null && t != panel.transform; t = t.parent) inPanel = inPanel + t.localPosition;
        Vector3 centre = new Vector3(panel.clipOffset.x + panel.baseClipRegion.x, panel.clipOffset.y + panel.baseClipRegion.y, inPanel.z);
        SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - (inPanel - centre), 8f);
    }
}

public class UICenterOnClick : MonoBehaviour
{
    /// <summary>NGUI's click message: centres this child in its parent's UICenterOnChild.</summary>
    public void OnClick()
    {
        UICenterOnChild center = transform.parent != null ? transform.parent.GetComponent<UICenterOnChild>() : null;
        if (center != null) center.CenterOn(transform);
    }
}

public class SpringPanel : MonoBehaviour
{
    /// <summary>Moves go's panel to pos. The spring lands at once, so it is left disabled.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>();
        if (spring == null) spring = go.AddComponent<SpringPanel>();
        Vector3 delta = pos - go.transform.localPosition;
        go.transform.localPosition = pos;
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = panel.clipOffset - (Vector2)delta;
        spring.enabled = false;
        return spring;
    }
}
