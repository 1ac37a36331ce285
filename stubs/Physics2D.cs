// Stand-in for Unity's 2D physics (and the one 3D raycast): bodies keep velocity and are moved by
// the frame loop; there is no collision detection, the host reports contacts through Engine.Contact.
namespace UnityEngine
{
    public enum ForceMode2D { Impulse = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public bool simulated = true;

        // an impulse on a body of mass 1
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType == RigidbodyType2D.Dynamic) velocity += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[][] paths = new Vector2[1][] { new Vector2[0] };
        public void SetPath(int index, Vector2[] points)
        {
            if (index >= paths.Length) System.Array.Resize(ref paths, index + 1);
            paths[index] = (Vector2[])points.Clone();
        }
    }

    // points is copied in and out, as Unity's is.
    public class EdgeCollider2D : Collider2D
    {
        Vector2[] pts = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        public Vector2[] points { get => (Vector2[])pts.Clone(); set => pts = (Vector2[])value.Clone(); }
    }

    public class Collision2D
    {
        readonly Collider2D other;
        internal Collision2D(Collider2D other) { this.other = other; }
        public GameObject gameObject => other.gameObject;
        public Transform transform => other.transform;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    // The world holds no 3D colliders, so a 3D ray never hits anything.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }
}
