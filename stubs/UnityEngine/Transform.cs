// Stand-in for the Unity engine's Transform and RectTransform (the engine cannot be had here):
// the parent/child tree with local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Space also has Self; here only World exists.
    /// </summary>
    public enum Space
    {
        World
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform()
        {
        }

        internal void replaceWith(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
            other.parentTransform = parentTransform;
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(this)] = other;
            }
            foreach (Transform child in children)
            {
                child.parentTransform = other;
                other.children.Add(child);
            }
        }

        internal List<Transform> getChildren()
        {
            return children;
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// With worldPositionStays, Unity also keeps the world scale by changing localScale; here
        /// only position and rotation are kept.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 lossyScale
        {
            get
            {
                return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
            }
        }

        public Vector3 position
        {
            get
            {
                return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            }
            set
            {
                localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
            }
        }

        public Quaternion rotation
        {
            get
            {
                return parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            }
            set
            {
                localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        /// <summary>
        /// World values here compose position, rotation and per-axis scale level by level, so a
        /// non-uniform scale under a rotated parent loses the skew Unity's matrices keep.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
        }

        public Vector3 TransformVector(Vector3 vector)
        {
            return rotation * Vector3.Scale(lossyScale, vector);
        }

        public Vector3 InverseTransformVector(Vector3 vector)
        {
            return divide(Quaternion.Inverse(rotation) * vector, lossyScale);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(eulers);
            rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
        }

        private static Vector3 divide(Vector3 v, Vector3 scale)
        {
            return new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z);
        }
    }

    public class RectTransform : Transform
    {
    }
}
