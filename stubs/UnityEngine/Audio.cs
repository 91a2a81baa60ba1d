// Stand-in for the Unity engine's AudioSource and AudioClip (the engine cannot be had here):
// nothing is heard; Play is recorded and printed.
using System.Globalization;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;

        /// <summary>How often Play was called on this source.</summary>
        public int playCount;

        public void Play()
        {
            playCount++;
            Engine.print("Sound: " + gameObject.name + " plays " + (clip != null ? clip.name : "none")
                + " at volume " + volume.ToString(CultureInfo.InvariantCulture) + (mute ? " (muted)" : ""));
        }
    }

    public class AudioClip : Object
    {
        public AudioClip()
        {
        }
    }
}
