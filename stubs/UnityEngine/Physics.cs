// Part of the stand-in for the Unity engine: colliders and 2D physics, kept as set (no simulation).

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Bounds(transform.position + center, new Vector3(size.x * s.x, size.y * s.y, size.z * s.z));
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness { get; set; }
    }

    /// <summary>Keeps what the code sets; nothing moves it.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public bool fixedAngle { get; set; }

        public void MovePosition(Vector2 position) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
    }

    /// <summary>A contact reported by the host or a test: the other object.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; }
        public Vector2 point { get; }
    }

    public static class Physics2D
    {
        /// <summary>No physics world is kept, so nothing is hit.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D(); }
    }
}
