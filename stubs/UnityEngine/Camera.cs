// Stand-in for the Unity engine's Camera (the engine cannot be had here): nothing is drawn; it
// gives the view direction through a screen point and, with XR on, follows the headset.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// With XR on, each frame the headset's position (in the tracking space, the camera's
        /// parent) moves every enabled camera, as the engine does; before the host sets one the
        /// cameras stay where the scene put them.
        /// </summary>
        internal static void followHeadset()
        {
            if (!XR.XRSettings.enabled
                || !XR.InputDevices.GetDeviceAtXRNode(XR.XRNode.Head).TryGetFeatureValue(XR.CommonUsages.devicePosition, out Vector3 position))
            {
                return;
            }
            foreach (Camera camera in FindObjectsOfType<Camera>())
            {
                if (camera.enabled)
                {
                    camera.transform.localPosition = position;
                }
            }
        }

        /// <summary>The local view direction through a screen point, for a vertical field of view.</summary>
        internal static Vector3 screenDirection(float x, float y, float verticalFieldOfView)
        {
            float halfHeight = Mathf.Tan(verticalFieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float nx = (x / Screen.width) * 2f - 1f;
            float ny = (y / Screen.height) * 2f - 1f;
            return new Vector3(nx * halfHeight * aspect, ny * halfHeight, 1f).normalized;
        }
    }
}
