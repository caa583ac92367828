// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes are builders registered by the host).
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name { get; internal set; }
}

public static class SceneManager
{
    internal static string active = "";
    public static Scene GetActiveScene() => new Scene { name = active };

    // Loads at once: destroys every root object not kept with DontDestroyOnLoad, then runs the host's builder.
    public static void LoadScene(string sceneName)
    {
        foreach (var g in UnityEngine.Scene.objects.ToArray())
            if (!g.destroyed && g.transform.parent is null && !g.keep) Object.DestroyImmediate(g);
        active = sceneName;
        if (EngineHost.scenes.TryGetValue(sceneName, out var build)) build();
    }
}
