// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement.SceneManager): hands
// the load to EngineHost, which builds the scene with the builder the host registered; not Unity's code.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Queues the load of the named scene; it happens at the end of the current frame
        /// (the current scene's objects are destroyed, then the named scene is built).</summary>
        public static void LoadScene(string sceneName)
        {
            if (!EngineHost.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            EngineHost.QueueSceneLoad(sceneName);
        }
    }
}
