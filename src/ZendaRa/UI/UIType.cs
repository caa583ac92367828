namespace ZendaRa
{
    /// <summary>
    /// 一种界面: 名字和它的预制体路径 (View/名字)
    /// </summary>
    public class UIType
    {
        public string Name { get; private set; }

        public string Path { get; private set; }

        public UIType(string path)
        {
            Path = path;
            Name = path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
