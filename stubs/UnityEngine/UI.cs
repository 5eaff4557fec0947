// Stand-in for the Unity engine's UI (UnityEngine.UI), scene manager (UnityEngine.SceneManagement)
// and ads package (UnityEngine.Advertisements, imported by InGameGUI, nothing of it called).
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.active_scene_name, buildIndex = Engine.active_scene };
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}
