// Part of the stand-in for the Unity engine: inspector and component attributes (no effect here).
using System;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
