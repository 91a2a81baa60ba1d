// Stand-in for the Unity engine's Material (the engine cannot be had here): holds its shader,
// colour, texture scales and float properties.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<int, Vector2> textureScales = new Dictionary<int, Vector2>();
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Shader shader;
        public Color color = Color.white;

        /// <summary>
        /// Floats and texture scales start empty here, so they read as 0 and as one until set,
        /// rather than taking the shader's property defaults as a Unity material does.
        /// </summary>
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            textureScales = new Dictionary<int, Vector2>(source.textureScales);
            floats = new Dictionary<int, float>(source.floats);
        }

        public void SetTextureScale(string name, Vector2 scale)
        {
            textureScales[Shader.PropertyToID(name)] = scale;
        }

        public Vector2 GetTextureScale(string name)
        {
            return textureScales.TryGetValue(Shader.PropertyToID(name), out Vector2 scale) ? scale : Vector2.one;
        }

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public float GetFloat(string name)
        {
            return GetFloat(Shader.PropertyToID(name));
        }

        public float GetFloat(int nameID)
        {
            return floats.TryGetValue(nameID, out float value) ? value : 0f;
        }
    }
}
