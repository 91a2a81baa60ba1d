// Stand-in for the Unity engine's Shader (the engine cannot be had here): any named shader is
// found; property ids and the global properties are kept in dictionaries.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        private static readonly Dictionary<int, float> globalFloats = new Dictionary<int, float>();
        private static readonly Dictionary<int, Color> globalColors = new Dictionary<int, Color>();

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return new Shader { name = name };
        }

        /// <summary>Ids are numbered by first use, so the same name always gives the same id.</summary>
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }

        public static float GetGlobalFloat(string name)
        {
            return globalFloats.TryGetValue(PropertyToID(name), out float value) ? value : 0f;
        }

        public static Color GetGlobalColor(string name)
        {
            return globalColors.TryGetValue(PropertyToID(name), out Color value) ? value : Color.clear;
        }

        public static void SetGlobalColor(string name, Color value)
        {
            globalColors[PropertyToID(name)] = value;
        }
    }
}
