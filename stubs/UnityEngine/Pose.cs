// Stand-in for the Unity engine type Pose, used because the engine cannot be had here.
namespace UnityEngine
{
    public struct Pose
    {
        public Vector3 position;
        public Quaternion rotation;

        public Pose(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public static Pose identity { get { return new Pose(Vector3.zero, Quaternion.identity); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public override string ToString()
        {
            return "(" + position.ToString() + ", " + rotation.ToString() + ")";
        }
    }
}
