// Stand-in for Unity's physics (engine not served here): colliders and joints hold their data; a rigidbody that is not
// kinematic takes its forces, gravity and drag into its velocity and its velocity into its position at each fixed step,
// resting on the active terrain; nothing else is simulated (no collisions between bodies, torque or collision messages).
// Physics.Raycast/Linecast test real rays against the enabled colliders of active objects: boxes, spheres, capsules (as
// their box) and mesh colliders (as their mesh's box).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's physics types: colliders and rigidbodies enter the static lists of Physics
    /// when attached and leave them when detached, Physics.Step moves the listed bodies each fixed
    /// step, and Raycast and Linecast keep the nearest hit among the listed colliders.
    /// </summary>
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum RigidbodyInterpolation
    {
        None = 0,
        Interpolate = 1,
        Extrapolate = 2
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        /// <summary>
        /// Never applied: the stub does not rotate the body by this velocity, where Unity does each
        /// physics step.
        /// </summary>
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyInterpolation interpolation { get; set; }
        /// <summary>
        /// Stored only: Step moves the body along every axis whatever flags are set, where Unity's
        /// FreezePosition flags stop motion along those axes.
        /// </summary>
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 centerOfMass { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>
        /// Sets the transform at once, where Unity applies the move to the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        // Forces change the velocity at the next fixed step (Physics.Step); no torque is simulated.
        Vector3 m_Push;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: m_Push += force / m * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: m_Push += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: m_Push += force / m; break;
                default: m_Push += force; break;
            }
        }

        /// <summary>
        /// The position is ignored here, where Unity also adds a torque when the point is away from
        /// the center of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }
        /// <summary>
        /// Does nothing here, where Unity changes the body's angular velocity.
        /// </summary>
        public void AddTorque(Vector3 torque) { }

        internal override void OnAttachedInternal() { Physics.s_Bodies.Add(this); }
        internal override void OnDetachedInternal() { Physics.s_Bodies.Remove(this); }

        // One fixed step of a free body: forces, gravity and drag into the velocity, the velocity into the position; it
        // rests on the active terrain.
        internal void Step(float dt)
        {
            Vector3 v = velocity + m_Push;
            m_Push = Vector3.zero;
            if (isKinematic)
                return;
            if (useGravity)
                v += Physics.gravity * dt;
            v *= Mathf.Clamp01(1f - drag * dt);
            Vector3 p = transform.position + v * dt;
            Terrain ground = Terrain.activeTerrain;
            if ((object)ground != null)
            {
                float h = ground.SampleHeight(p) + ground.transform.position.y;
                if (p.y < h)
                {
                    p.y = h;
                    if (v.y < 0f) v.y = 0f;
                }
            }
            velocity = v;
            transform.position = p;
        }
    }

    public class PhysicMaterial : Object
    {
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { m_Name = name; }

        public float dynamicFriction { get; set; } = 0.6f;
        public float staticFriction { get; set; } = 0.6f;
        public float bounciness { get; set; }
    }

    public class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }

        /// <summary>
        /// Gives the shared material itself, where Unity's getter hands back a copy of it for this
        /// collider alone.
        /// </summary>
        public PhysicMaterial material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal override void OnAttachedInternal() { Physics.s_Colliders.Add(this); }
        internal override void OnDetachedInternal() { Physics.s_Colliders.Remove(this); }

        // The collider's box in its own space (center, size), when it has one.
        internal virtual bool LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
            return false;
        }

        // A real ray test; the hit distance is along the world ray.
        internal virtual bool RayTest(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 center, size;
            if (!LocalBox(out center, out size)) return false;
            Transform t = transform;
            Matrix4x4 toLocal = t.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            if (d.sqrMagnitude < 1E-12f) return false;
            Bounds box = new Bounds(center, size);
            float tLocal;
            if (!box.IntersectRay(new Ray(o, d), out tLocal)) return false;
            // IntersectRay normalizes the local direction: bring the point back to the world.
            Vector3 localPoint = o + d.normalized * tLocal;
            Vector3 worldPoint = t.localToWorldMatrix.MultiplyPoint3x4(localPoint);
            float dist = Vector3.Distance(ray.origin, worldPoint);
            if (dist > maxDistance) return false;
            Vector3 rel = localPoint - center;
            Vector3 half = size * 0.5f;
            Vector3 n = Vector3.zero;
            float best = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float gap = Mathf.Abs(Mathf.Abs(rel[i]) - half[i]);
                if (gap < best)
                {
                    best = gap;
                    n = Vector3.zero;
                    n[i] = rel[i] >= 0f ? 1f : -1f;
                }
            }
            hit.m_Point = worldPoint;
            hit.m_Normal = t.TransformDirection(n).normalized;
            hit.m_Distance = dist;
            hit.m_Collider = this;
            return true;
        }

        public Bounds bounds
        {
            get
            {
                Vector3 center, size;
                if (!LocalBox(out center, out size)) return new Bounds(transform.position, Vector3.zero);
                return Geometry.TransformBounds(new Bounds(center, size), transform.localToWorldMatrix);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = Vector3.one * radius * 2f;
            return true;
        }

        internal override bool RayTest(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Transform t = transform;
            Vector3 ls = t.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(ls.x), Mathf.Max(Mathf.Abs(ls.y), Mathf.Abs(ls.z)));
            Vector3 c = t.TransformPoint(center);
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float cc = Vector3.Dot(oc, oc) - r * r;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float sq = Mathf.Sqrt(disc);
            float dist = -b - sq;
            // A ray starting inside the sphere gives a hit at distance 0 here, where Unity's
            // Physics.Raycast does not detect a collider that holds the ray's origin.
            if (dist < 0f) dist = cc <= 0f ? 0f : -b + sq;
            if (dist < 0f || dist > maxDistance) return false;
            hit.m_Point = ray.GetPoint(dist);
            hit.m_Normal = (hit.m_Point - c).normalized;
            hit.m_Distance = dist;
            hit.m_Collider = this;
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        // 0 = x, 1 = y, 2 = z.
        public int direction { get; set; } = 1;

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = Vector3.one * radius * 2f;
            s[direction] = Mathf.Max(height, radius * 2f);
            return true;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            if ((object)sharedMesh == null)
            {
                c = Vector3.zero;
                s = Vector3.zero;
                return false;
            }
            c = sharedMesh.bounds.center;
            s = sharedMesh.bounds.size;
            return true;
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>
        /// Never set true here, since Move does no collision solving, where Unity sets it when the
        /// last Move touched ground below.
        /// </summary>
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f);
            return true;
        }

        // No collision solving: the object moves by the full motion.
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.None;
        }
    }

    /// <summary>
    /// Has no box here, so rays never hit it, where Unity's raycasts hit the terrain's surface.
    /// </summary>
    public class TerrainCollider : Collider
    {
        public TerrainData terrainData { get; set; }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        public Vector3 connectedAnchor { get; set; }
        public bool enablePreprocessing { get; set; } = true;
    }

    public class SpringJoint : Joint
    {
        public float spring { get; set; } = 10f;
        public float damper { get; set; } = 0.2f;
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
    }

    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;
        internal Collider m_Collider;

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return (object)m_Collider == null ? null : m_Collider.transform; } }
        public Rigidbody rigidbody { get { return (object)m_Collider == null ? null : m_Collider.attachedRigidbody; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    // What a collision message carries (the stand-in simulates no collisions, so it only exists for the code's types).
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
        public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
        public GameObject gameObject { get { return (object)collider == null ? null : collider.gameObject; } }
    }

    public struct LayerMask
    {
        int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m = new LayerMask();
            m.m_Mask = intVal;
            return m;
        }

        // Unity's built-in layers, then the game's own layers at fixed numbers; any other name gets the next free one.
        static readonly string[] s_Names = new string[32];

        static LayerMask()
        {
            s_Names[0] = "Default";
            s_Names[1] = "TransparentFX";
            s_Names[2] = "Ignore Raycast";
            s_Names[4] = "Water";
            s_Names[5] = "UI";
            s_Names[8] = "Ground";
            s_Names[9] = "Tank";
            s_Names[10] = "PlayerTank";
            s_Names[11] = "LockedTank";
            s_Names[12] = "Tree";
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            for (int i = 0; i < 32; i++) if (s_Names[i] == layerName) return i;
            // Unlike Unity, which gives -1 for a name that is not defined, an unknown name takes
            // the first empty slot from 8 upward. For example, the first new name gets 6 if the
            // index has been freed, but here it gets 13, since 8 to 12 are taken; GetMask thus
            // sets bits for names that Unity would skip.
            for (int i = 8; i < 32; i++)
            {
                if (s_Names[i] == null)
                {
                    s_Names[i] = layerName;
                    return i;
                }
            }
            return -1;
        }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= 32) return "";
            return s_Names[layer] ?? "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        internal static void Reset() { s_Colliders.Clear(); s_Bodies.Clear(); }

        // The physics part of a fixed step, after the scripts' FixedUpdate: the free bodies of active objects move.
        internal static void Step(float dt)
        {
            foreach (Rigidbody b in s_Bodies.ToArray())
            {
                if (!b.m_Destroyed && b.gameObject.activeInHierarchy) b.Step(dt);
            }
        }

        static bool Cast(Ray ray, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = new RaycastHit();
            bool found = false;
            float best = float.MaxValue;
            foreach (Collider c in s_Colliders.ToArray())
            {
                if (c.m_Destroyed || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit h;
                if (c.RayTest(ray, maxDistance, out h) && h.distance < best)
                {
                    best = h.distance;
                    hit = h;
                    found = true;
                }
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(new Ray(origin, direction), maxDistance, layerMask, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit h;
            return Raycast(origin, direction, out h, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit h;
            return Raycast(origin, direction, out h, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction)
        {
            RaycastHit h;
            return Raycast(origin, direction, out h, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(ray, maxDistance, layerMask, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(ray, maxDistance, DefaultRaycastLayers, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Cast(ray, Mathf.Infinity, DefaultRaycastLayers, out hitInfo);
        }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            RaycastHit h;
            return Cast(ray, maxDistance, layerMask, out h);
        }

        public static bool Raycast(Ray ray, float maxDistance)
        {
            RaycastHit h;
            return Cast(ray, maxDistance, DefaultRaycastLayers, out h);
        }

        public static bool Raycast(Ray ray)
        {
            RaycastHit h;
            return Cast(ray, Mathf.Infinity, DefaultRaycastLayers, out h);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            Vector3 d = end - start;
            return Cast(new Ray(start, d), d.magnitude, layerMask, out hitInfo);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Linecast(start, end, out hitInfo, DefaultRaycastLayers);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            RaycastHit h;
            return Linecast(start, end, out h, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            RaycastHit h;
            return Linecast(start, end, out h, DefaultRaycastLayers);
        }
    }
}
