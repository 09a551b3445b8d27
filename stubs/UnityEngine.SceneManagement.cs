// Stand-in for the Unity engine's scene manager, which no package serves.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The change comes at the end of the current frame.
    public static void LoadScene(string sceneName)
    {
        Engine.nextScene = sceneName;
    }
}
