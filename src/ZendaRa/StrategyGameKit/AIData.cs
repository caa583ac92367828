
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A row of the AI table.
    /// </summary>
    [System.Serializable]
    public class AIData
    {
        public string id;
    }
}
