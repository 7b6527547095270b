// Stand-in for the Unity engine: 2-D physics. Bodies, colliders and joints hold their values; there is no
// simulation. Queries test collider bounds; contacts are delivered by the host and the tests (Engine.Collide/Trigger).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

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
        public bool simulated = true;
        bool m_Sleeping;

        public bool fixedAngle { get { return freezeRotation; } set { freezeRotation = value; } }
        public RigidbodyType2D bodyType
        {
            get { return isKinematic ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
            set { isKinematic = value != RigidbodyType2D.Dynamic; }
        }
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public float rotation { get { return transform.eulerAngles.z; } set { var e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); } }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic || mass <= 0f) return;
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
            m_Sleeping = false;
        }
        public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
        public void AddTorque(float torque, ForceMode2D mode) { if (!isKinematic && mass > 0f) angularVelocity += torque / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f); }
        public void MovePosition(Vector2 p) { position = p; }
        public void MoveRotation(float angle) { rotation = angle; }
        public void Sleep() { m_Sleeping = true; velocity = Vector2.zero; angularVelocity = 0f; }
        public void WakeUp() { m_Sleeping = false; }
        public bool IsSleeping() { return m_Sleeping; }
        public bool IsAwake() { return !m_Sleeping; }
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness;
        public PhysicsMaterial2D() { }
        public PhysicsMaterial2D(string name) { this.name = name; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;
        public bool usedByEffector;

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
                return new Bounds(new Vector3(c.x, c.y, 0), new Vector3(w * cw + h * sw, w * sw + h * cw, 0));
            }
        }

        public virtual bool OverlapPoint(Vector2 point) { return isActiveAndEnabled && bounds.Contains(new Vector3(point.x, point.y, 0)); }
        public bool IsTouching(Collider2D other) { return Physics2D.Touching(this, other); }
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
                float w = points.Max(p => Mathf.Abs(p.x)), h = points.Max(p => Mathf.Abs(p.y));
                return new Vector2(w * 2, h * 2);
            }
        }
        public int pathCount { get { return 1; } }
        public Vector2[] GetPath(int index) { return points; }
        public void SetPath(int index, Vector2[] path) { points = path; }
    }

    public sealed class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        internal override Vector2 LocalSize
        {
            get { return new Vector2(points.Max(p => Mathf.Abs(p.x)) * 2, points.Max(p => Mathf.Abs(p.y)) * 2); }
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
        public bool enabled { get { return true; } }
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
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
        public float maxMotorTorque { get; set; }
    }

    public struct JointAngleLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool enableCollision;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
        public Vector2 reactionForce { get { return Vector2.zero; } }
        public float reactionTorque { get { return 0f; } }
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
        public bool useLimits;
        public JointAngleLimits2D limits;
        public float jointAngle { get { return transform.eulerAngles.z; } }
        public float jointSpeed { get { return 0f; } }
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
        public bool maxDistanceOnly;
        public bool autoConfigureDistance = true;
    }

    public sealed class FixedJoint2D : AnchoredJoint2D
    {
        public float frequency;
        public float dampingRatio;
    }

    public sealed class SliderJoint2D : AnchoredJoint2D { public float angle; }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;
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
            if (ignore) { s_Ignored.Add(Key(a, b)); Engine.EndContacts(c => c.A == a && c.B == b || c.A == b && c.B == a); }
            else s_Ignored.Remove(Key(a, b));
        }
        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return s_Ignored.Contains(Key(a, b)); }

        internal static bool CanTouch(Collider2D a, Collider2D b)
        {
            return a != null && b != null && a != b && a.isActiveAndEnabled && b.isActiveAndEnabled && !GetIgnoreCollision(a, b);
        }

        internal static bool Touching(Collider2D a, Collider2D b)
        {
            return CanTouch(a, b) && a.bounds.Intersects(b.bounds);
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

        public static Collider2D OverlapCircle(Vector2 point, float radius) { return OverlapCircle(point, radius, DefaultRaycastLayers); }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            var area = new Bounds(point, new Vector3(radius * 2, radius * 2, 0));
            return Colliders(layerMask).FirstOrDefault(c => c.bounds.Intersects(area));
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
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
        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? s_Names[layer] : ""; }
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (var n in layerNames) { var l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }
}
