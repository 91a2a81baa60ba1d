// Stand-in for the Unity engine's SpatialTracking.TrackedPoseDriver (the engine cannot be had
// here): while enabled, it puts the AR device's pose (GoogleARCore.Frame.Pose) on its transform.
namespace UnityEngine.SpatialTracking
{
    public class TrackedPoseDriver : MonoBehaviour
    {
        private void Update()
        {
            transform.localPosition = GoogleARCore.Frame.Pose.position;
            transform.localRotation = GoogleARCore.Frame.Pose.rotation;
        }
    }
}
