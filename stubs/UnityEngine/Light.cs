// Stand-in for the Unity engine's Light (the engine cannot be had here): nothing is lit; it holds
// its colour.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
    }
}
