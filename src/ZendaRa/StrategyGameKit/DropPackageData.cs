
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// What a dead opponent drops.
    /// </summary>
    [System.Serializable]
    public class DropPackageData
    {
        public string id;
        public int gold;
        public int diamond;
    }
}
