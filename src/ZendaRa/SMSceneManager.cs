/*
 * Loads scenes by SceneType, where each value's position picks a name from sceneNames; HOMESCENE
 * loads "HomeScene". The one shared instance is created statically.
 */
using UnityEngine.SceneManagement;

namespace ZendaRa
{
    public enum SceneType
    {
        HOMESCENE,
    }

    /// <summary>
    /// 按场景类型加载场景
    /// </summary>
    public class SMSceneManager
    {
        public static SMSceneManager Instance = new SMSceneManager();

        // 按枚举顺序
        private static readonly string[] sceneNames = { "HomeScene" };

        public void LoadScreen(SceneType type)
        {
            SceneManager.LoadScene(sceneNames[(int)type]);
        }
    }
}
