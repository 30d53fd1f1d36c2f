// Stand-in for Unity's SceneManager: hands each load to Engine, which builds the scene the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        /// <summary>Loads at the end of the next frame; till then progress stands at 0.9.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.LoadAtFrameEnd(sceneName, operation);
            return operation;
        }
    }
}
