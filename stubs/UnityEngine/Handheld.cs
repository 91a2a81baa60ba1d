// Stand-in for the Unity engine's Handheld (the engine cannot be had here): the activity indicator
// calls are recorded and printed.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
            Engine.print("Activity indicator style: " + style);
        }

        public static void StartActivityIndicator()
        {
            Engine.print("Activity indicator started");
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        InversedLarge = 1
    }
}
