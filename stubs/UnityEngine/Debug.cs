// Stand-in for the Unity engine's Debug (the engine cannot be had here): logs go to Engine.print,
// lines are not drawn.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.print(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Engine.print("Warning: " + message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}
