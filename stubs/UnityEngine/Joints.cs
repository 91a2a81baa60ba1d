// Stand-in for the Unity engine's HingeJoint and JointSpring (the engine cannot be had here): the
// physics stand-in does not simulate joints; they hold their settings.
namespace UnityEngine
{
    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public Vector3 axis = Vector3.right;
        public bool autoConfigureConnectedAnchor = true;
        public Vector3 connectedAnchor;
        public bool useSpring;
        public JointSpring spring;
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }
}
