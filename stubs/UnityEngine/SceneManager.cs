// Stand-in for UnityEngine.SceneManagement's SceneManager (engine stand-in: the same load as Application.LoadLevel).
namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Application.LoadLevel(sceneName);
        }
    }
}
