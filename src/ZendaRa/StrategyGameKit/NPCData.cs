
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A row of the NPC table.
    /// </summary>
    [System.Serializable]
    public class NPCData
    {
        public string id;
    }
}
