// Stand-in for the Unity engine's Application and RuntimePlatform (the engine cannot be had here):
// the host sets the platform as the build target; OpenURL and Quit are recorded and printed.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>The URLs OpenURL was called with, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        /// <summary>How often Quit was called.</summary>
        public static int quitCount;

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Engine.print("OpenURL: " + url);
        }

        public static void Quit()
        {
            quitCount++;
            Engine.print("Quit");
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }
}
