// Stand-in for the Unity engine API (UnityEngine): 2D physics types. Nothing is simulated: bodies and colliders hold state, casts report no hit, and collisions are sent by the host as messages. Plain; not the real engine.
using System;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -5) { return default(RaycastHit2D); }
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5) { return default(RaycastHit2D); }
    }

    /// <summary>A cast result; with no physics it is always a miss (null collider, false).</summary>
    public struct RaycastHit2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Collider2D collider { get; set; }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.GetComponentInParent<Rigidbody2D>() : null; } }

    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }

        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }

        /// <summary>Impulse changes velocity by force/mass; Force by force/mass over one fixed step.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // isKinematic is not checked here, so a kinematic body still gains velocity from a
            // force; in Unity, forces do not move a kinematic body.
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }

        /// <summary>
        /// The position is set at once in this stub; Unity moves the body to the target during the
        /// next physics update.
        /// </summary>
        public void MovePosition(Vector2 target) { position = target; }
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness { get; set; }
        public float friction { get; set; } = 0.4f;

        public PhysicsMaterial2D()
        {
        }

        public PhysicsMaterial2D(string name)
        {
            this.name = name;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }

        /// <summary>World-space bounds from the transform (axis aligned, rotation ignored).</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = LocalSize();
                Vector3 centre = transform.TransformPoint(LocalCentre());
                return new Bounds(centre, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }

        internal virtual Vector2 LocalSize() { return Vector2.zero; }
        internal virtual Vector2 LocalCentre() { return Vector2.zero; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 LocalSize() { return size; }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Vector2 LocalSize() { return PathBounds().size; }
        internal override Vector2 LocalCentre() { return PathBounds().center; }

        Bounds PathBounds()
        {
            var b = new Bounds(points.Length > 0 ? points[0] : Vector2.zero, Vector3.zero);
            foreach (Vector2 v in points)
            {
                b.Encapsulate(v);
            }
            return b;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; private set; }
        public Vector2 normal { get; private set; }
        public Collider2D collider { get; private set; }
        public Collider2D otherCollider { get; private set; }

        public ContactPoint2D(Vector2 point, Vector2 normal, Collider2D collider = null, Collider2D otherCollider = null)
        {
            this.point = point;
            this.normal = normal;
            this.collider = collider;
            this.otherCollider = otherCollider;
        }
    }

    /// <summary>Built by the host and sent with go.SendMessage("OnCollisionEnter2D", collision).</summary>
    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public Vector2 relativeVelocity { get; private set; }
        public ContactPoint2D[] contacts { get; private set; }

        /// <param name="other">The object hit (the one the receiver collided with).</param>
        public Collision2D(GameObject other, Vector2 relativeVelocity, params ContactPoint2D[] contacts)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts ?? new ContactPoint2D[0];
        }
    }
}
