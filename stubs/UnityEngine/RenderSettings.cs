// Stand-in for the Unity engine's RenderSettings and Rendering.AmbientMode (the engine cannot be
// had here): the ambient settings are only held.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static AmbientMode ambientMode = AmbientMode.Skybox;
        public static Color ambientLight = new Color(0.212f, 0.227f, 0.259f, 1f);
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode
    {
        Skybox = 0,
        Flat = 3
    }
}
