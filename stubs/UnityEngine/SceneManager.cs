// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement). Scenes are not written
// here: the host creates the objects a scene would hold, so loading a scene only switches the active
// scene's name and keeps every object. The host names the starting scene with LoadScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string mName;

        internal Scene(string name)
        {
            mName = name;
        }

        public string name
        {
            get { return mName ?? ""; }
        }
    }

    public static class SceneManager
    {
        private static string sActive = "";

        public static Scene GetActiveScene()
        {
            return new Scene(sActive);
        }

        public static void LoadScene(string sceneName)
        {
            sActive = sceneName;
        }

        // The scene is loaded in the next frame (progress 0.9, Unity's "loaded, waiting to be
        // activated") and becomes the active scene in the first frame in which activation is allowed.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.EveryFrame.Add(() =>
            {
                operation.progress = 0.9f;
                if (!operation.allowSceneActivation) return true;
                sActive = sceneName;
                operation.progress = 1f;
                operation.isDone = true;
                return false;
            });
            return operation;
        }
    }
}
