// Stand-in for the Unity engine's Canvas (the engine cannot be had here): nothing is drawn; it
// holds the camera it is shown to.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
