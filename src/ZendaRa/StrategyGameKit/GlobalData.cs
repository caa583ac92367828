
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A global constant, found by id in GlobalDataConfig.globalDataDictionary.
    /// </summary>
    [System.Serializable]
    public class GlobalData
    {
        public string id;
        public float value;
    }
}
