// Stand-in for the Unity engine's Rigidbody, Collider and BoxCollider (the engine cannot be had
// here). Physics.cs moves them.
namespace UnityEngine
{
    /// <summary>
    /// Unity's ForceMode also has VelocityChange and numbers its members Force 0, Acceleration 5,
    /// Impulse 1, VelocityChange 2; here the three are numbered 0 to 2 in order, so casts from ints
    /// differ.
    /// </summary>
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse
    }

    /// <summary>
    /// Unity's enum also has ContinuousSpeculative, which is absent here.
    /// </summary>
    public enum CollisionDetectionMode
    {
        Discrete,
        Continuous,
        ContinuousDynamic
    }

    public class Rigidbody : Component
    {
        private Vector3 linearVelocity;
        private Vector3 spin;

        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public float maxAngularVelocity = 7;
        public bool isKinematic;
        public bool useGravity = true;
        public CollisionDetectionMode collisionDetectionMode;

        public Vector3 velocity
        {
            get { return linearVelocity; }
            set { linearVelocity = value; }
        }

        public Vector3 angularVelocity
        {
            get { return spin; }
            set { spin = Vector3.ClampMagnitude(value, maxAngularVelocity); }
        }

        /// <summary>
        /// In Unity a body's position reaches its transform only after the next physics step; here
        /// both position and rotation read and write the transform at once.
        /// </summary>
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
        /// Unity scales torque by the inertia tensor and applies it at the physics step; here Force
        /// and Impulse divide by mass alone and the spin changes at once.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 change = transform.rotation * torque;
            if (mode == ForceMode.Force || mode == ForceMode.Impulse)
            {
                change /= mass;
            }
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
            {
                change *= Time.fixedDeltaTime;
            }
            angularVelocity = spin + change;
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        internal abstract Box worldBox();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Box worldBox()
        {
            Vector3 scale = transform.lossyScale;
            Quaternion rotation = transform.rotation;
            return new Box(transform.TransformPoint(center),
                new Vector3[] { rotation * Vector3.right, rotation * Vector3.up, rotation * Vector3.forward },
                new float[] { Mathf.Abs(size.x * scale.x) / 2, Mathf.Abs(size.y * scale.y) / 2, Mathf.Abs(size.z * scale.z) / 2 });
        }
    }

    /// <summary>An oriented box in world space: centre, three unit axes and the half size along each.</summary>
    internal struct Box
    {
        public Vector3 center;
        public Vector3[] axes;
        public float[] half;

        public Box(Vector3 center, Vector3[] axes, float[] half)
        {
            this.center = center;
            this.axes = axes;
            this.half = half;
        }

        public float radius
        {
            get { return Mathf.Sqrt(half[0] * half[0] + half[1] * half[1] + half[2] * half[2]); }
        }

        /// <summary>Half the box's extent along a unit direction.</summary>
        public float extentAlong(Vector3 direction)
        {
            return half[0] * Mathf.Abs(Vector3.Dot(axes[0], direction)) + half[1] * Mathf.Abs(Vector3.Dot(axes[1], direction))
                + half[2] * Mathf.Abs(Vector3.Dot(axes[2], direction));
        }

        /// <summary>Separating axis test of two oriented boxes.</summary>
        public bool overlaps(Box other)
        {
            Vector3 offset = other.center - center;
            if (offset.magnitude > radius + other.radius)
            {
                return false;
            }
            for (int i = 0; i < 3; i++)
            {
                if (separates(axes[i], offset, other) || separates(other.axes[i], offset, other))
                {
                    return false;
                }
                for (int j = 0; j < 3; j++)
                {
                    Vector3 axis = Vector3.Cross(axes[i], other.axes[j]);
                    if (axis.sqrMagnitude > 1e-8f && separates(axis.normalized, offset, other))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool separates(Vector3 axis, Vector3 offset, Box other)
        {
            return Mathf.Abs(Vector3.Dot(offset, axis)) > extentAlong(axis) + other.extentAlong(axis);
        }

        /// <summary>Slab test; the distance along the unit direction to the first hit, or -1.</summary>
        public float raycast(Vector3 origin, Vector3 direction, out Vector3 normal)
        {
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            normal = Vector3.zero;
            Vector3 offset = center - origin;
            for (int i = 0; i < 3; i++)
            {
                float e = Vector3.Dot(axes[i], offset);
                float f = Vector3.Dot(axes[i], direction);
                if (Mathf.Abs(f) < 1e-9f)
                {
                    if (-e - half[i] > 0 || -e + half[i] < 0)
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (e + half[i]) / f;
                float t2 = (e - half[i]) / f;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                    normal = axes[i] * (f > 0 ? -1 : 1);
                }
                far = Mathf.Min(far, t2);
                if (near > far || far < 0)
                {
                    return -1;
                }
            }
            return near >= 0 ? near : 0;
        }
    }
}
