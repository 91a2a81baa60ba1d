// Stand-in for the Unity engine's ScreenCapture (the engine cannot be had here): nothing is drawn,
// so a blank 1x1 PNG is written, into the system temp folder under the file name the game gave.
using System;
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        private const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR42mP4DwABAQEAHLCMmQAAAABJRU5ErkJggg==";

        public static void CaptureScreenshot(string filename, int superSize)
        {
            string[] segments = filename.Split('/', '\\');
            string path = Path.Combine(Path.GetTempPath(), segments[segments.Length - 1]);
            File.WriteAllBytes(path, Convert.FromBase64String(BlankPng));
            Engine.print("Screenshot: " + path);
        }
    }
}
