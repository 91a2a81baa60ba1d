// Stand-in for the Unity engine's Camera (the engine cannot be had here): nothing is drawn; it
// gives the view direction through a screen point.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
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
