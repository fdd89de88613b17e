// Stands in for NGUI 3.x: UIWidget and UILabel; they keep what the code sets (nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;
    public Texture mainTexture;

    public override float alpha { get { return color.a; } set { color.a = value; } }

    /// <summary>Asks for a redraw; there is nothing to redraw here.</summary>
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}
