// Part of the Unity engine stand-in: UnityEngine.SceneManagement; a scene is the view file of its name, if any.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Single mode destroys every root object not kept with DontDestroyOnLoad, then builds
        // assets/views/<sceneName>.txt (when it exists) as the scene's content; done at once.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            AsyncOperation op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in GameObject.AllObjects())
                {
                    if (go.transform.parent == null && !go.m_DontDestroy)
                    {
                        Object.Destroy(go);
                    }
                }
                Time.LevelLoadTime = Time.time;
            }
            StandIn.Assets.LoadView(sceneName);
        }

        // Scenes by build index are not known; index 0 is the start scene, which the start program builds.
        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene("scene" + sceneBuildIndex, LoadSceneMode.Single);
        }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }
}
