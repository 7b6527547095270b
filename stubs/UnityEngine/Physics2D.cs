// Stand-in for the Unity engine: 2-D physics. Bodies, colliders and joints hold their values; there is no
// simulation. Queries test collider bounds; contacts are delivered by the host and the tests (Engine.Collide/Trigger).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Rigidbody2D only changes its stored velocities. Every query finds colliders through
    /// FindObjectsOfType, filters them by layer mask, and tests them against the axis-aligned box
    /// from Collider2D.bounds; Collision2D also builds its data from those boxes.
    /// </summary>
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float gravityScale = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector2 velocity;
        public float angularVelocity;
        public Vector2 centerOfMass;
        public bool isKinematic;
        public bool freezeRotation;

        public bool fixedAngle { get { return freezeRotation; } set { freezeRotation = value; } }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic || mass <= 0f) return;
            // Velocity changes at once, with Force scaled by fixedDeltaTime: force (10,0), mass 2
            // and a step of 0.02 add (0.1,0). Unity applies added force during the next physics
            // step.
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
        public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
        public void AddTorque(float torque, ForceMode2D mode) { if (!isKinematic && mass > 0f) angularVelocity += torque / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f); }
        public void Sleep() { velocity = Vector2.zero; angularVelocity = 0f; }
    }

    public class PhysicsMaterial2D : Object
    {
        public PhysicsMaterial2D() { }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody2D>(); } }

        // The collider's own shape in local units, centred on offset.
        internal virtual Vector2 LocalSize { get { return Vector2.zero; } }

        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var size = LocalSize;
                var c = transform.TransformPoint(offset);
                var w = Mathf.Abs(size.x * s.x); var h = Mathf.Abs(size.y * s.y);
                var z = transform.eulerAngles.z * Mathf.Deg2Rad;
                float cw = Mathf.Abs(Mathf.Cos(z)), sw = Mathf.Abs(Mathf.Sin(z));
                // A 1x1 box at 45 degrees gives about 1.41 a side. Circles widen the same way,
                // unlike Unity, whose circle bounds stay at the diameter.
                return new Bounds(new Vector3(c.x, c.y, 0), new Vector3(w * cw + h * sw, w * sw + h * cw, 0));
            }
        }

        /// <summary>
        /// Tests the bounds box rather than the shape, so the corners around a rotated box or a
        /// polygon count as inside. Unity tests the real shape.
        /// </summary>
        public virtual bool OverlapPoint(Vector2 point) { return isActiveAndEnabled && bounds.Contains(new Vector3(point.x, point.y, 0)); }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize { get { return size; } }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }

        public override bool OverlapPoint(Vector2 point)
        {
            if (!isActiveAndEnabled) return false;
            var s = transform.lossyScale;
            var r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            return Vector2.Distance(transform.TransformPoint(offset), point) <= r;
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        internal override Vector2 LocalSize
        {
            get
            {
                if (points == null || points.Length == 0) return Vector2.zero;
                // Takes the largest distance from the local origin on each axis: points spanning
                // (0,0) to (2,1) give 4 by 2, where Unity's bounds would be 2 by 1.
                float w = points.Max(p => Mathf.Abs(p.x)), h = points.Max(p => Mathf.Abs(p.y));
                return new Vector2(w * 2, h * 2);
            }
        }
    }

    public class Collision2D
    {
        public Collision2D() { }
        internal Collision2D(Collider2D other, Collider2D self)
        {
            collider = other;
            otherCollider = self;
            rigidbody = other.attachedRigidbody;
            otherRigidbody = self.attachedRigidbody;
            gameObject = rigidbody != null ? rigidbody.gameObject : other.gameObject;
            relativeVelocity = (rigidbody != null ? rigidbody.velocity : Vector2.zero) - (otherRigidbody != null ? otherRigidbody.velocity : Vector2.zero);
            // Gives one contact at the other collider's box centre, with the normal running
            // between the two centres. Unity reports the real touching points and the surface
            // normal.
            contacts = new[] { new ContactPoint2D { point = other.bounds.center, collider = other, otherCollider = self, normal = ((Vector2)(self.bounds.center - other.bounds.center)).normalized } };
        }

        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public Rigidbody2D rigidbody { get; }
        public Rigidbody2D otherRigidbody { get; }
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public Vector2 relativeVelocity { get; }
        public ContactPoint2D[] contacts { get; } = new ContactPoint2D[0];
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Collider2D collider { get; set; }
        public Collider2D otherCollider { get; set; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Collider2D collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool enableCollision;
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    public sealed class HingeJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor;
        public bool useMotor;
    }

    public sealed class SpringJoint2D : AnchoredJoint2D
    {
        public float distance = 1f;
        public float frequency = 1f;
        public float dampingRatio;
        public bool autoConfigureDistance = true;
    }

    public sealed class DistanceJoint2D : AnchoredJoint2D
    {
        public float distance = 1f;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        static readonly HashSet<(int, int)> s_Ignored = new HashSet<(int, int)>();

        internal static void ResetState() { s_Ignored.Clear(); gravity = new Vector2(0, -9.81f); }

        static (int, int) Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            if (a == null || b == null) return;
            if (ignore) { s_Ignored.Add(Key(a, b)); Engine.EndContacts(c => c.Joins(a, b)); }
            else s_Ignored.Remove(Key(a, b));
        }
        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return s_Ignored.Contains(Key(a, b)); }

        internal static bool CanTouch(Collider2D a, Collider2D b)
        {
            return a != null && b != null && a != b && a.isActiveAndEnabled && b.isActiveAndEnabled && !GetIgnoreCollision(a, b);
        }

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.isActiveAndEnabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            return OverlapPointAll(point, layerMask).FirstOrDefault();
        }
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            return Colliders(layerMask).Where(c => c.OverlapPoint(point)).Reverse().ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            var area = new Bounds(point, new Vector3(radius * 2, radius * 2, 0));
            // Compares a square around the circle with each box, so hits at the square's corners
            // count. Unity tests the circle itself.
            return Colliders(layerMask).FirstOrDefault(c => c.bounds.Intersects(area));
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask = DefaultRaycastLayers)
        {
            var dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders(layerMask))
            {
                var t = Entry(c.bounds, origin, dir);
                // The normal is always the reverse of the ray, not the surface normal that Unity
                // gives.
                if (t.HasValue && t.Value <= distance)
                    hits.Add(new RaycastHit2D { collider = c, distance = t.Value, point = origin + dir * t.Value, normal = -dir, fraction = float.IsInfinity(distance) ? 0 : t.Value / distance });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        // Slab test of a ray against a box: the distance where it enters (0 when it starts inside).
        static float? Entry(Bounds b, Vector2 o, Vector2 d)
        {
            float tmin = 0f, tmax = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y;
                float lo = i == 0 ? b.min.x : b.min.y, hi = i == 0 ? b.max.x : b.max.y;
                if (Mathf.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return null; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { var tt = t1; t1 = t2; t2 = tt; }
                tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return null;
            }
            return tmin;
        }
    }

    // The layer names the code uses, at fixed indices.
    public struct LayerMask
    {
        static readonly string[] s_Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "QuestionLayer", "DrawAreaLayer", "Button", "DialogButton", "ConnectionDialogButton", "COMMON_DIALOG_LAYER", "OtherLayer", "DrawLayer",
            "DrawObject", "Field", "Craft", "CraftParts", "Effect", "Background", "", "",
            "", "", "", "", "", "", "", ""
        };

        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(s_Names, layerName ?? "") is var i && i >= 0 && layerName != "" ? i : -1; }
    }
}
