// Stand-in for the Unity engine's SceneManager (the engine cannot be had here): a load asked for
// during a frame drops the current scene's objects and builds the named scene from the builder the
// host registered, at the end of that frame; an unknown name is an error.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.requestScene(sceneName);
        }
    }
}
