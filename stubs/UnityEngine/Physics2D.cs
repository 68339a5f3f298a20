// Stand-in for the Unity engine's 2D physics queries (UnityEngine): Physics2D, RaycastHit2D, Collision2D, ContactPoint2D.
// No physics world is simulated, so the queries find nothing; collisions are plain data the host can hand to the game.
namespace UnityEngine
{
    public class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        // A miss: collider is null.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return default(RaycastHit2D);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return default(RaycastHit2D);
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D[0];
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            return new RaycastHit2D[0];
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return new Collider2D[0];
        }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; }
        public Collider2D collider { get; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; }
        public Vector2 normal { get; }
    }

    // What a collision reports about the other body: its collider, its rigidbody (if any), the contacts and the
    // relative velocity.
    public class Collision2D
    {
        public Collision2D(Collider2D collider, Rigidbody2D rigidbody, ContactPoint2D[] contacts, Vector2 relativeVelocity)
        {
            this.collider = collider;
            this.rigidbody = rigidbody;
            this.contacts = contacts ?? new ContactPoint2D[0];
            this.relativeVelocity = relativeVelocity;
        }

        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }
        public ContactPoint2D[] contacts { get; }
        public Vector2 relativeVelocity { get; }

        // The rigidbody's object when there is one, else the collider's.
        public Transform transform
        {
            get { return rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null; }
        }

        public GameObject gameObject
        {
            get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; }
        }
    }
}
