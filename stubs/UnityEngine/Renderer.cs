// Stand-in for the Unity engine's Renderer and MeshRenderer (the engine cannot be had here):
// nothing is drawn; they hold enabled and the material, copied on the first read of material as in
// the engine.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material instance;

        public bool enabled = true;
        public Material sharedMaterial;

        public Material material
        {
            get
            {
                if (instance == null || instance != sharedMaterial)
                {
                    instance = new Material(sharedMaterial);
                    instance.name = sharedMaterial.name + " (Instance)";
                    sharedMaterial = instance;
                }
                return instance;
            }
        }

        internal override void afterCopy()
        {
            // A clone shares the material until its own material is read.
            instance = null;
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
