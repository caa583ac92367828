namespace ZendaRa
{
    /// <summary>
    /// 界面上下文: 压栈时打开它的界面类型
    /// </summary>
    public class BaseContext
    {
        public UIType ViewType { get; private set; }

        public BaseContext(UIType viewType)
        {
            ViewType = viewType;
        }
    }
}
