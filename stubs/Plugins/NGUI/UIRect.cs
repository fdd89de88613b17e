// Stands in for NGUI 3.x: UIRect, the base of widgets and panels (alpha and anchors).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }
}
