
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A prize of the activity: its chance band and the gold range it pays.
    /// </summary>
    [System.Serializable]
    public class Diamond2GoldData
    {
        public string id;
        public float chance;
        public int goldRandomMin;
        public int goldRandomMax;
        public string goldImageName;
    }
}
