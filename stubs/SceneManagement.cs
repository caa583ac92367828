// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes are builders registered by the host).
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name { get; internal set; }
    public bool isLoaded => true;
    public bool IsValid() => true;
    public GameObject[] GetRootGameObjects() => UnityEngine.Scene.objects.Where(g => !g.destroyed && g.transform.parent is null).ToArray();
}
public enum LoadSceneMode { Single, Additive }

public static class SceneManager
{
    internal static string active = "";
    public static Scene GetActiveScene() => new Scene { name = active };
    public static int sceneCount => 1;

    // Loads at once: destroys every root object not kept with DontDestroyOnLoad, then runs the host's builder.
    public static void LoadScene(string sceneName)
    {
        foreach (var g in UnityEngine.Scene.objects.ToArray())
            if (!g.destroyed && g.transform.parent is null && !g.keep) Object.DestroyImmediate(g);
        active = sceneName;
        if (EngineHost.scenes.TryGetValue(sceneName, out var build)) build();
    }
    public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);
    public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
}
