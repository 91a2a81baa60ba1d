// Stand-in for the Unity engine's Physics, RaycastHit and LayerMask (the engine cannot be had
// here). A plain simulation, not the engine's: non-kinematic bodies fall, fly, land on static
// colliders (the floor), slide to rest and settle on their nearest face; a body moving faster than
// KNOCK_SPEED that reaches a standing body (its longest side upright, like a kubb or the king)
// knocks it over, away from the hit. Bodies pass through each other otherwise. Overlapping
// colliders where one is a trigger get OnTriggerEnter / Stay / Exit.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Floor", "Sticks", "Kubbs", "King", "Player", "Environment" };

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(names, layerName);
        }
    }

    public static class Physics
    {
        private const float KNOCK_SPEED = 1f;
        private const float FLOOR_FRICTION = 6f;
        private const float FLOOR_SPIN_DAMPING = 8f;
        private const float SETTLE_RATE = 10f;
        private const float TIP_ANGLE = 50f;

        private static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        private static readonly List<Collider> colliders = new List<Collider>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool autoSimulation = true;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static void reset()
        {
            touching.Clear();
            autoSimulation = true;
            gravity = new Vector3(0, -9.81f, 0);
        }

        internal static void componentAdded(Component c)
        {
            if (c is Rigidbody rb)
            {
                bodies.Add(rb);
            }
            if (c is Collider col)
            {
                colliders.Add(col);
            }
        }

        internal static void componentRemoved(Component c)
        {
            bodies.Remove(c as Rigidbody);
            colliders.Remove(c as Collider);
        }

        private static bool isLive(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy;
        }

        private static bool isSolid(Collider c)
        {
            return c.enabled && !c.isTrigger && isLive(c);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 unit = direction.normalized;
            float nearest = float.PositiveInfinity;
            foreach (Collider c in colliders)
            {
                if (!c.enabled || !isLive(c) || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                // Every collider is tested as the oriented box that worldBox gives, so a hit lands
                // on that box's faces, where Unity tests the collider's own shape.
                float distance = c.worldBox().raycast(origin, unit, out Vector3 normal);
                if (distance >= 0 && distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.point = origin + unit * distance;
                    hitInfo.normal = normal;
                    hitInfo.distance = distance;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>One physics step: moves the bodies, then sends the trigger callbacks.</summary>
        public static void Simulate(float step)
        {
            // autoSimulation is not checked here, so a step always runs, whereas Unity logs a
            // warning and runs no step when Simulate is called while auto simulation is on.
            foreach (Rigidbody body in new List<Rigidbody>(bodies))
            {
                if (!body.isKinematic && isLive(body))
                {
                    move(body, step);
                }
            }
            sendTriggers();
        }

        private static Vector3 upDirection()
        {
            return gravity.sqrMagnitude > 0 ? -gravity.normalized : Vector3.up;
        }

        private static Collider shapeOf(Rigidbody body)
        {
            foreach (Collider c in body.GetComponents<Collider>())
            {
                if (isSolid(c))
                {
                    return c;
                }
            }
            return null;
        }

        private static void move(Rigidbody body, float step)
        {
            Vector3 velocity = body.velocity;
            if (body.useGravity)
            {
                velocity += gravity * step;
            }
            velocity *= Mathf.Max(0, 1 - body.drag * step);
            Vector3 spin = body.angularVelocity * Mathf.Max(0, 1 - body.angularDrag * step);

            Collider shape = shapeOf(body);
            int substeps = Mathf.Clamp(Mathf.CeilToInt(velocity.magnitude * step / 0.02f), 1, 20);
            float dt = step / substeps;
            for (int i = 0; i < substeps; i++)
            {
                body.position += velocity * dt;
                if (spin.sqrMagnitude > 0)
                {
                    body.rotation = Quaternion.AngleAxis(spin.magnitude * dt * Mathf.Rad2Deg, spin.normalized) * body.rotation;
                }
                if (shape != null && velocity.magnitude > KNOCK_SPEED)
                {
                    velocity = knockOver(body, shape, velocity);
                }
            }
            if (shape != null)
            {
                landOnFloor(body, shape.worldBox(), step, ref velocity, ref spin);
            }
            body.velocity = velocity;
            body.angularVelocity = spin;
        }

        /// <summary>Tips every standing body the moving one reaches; the moving one loses speed.</summary>
        private static Vector3 knockOver(Rigidbody body, Collider shape, Vector3 velocity)
        {
            Vector3 up = upDirection();
            Box box = shape.worldBox();
            foreach (Rigidbody other in bodies)
            {
                Collider otherShape;
                if (other == body || other.isKinematic || !isLive(other) || (otherShape = shapeOf(other)) == null)
                {
                    continue;
                }
                Box otherBox = otherShape.worldBox();
                if (!isStanding(otherBox, up) || !box.overlaps(otherBox))
                {
                    continue;
                }
                Vector3 away = Vector3.ProjectOnPlane(velocity, up);
                if (away.sqrMagnitude < 1e-6f)
                {
                    away = Vector3.ProjectOnPlane(otherBox.center - box.center, up);
                }
                away = away.normalized;
                Vector3 tipped = up * Mathf.Cos(TIP_ANGLE * Mathf.Deg2Rad) + away * Mathf.Sin(TIP_ANGLE * Mathf.Deg2Rad);
                other.rotation = Quaternion.FromToRotation(longestAxis(otherBox, up), tipped) * other.rotation;
                other.velocity = away * Mathf.Min(0.5f * velocity.magnitude, 0.8f * KNOCK_SPEED);
                velocity *= 0.6f;
            }
            return velocity;
        }

        /// <summary>The box's longest side, pointing to the up side.</summary>
        private static Vector3 longestAxis(Box box, Vector3 up)
        {
            int longest = 0;
            for (int i = 1; i < 3; i++)
            {
                if (box.half[i] > box.half[longest])
                {
                    longest = i;
                }
            }
            Vector3 axis = box.axes[longest];
            return Vector3.Dot(axis, up) < 0 ? -axis : axis;
        }

        private static bool isStanding(Box box, Vector3 up)
        {
            return Vector3.Angle(longestAxis(box, up), up) < 20f;
        }

        /// <summary>
        /// Rests the body on the highest static collider top under it: no sinking, friction on the
        /// sliding, spin damped, and the body turned onto its nearest face.
        /// </summary>
        private static void landOnFloor(Rigidbody body, Box box, float step, ref Vector3 velocity, ref Vector3 spin)
        {
            Vector3 up = upDirection();
            float lowest = Vector3.Dot(box.center, up) - box.extentAlong(up);
            float floorTop = float.NegativeInfinity;
            foreach (Collider c in colliders)
            {
                if (!isSolid(c) || c.attachedRigidbody != null)
                {
                    continue;
                }
                Box floor = c.worldBox();
                Vector3 offset = box.center - floor.center;
                bool above = true;
                for (int i = 0; i < 3; i++)
                {
                    if (Mathf.Abs(Vector3.Dot(floor.axes[i], up)) < 0.5f && Mathf.Abs(Vector3.Dot(offset, floor.axes[i])) > floor.half[i])
                    {
                        above = false;
                    }
                }
                float top = Vector3.Dot(floor.center, up) + floor.extentAlong(up);
                // Only a top the body is at or just below counts, not one far above it.
                if (above && top > floorTop && lowest > top - 0.5f)
                {
                    floorTop = top;
                }
            }
            if (lowest > floorTop + 0.001f)
            {
                return;
            }
            body.position += up * (floorTop - lowest);
            float into = Vector3.Dot(velocity, up);
            if (into < 0)
            {
                velocity -= up * into;
            }
            velocity *= Mathf.Max(0, 1 - FLOOR_FRICTION * step);
            spin *= Mathf.Max(0, 1 - FLOOR_SPIN_DAMPING * step);

            Vector3 faceAxis = box.axes[faceAxisIndex(box, up, -1)];
            if (Vector3.Dot(faceAxis, up) < 0)
            {
                faceAxis = -faceAxis;
            }
            Quaternion settled = Quaternion.FromToRotation(faceAxis, up) * body.rotation;
            body.rotation = Quaternion.Slerp(body.rotation, settled, Mathf.Min(1, SETTLE_RATE * step));
            if (velocity.magnitude < 0.1f && spin.magnitude < 0.5f && Quaternion.Angle(body.rotation, settled) < 1f)
            {
                body.rotation = settled;
                velocity = Vector3.zero;
                spin = Vector3.zero;
            }
        }

        /// <summary>
        /// The box axis the body comes to stand along: the one nearest the up direction, unless the
        /// body leans further than it can stand on that face (its centre past the face's edge),
        /// then the nearest of the other two.
        /// </summary>
        private static int faceAxisIndex(Box box, Vector3 up, int excluded)
        {
            int best = -1;
            for (int i = 0; i < 3; i++)
            {
                if (i != excluded && (best < 0 || Mathf.Abs(Vector3.Dot(box.axes[i], up)) > Mathf.Abs(Vector3.Dot(box.axes[best], up))))
                {
                    best = i;
                }
            }
            if (excluded >= 0)
            {
                return best;
            }
            float narrowest = Mathf.Min(box.half[(best + 1) % 3], box.half[(best + 2) % 3]);
            float lean = Mathf.Acos(Mathf.Min(1, Mathf.Abs(Vector3.Dot(box.axes[best], up)))) * Mathf.Rad2Deg;
            return lean > Mathf.Atan(narrowest / box.half[best]) * Mathf.Rad2Deg ? faceAxisIndex(box, up, best) : best;
        }

        private static void sendTriggers()
        {
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<Collider> live = colliders.FindAll(c => c.enabled && isLive(c));
            List<Box> boxes = live.ConvertAll(c => c.worldBox());
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
                        && (a.attachedRigidbody != null || b.attachedRigidbody != null)
                        && a.attachedRigidbody != b.attachedRigidbody && boxes[i].overlaps(boxes[j]))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Engine.sendMessage(a.gameObject, message, b);
                Engine.sendMessage(b.gameObject, message, a);
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (!now.Contains((a, b)) && !a.destroyed && !b.destroyed)
                {
                    Engine.sendMessage(a.gameObject, "OnTriggerExit", b);
                    Engine.sendMessage(b.gameObject, "OnTriggerExit", a);
                }
            }
            touching = now;
        }
    }
}
