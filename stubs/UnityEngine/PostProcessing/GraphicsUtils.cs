// Stand-in for the post-processing stack's GraphicsUtils (the package cannot be had here): Destroy
// destroys the object.
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
