// Stand-in for the Unity engine's Rigidbody2D and ForceMode2D (UnityEngine): a 2D body that keeps what it is told.
// Nothing is simulated: forces change velocity by one fixed step's worth, impulses at once; rotation writes the transform.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        // Degrees per second.
        public float angularVelocity { get; set; }

        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }

        // Local space, as the game sets it.
        public Vector2 centerOfMass { get; set; }

        // The body's angle about z in degrees, i.e. the transform's.
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { MoveRotation(value); }
        }

        public void AddForce(Vector2 force)
        {
            AddForce(force, ForceMode2D.Force);
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic || mass <= 0f)
            {
                return;
            }
            float step = mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime;
            velocity = velocity + force * (step / mass);
        }

        public void AddTorque(float torque)
        {
            AddTorque(torque, ForceMode2D.Force);
        }

        // The body's inertia is taken as its mass (a unit radius), as no shapes are simulated.
        public void AddTorque(float torque, ForceMode2D mode)
        {
            if (isKinematic || mass <= 0f)
            {
                return;
            }
            float step = mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime;
            angularVelocity += torque * step / mass * Mathf.Rad2Deg;
        }

        public void MoveRotation(float angle)
        {
            Vector3 e = transform.eulerAngles;
            transform.eulerAngles = new Vector3(e.x, e.y, angle);
        }
    }
}
