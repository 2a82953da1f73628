// Stands in for UnityEngine.SceneManagement.SceneManager: scenes are builders registered with
// Engine.RegisterScene; a load happens at the start of the next Engine.Step (async ones once
// allowSceneActivation is true; until then progress is 0.9).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(Engine.FindScene(sceneBuildIndex, null), null);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.FindScene(-1, sceneName), null);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadAsync(Engine.FindScene(sceneBuildIndex, null));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadAsync(Engine.FindScene(-1, sceneName));

        static AsyncOperation LoadAsync(Engine.SceneDef def)
        {
            if (def == null) return null;
            AsyncOperation op = new AsyncOperation { progress = 0.9f };
            Engine.RequestLoad(def, op);
            return op;
        }
    }
}
