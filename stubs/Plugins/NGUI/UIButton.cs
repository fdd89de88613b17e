// Stands in for NGUI 3.x: UIButtonColor, UIButton and UIToggle.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color defaultColor = Color.white;
    protected State state = State.Normal;

    public virtual void SetState(State state, bool instant)
    {
        this.state = state;
        UpdateColor(instant);
    }

    /// <summary>Tints the widget on this object for the state: grey when disabled, else defaultColor.</summary>
    public void UpdateColor(bool instant)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = state == State.Disabled ? Color.grey : defaultColor;
    }
}

/// <summary>Runs its onClick list when NGUI sends OnClick and it is enabled; its collider is
/// what makes it clickable.</summary>
public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
    public Sprite normalSprite2D, hoverSprite2D, pressedSprite2D, disabledSprite2D;

    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return enabled && (col == null || col.enabled);
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col == null) { enabled = value; return; }
            col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    /// <summary>Also shows the state's sprite on the UISprite or UI2DSprite of this object.</summary>
    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        UIWidget widget = GetComponent<UIWidget>();
        string name = state == State.Disabled ? disabledSprite : state == State.Pressed ? pressedSprite : state == State.Hover ? hoverSprite : normalSprite;
        Sprite sprite = state == State.Disabled ? disabledSprite2D : state == State.Pressed ? pressedSprite2D : state == State.Hover ? hoverSprite2D : normalSprite2D;
        if (widget is UISprite s && !string.IsNullOrEmpty(name)) s.spriteName = name;
        if (widget is UI2DSprite s2 && sprite != null) s2.sprite2D = sprite;
    }

    public void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIToggle : MonoBehaviour
{
    public bool startsActive;
}
