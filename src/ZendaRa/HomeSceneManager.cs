namespace ZendaRa
{
    // 回到主场景时打开的界面
    public enum EnterHomeSceneMode
    {
        HomeView_Map,
        ChooseModeView,
    }

    /// <summary>
    /// 主场景 (不在这里); 离开战斗的界面在这里留下主场景要打开哪个界面
    /// </summary>
    public class HomeSceneManager
    {
        public static EnterHomeSceneMode enterHomeSceneMode;
    }
}
