/*
 * Keeps its object alive across scene loads and makes the child Camera render into a 512x512
 * texture with a 24-bit depth buffer, exposed as rt.
 */
using UnityEngine;

public class DontDestory : MonoBehaviour
{
    public static DontDestory Instance;

    private GameObject goLoading;

    public RenderTexture rt;

    void Start()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        rt = new RenderTexture(512, 512, 0);
        rt.depth = 24;

        Camera camera = transform.Find("Camera").GetComponent<Camera>();
        camera.targetTexture = rt;
    }

    private void DoLoading()
    {
    }

    private void UnDoLoadting()
    {
    }
}
